/*
 * Behaviour of one pooled coin: it registers with Coins while enabled, can be picked up by a
 * trigger tagged Player, and then plays a blink and particle effect before returning to the pool.
 * SetTravel instead moves the coin along a path and makes it disappear at the end.
 * startingToTravel blocks pickup until the scale-in has finished, and collected blocks a second
 * pickup.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class CoinView : MonoBehaviour 
{
	public GameObject coin;
	public GameObject blink;
	public GameObject part;
	public CoinColor color;
	/// <summary>
	/// Runs after a pickup; CoinAppearRule sets it on special coins to spawn bonus coins.
	/// </summary>
	public Action callback;
	
	public bool collected;
	public float disappearTime;
	
	private Sequence travelSequence;
	private bool startingToTravel;
	private bool isSpecial;
	
	public void SetTravel(float lifetime, int loops, List<Vector3> path, float delay)
	{
		// The coin begins invisible and grows to full size over 0.1 s after the delay; only then
		// does StartedTravel allow pickup.
		transform.localScale = Vector3.zero;
		startingToTravel = true;
		travelSequence = DOTween.Sequence();
		travelSequence.Insert(delay, transform.DOScale(1, 0.1f));
		travelSequence.InsertCallback(delay + 0.1f, StartedTravel);
		// Path points are offset by the current local position; each loop takes lifetime / loops,
		// so all loops end at delay + lifetime, when Disappear runs.
		travelSequence.Insert(delay, transform.DOLocalPath(path.Select(v => v + transform.localPosition)
			.ToArray(), lifetime / loops, PathType.CatmullRom, 
			PathMode.Sidescroller2D).SetLoops(loops).SetEase(Ease.Linear).SetOptions(true));
		travelSequence.InsertCallback(delay + lifetime, Disappear);
	}
	
	public void SetSpecial(bool special)
	{
		color.SetColor(special);
	}
	
	public void Disappear()
	{
		KillSequence();
		// Marking the coin collected stops a later trigger from counting it again.
		collected = true;
		coin.SetActive(false);
		blink.SetActive(true);
		part.SetActive(true);
		// The GameObject stays active for the effect and goes back to the pool after
		// disappearTime.
		Invoke("Disable", disappearTime);
	}
	
	public void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Player" && !startingToTravel && !collected) {
			// Set before Collect, which itself calls Disappear on this coin.
			collected = true;
			Coins.Instance.Collect(this);
			if (color.isSpecial) {
				Sounds.Instance.PlaySpecialCoin();
			} else {
				Sounds.Instance.PlayRegularCoin();
			}
			if (callback != null) callback();
		}
	}
	void OnEnable()
	{
		// Resets a coin reused from the pool to its visible, uncollected state.
		collected = false;
		Coins.Instance.Register(this);
		coin.SetActive(true);
		blink.SetActive(false);
		part.SetActive(false);
	}
	
	void OnDisable()
	{
		if (ApplicationIsQuitting.isQuit) return;
		Coins.Instance.Unregister(this);
		// Cancels the pending Disable and stops any travel, so a coin disabled early does nothing
		// later.
		CancelInvoke();
		KillSequence();
	}
	
	private void Disable()
	{
		gameObject.PutBack();
	}
	
	private void StartedTravel()
	{
		startingToTravel = false;
	}
	
	private void KillSequence()
	{
		if (travelSequence != null) travelSequence.Kill(false);
		// Undoes the zero scale that SetTravel sets, in case the sequence is killed before the
		// scale-in.
		transform.localScale = Vector3.one;
		startingToTravel = false;
	}
}
