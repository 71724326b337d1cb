/*
 * Fades a CanvasGroup's alpha with DOTween, to 1 on show and 0 on hide, over the given duration
 * and easing.
 */
using UnityEngine;
using DG.Tweening;
 
public class GuiElementAnimationCanvasGroupFade : GuiElementAnimation 
{
	public CanvasGroup target;
	public Ease easing;

	/// <summary>
	/// Unity calls Reset when the component is added or reset in the editor, so easing starts as
	/// linear.
	/// </summary>
	public void Reset()
	{
		easing = Ease.Linear;
	}

	public override void Prepare () 
	{

	}

	public override void ShowAnimation (float withDuration)
	{
		target.DOFade(1, withDuration).SetEase(easing);
	}

	public override void HideAnimation (float withDuration)
	{
		target.DOFade(0, withDuration).SetEase(easing);
	}
}
