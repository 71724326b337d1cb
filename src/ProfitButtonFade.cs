using UnityEngine;
using DG.Tweening;

/// <summary>
/// A profit button that is dimmed while its offer is off.
/// </summary>
public class ProfitButtonFade : AbstractProfitButton
{
	public CanvasGroup group;
	public float offAlpha = 0.5f;
	public float fadeDuration = 0.25f;

	protected override void ShowProfit(bool on, bool instantly)
	{
		group.DOKill();
		if (instantly)
		{
			group.alpha = on ? 1 : offAlpha;
			return;
		}
		group.DOFade(on ? 1 : offAlpha, fadeDuration);
	}
}
