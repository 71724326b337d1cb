/*
 * Bobs a coin up and down forever around its first local position, offsetting the phase by the
 * number of active coins so that coins drift out of step.
 */
using UnityEngine;
using DG.Tweening;

public class CoinFloat : MonoBehaviour {
	
	private Vector3 location;
	public float moveAmount = 0.1f;
	public float moveTime = 0.1f;
	
	void Awake()
	{
		// Captured once, so a pooled coin floats around the same point on every enable.
		location = transform.localPosition;
	}
	
	void OnEnable()
	{
		transform.DOKill();
		// Evaluates as ((count * 0.1) % 1) * moveTime; e.g. 13 active coins gives about 0.3 *
		// moveTime, so the phase repeats every ten coins.
		float delay = Coins.Instance.activeCoins.Count * 0.1f % 1 * moveTime;
		// Starts half a step below the rest point, then yoyos up to one full step above it.
		transform.localPosition = location - Vector3.up * 0.5f * moveAmount; 
		transform.DOLocalMove(location + Vector3.up * moveAmount, moveTime).SetEase(Ease.InOutSine)
			.SetLoops(-1, LoopType.Yoyo).Goto(delay, true);
	}
	
	void OnDisable()
	{
		// Skips tween work during shutdown.
		if (ApplicationIsQuitting.isQuit) return;
		transform.DOKill();
	}
}
