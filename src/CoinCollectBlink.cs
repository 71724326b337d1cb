/*
 * Pop effect: scales from zero to full size over the duration while the sprite fades out over the
 * second half.
 */
using UnityEngine;
using DG.Tweening;

public class CoinCollectBlink : MonoBehaviour {
	
	public SpriteRenderer sprite;
	void OnEnable()
	{
		Blink(0.4f);
	}
	
	public void Blink(float duration)
	{
		// Killing earlier tweens first lets a re-enabled pooled object restart the effect cleanly;
		// e.g. duration 0.4 scales for 0.4 s and fades from 0.2 s to 0.4 s.
		transform.localScale = Vector3.zero;
		transform.DOKill();
		sprite.DOKill();
		sprite.color = Color.white;
		
		transform.DOScale(Vector3.one, duration);
		sprite.DOColor(ColorExtensionTransparent.Transparent(Color.white, 0.0f), 0.5f * duration).SetEase(Ease.OutQuad)
			.SetDelay(duration * 0.5f);
	}
}
