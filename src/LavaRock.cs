/*
 * Moves a rock eight units up and back down in an endlessly looping tween, and plays a following
 * sound at the start of each cycle. Awake records the rest position, and OnEnable and MakeSeq
 * return the rock to it. The loop starts by itself once the hero is in range, or from an outside
 * DoSequence call when controlled is set.
 */
using UnityEngine;
using DG.Tweening;

public class LavaRock : MonoBehaviour
{
	public SoundClip sfx;

	public bool controlled;

	public bool started;

	private Vector3 initialLocal;

	private Sequence sequence;

	void Awake()
	{
		initialLocal = transform.localPosition;
	}

	void OnEnable()
	{
		started = false;
		KillSeq();
		transform.localPosition = initialLocal;
	}

	void OnDisable()
	{
		if (ApplicationIsQuitting.isQuit)
			return;

		CancelInvoke();
		KillSeq();
	}

	void Update()
	{
		// started keeps the sequence from being rebuilt every frame.
		if (started || controlled)
			return;

		if (SingletonBehaviour<PlayerControl>.Instance.HeroInRange(transform, 7.5f)) 
		{
			started = true;
			Debug.Log ("player close, make seq");
			DoSequence ();
		}
	}

	public void DoSequence()
	{
		KillSeq ();
		MakeSeq ();
	}

	void KillSeq()
	{
		if(sequence != null)
			sequence.Kill (false);
	}

	void MakeSeq()
	{
		transform.localPosition = initialLocal;

		sequence = DOTween.Sequence ();

		sequence.AppendCallback (() => 
		{
			SingletonBehaviour<Sounds>.Instance.PlayFollowing(sfx, transform, false, 9 );
		});

		Vector3 up = initialLocal + Vector3.up * 8;
		Vector3 down = initialLocal;

		sequence.Append (transform.DOLocalPath (new []{ up, down }, 2, PathType.Linear, PathMode.Ignore)
			.SetEase (SingletonBehaviour<Chunks>.Instance.lavaCurve));

		sequence.AppendInterval (1);

		// Each cycle takes three seconds: two on the path and one idle.
		sequence.SetLoops (int.MaxValue);
	}
}
