/*
 * Popup that grants coins equal to the current hero level, floats up two units, fades out and then
 * returns itself to the pool.
 */
using UnityEngine;
using DG.Tweening;
 
 public class CoinGain : MonoBehaviour {
	
	public TextMesh txt;
	public SpriteRenderer sprite;

	void OnEnable()
	{
		// The shown amount and the amount collected both come from GetHeroLevel, so they always
		// match.
		txt.text = "+" + Heroes.Instance.current.GetHeroLevel();
		txt.DOKill();
		sprite.DOKill();
		txt.color = Color.white;
		sprite.color = Color.white;
		// A null view means only the totals change; no coin is told to disappear.
		Coins.Instance.Collect(null, Heroes.Instance.current.GetHeroLevel());
		
		transform.DOKill();
		transform.localScale = Vector3.one;
		transform.DOLocalMoveY(transform.localPosition.y + 2.0f, 0.5f).SetEase(Ease.OutSine);
		// Starts after the 0.5 s rise; when the sprite fade ends, Disappear returns the object to
		// the pool.
		sprite.DOColor(ColorExtensionTransparent.Transparent(Color.white, 0.0f), 0.25f)
			.SetEase(Ease.OutSine).SetDelay(0.5f).OnComplete(delegate{Disappear();});

		// Fades the text through a getter and setter, timed to match the sprite fade.
		DOTween.To(delegate { return txt.color; } , delegate(Color pNewValue) { txt.color = pNewValue; } 
			, ColorExtensionTransparent.Transparent(Color.white, 0.0f), 0.25f)
			.SetEase(Ease.OutSine).SetDelay(0.5f);
	}
	
	void Disappear()
	{
		gameObject.PutBack();
	}

}
