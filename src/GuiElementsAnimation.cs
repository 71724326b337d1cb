using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A view part's animation made of its elements' animations: they show when the part is enabled
/// and hide over animationDuration when it closes.
/// </summary>
public class GuiElementsAnimation : GuiAnimation
{
	[Header("Links")]
	public List<GuiElementAnimation> elements;

	void OnEnable ()
	{
		elements.ForEach(element => element.Prepare());
		elements.ForEach(element => element.ShowAnimation(animationDuration));
	}

	public override void AnimationLogic (float duration)
	{
		elements.ForEach(element => element.HideAnimation(duration));
	}
}
