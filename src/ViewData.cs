/*
 * Groups the GameObjects that make up one view and turns them on or off, using the TV list when
 * TVDetect reports a TV and that list is non-empty. Hiding closes each part through its
 * GuiAnimation if it has one, and otherwise deactivates it. A Show that arrives while any part is
 * still animating closed is stored and retried from Update once every close finishes. This stops
 * the close's delayed deactivation from switching off a view that was just reopened.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
 
public class ViewData : MonoBehaviour 
{
	[Header("Links")]
	public List<GameObject> viewParts;
	public List<GameObject> viewPartsTv;
	[Header("Params")]
	public ViewNames viewName;
	public bool isAdditive;
	public bool isActive;
	public bool autoBack;
	private bool scheduledShow;

	private List<GuiAnimation> animations;

	public List<GameObject> GetViewParts()
	{
		if (SingletonBehaviour<TVDetect>.Instance.isTV && viewPartsTv.Count > 0)
		{
			return viewPartsTv;
		}
		return viewParts;
	}

	public void Show()
	{
		if (isActive)
		{
			GetViewParts().ForEach(go => go.SetActive(false));
		}
		if (IsAnimating())
		{
			scheduledShow = true;
			return;
		}
		isActive = true;
		GetViewParts().ForEach(go => go.SetActive(true));
	}

	public void Hide()
	{
		isActive = false;
		scheduledShow = false;
		if (animations == null || animations.Count == 0)
		{
			GetViewParts().ForEach(go => Hide(go));
			return;
		}
		for (int i = 0; i < GetViewParts().Count; i++)
		{
			if (animations[i] == null)
			{
				GetViewParts()[i].SetActive(false);
				continue;
			}
			animations[i].CloseWithAnimation();
		}
	}

	void Update()
	{
		if (scheduledShow && !IsAnimating())
		{
			scheduledShow = false;
			Show();
		}
	}

	public void Hide(GameObject view)
	{
		var animation = view.GetComponent<GuiAnimation>();
		if (animation == null)
		{
			view.SetActive(false);
			return;
		}
		animation.CloseWithAnimation();
	}

	void Awake()
	{
		isActive = false;
		// The animations are cached by position in the parts list chosen at Awake, and Hide
		// indexes them by the same position, so that list must keep its order and count
		// afterwards.
		animations = GetViewParts().Select(go => go.GetComponent<GuiAnimation>()).ToList();
	}

	bool IsAnimating()
	{
		if (animations == null || animations.Count == 0)
		{
			return false;
		}
		return animations.Select(anim => 
		{
			if (anim == null)
			{
				return false;
			}
			return anim.isAnimating;
		}).Where(animating => animating).Any();
	}
}
