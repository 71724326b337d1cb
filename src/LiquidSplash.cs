/*
 * Plays a pooled splash. On enable it takes the level's splash sprite, resets both sprites and
 * kills old tweens, then builds two DOTween sequences. When the big sequence finishes, the object
 * deactivates and returns to the pool.
 */
using DG.Tweening;
using UnityEngine;

public class LiquidSplash : MonoBehaviour {

	public SpriteRenderer big;
	public SpriteRenderer small;

	public float time;
	public float height;

	float bigHeight = 0.625f;

	public float smallScale;
	public float initSmallScale;

	Sequence smallSequence;
	Sequence bigSequence;

	bool sequencesMade;

	private void OnEnable() {
		big.sprite = SingletonBehaviour<Chunks>.Instance.currentLevel.splashParticle;
		small.sprite = SingletonBehaviour<Chunks>.Instance.currentLevel.splashParticle;
		Reposition();
		MakeSequences();
	}

	void MakeSequences() {
		sequencesMade = true;
		smallSequence = DOTween.Sequence();
		// The small drop rises to height while fading and shrinking to nothing over time.
		smallSequence.Append(small.transform.DOLocalMove(Vector3.up*height, time).SetEase(Ease.OutSine))
			.Insert(0, small.DOColor(Color.white.Transparent(0f), time).SetEase(Ease.Linear))
			.Insert(0, small.transform.DOScale(0, time).SetEase(Ease.Linear));

		bigSequence = DOTween.Sequence();
		// The big blob rises to 0 in half the time, then sinks back over time. The colour tween
		// inserted at 0 runs time*2, so the sequence, and the return to the pool, end at 2*time.
		bigSequence.Append(big.transform.DOLocalMove(Vector3.zero, time*0.5f).SetEase(Ease.OutSine))
			.Append(big.transform.DOLocalMove(Vector3.down*bigHeight, time).SetEase(Ease.InSine))
			.Insert(0, big.DOColor(Color.white.Transparent(0.25f), time*2f).SetEase(Ease.Linear))
			.OnComplete(() => {
				gameObject.SetActive(false);
				gameObject.PutBack();
			});
	}

	void RestartSequences() {
		smallSequence.Kill();
		bigSequence.Kill();

		smallSequence.Restart();
		bigSequence.Restart();
	}

	void Reposition() {
		small.transform.localScale = Vector3.one*initSmallScale;
		big.color = Color.white;
		small.color = Color.white;
		big.transform.localPosition = Vector3.down*bigHeight;
		small.transform.localPosition = Vector3.down*bigHeight;
		// Killing the old sequences stops earlier tweens from fighting the reset values.
		if(smallSequence != null) smallSequence.Kill();
		if(bigSequence != null) bigSequence.Kill();
	}
}
