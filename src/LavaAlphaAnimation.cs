/*
 * Fades an SVG renderer from opaque white to minAlpha and back in an endless linear yoyo loop, one
 * leg taking period seconds.
 */
using UnityEngine;
using DG.Tweening;
using SVGImporter;

public class LavaAlphaAnimation : MonoBehaviour
{
	public SVGRenderer svg;
	public float period;

	[Range(0 , 1)]
	public float minAlpha;

	private Tween alphaTween;

	private void OnEnable()
	{
		var color = Color.white;
		var minAlphaColor = color;
		minAlphaColor.a = minAlpha;

		svg.color = color;

		// The tween is built on the first enable only; later enables restart that same tween from
		// full opacity.
		if (alphaTween == null)
		{
			alphaTween = DOTween.To( () => svg.color , 
				x => svg.color = x  , 
				minAlphaColor, 
				period).SetLoops(-1 , LoopType.Yoyo).SetEase(Ease.Linear);
		}
		else
			alphaTween.Restart();
	}
}
