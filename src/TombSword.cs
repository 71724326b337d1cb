/*
 * Spins each sword a full turn around z in an endless loop and plays a sound after every turn. A
 * static list shared by all swords staggers their start times.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class TombSword : MonoBehaviour
{
	private static List<TombSword> list;

	public float interval;
	public float animTime;

	public SoundClip swordSound;

	void Awake()
	{
		if (list == null)
			list = new List<TombSword> ();
	}

	void OnEnable()
	{
		// The delay grows with the number of swords already enabled: with interval 0.3, the third
		// sword waits 0.6 seconds.
		float delay = interval * list.Count;
		list.Add (this);

		Animate (delay);
	}

	void OnDisable()
	{
		if (ApplicationIsQuitting.isQuit)
			return;

		list.Remove (this);
		transform.DOKill (false);
	}

	void Animate(float delay)
	{
		transform.DOKill (false);
		transform.rotation = Quaternion.Euler (Vector3.zero);

		transform.DORotate (new Vector3 (0, 0, 360), animTime, RotateMode.LocalAxisAdd )
			.SetEase (Ease.InOutSine)
			.SetLoops (-1, LoopType.Restart)
			.SetDelay (delay)
			.OnStepComplete (()=> {
				SingletonBehaviour<Sounds>.Instance.PlayFollowing(swordSound, transform, true, 8 );
		});
	}
}
