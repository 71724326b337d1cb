/*
 * Animates a list of UI rectangles by growing or shrinking their height by 1625 over half a
 * second, starting from the sizes captured on enable. FadeOut grows them from the stored size.
 * FadeIn shrinks them back and finally hides casetonObject.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CameraCaseton : MonoBehaviour
{
	public GameObject casetonObject;
	public List<RectTransform> transforms;
	public List<Vector2> initSizes;

	void OnEnable ()
	{
		foreach (var v in transforms)
		{
			initSizes.Add (v.sizeDelta);
		}
	}

	public void FadeOut()
	{
		casetonObject.SetActive (true);

		for (int i = 0; i < transforms.Count; i++)
		{
			transforms [i].DOKill ();
			transforms [i].sizeDelta = initSizes[i];
			transforms[i].DOSizeDelta (initSizes[i] + Vector2.up * 1625, 0.5f);
		}
	}

	public void FadeIn ()
	{
		casetonObject.SetActive (true);
		for (int i = 0; i < transforms.Count; i++)
		{
			transforms [i].DOKill ();
			transforms [i].sizeDelta = initSizes[i] + Vector2.up * 1625;
			// Every tween lasts 0.5 s, so only the last one needs the completion callback that
			// hides the object.
			if (i != transforms.Count - 1)
			{
				transforms [i].DOSizeDelta (initSizes[i], 0.5f);
			}
			else
			{
				transforms [i].DOSizeDelta (initSizes[i], 0.5f).OnComplete (() =>
					{
						casetonObject.SetActive (false);
					}); 
			}
		}
	}
}
