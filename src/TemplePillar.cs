/*
 * Drops a raised pillar to its rest height in a loop once the player comes near gnd. Awake records
 * the rest height, and OnEnable kills any running sequence and lifts the pillar to startHeight.
 * The first approach then builds an endless sequence with drop and crush sounds and a tremor.
 */
using UnityEngine;
using DG.Tweening;

public class TemplePillar : MonoBehaviour
{
	public GameObject pillar;

	public float startHeight;
	public float activationDistance;

	public float dropTime;
	public float delayTime;

	private Sequence anim;
	private bool _startedAnimating;

	private float initHeight;

	public Transform soundTarget;

	public SoundClip drop;
	public SoundClip crush;

	public Transform gnd;

	private float distancoDbg;

	void Awake()
	{
		initHeight = pillar.transform.localPosition.y;
	}

	void OnEnable()
	{
		// Killing the old sequence first stops it from moving the pillar after the lift.
		if (anim != null)
			anim.Kill ();
		_startedAnimating = false;

		pillar.transform.localPosition = new Vector3 (pillar.transform.localPosition.x, startHeight, pillar.transform.localPosition.z);
	}

	void OnDisable()
	{
		if (ApplicationIsQuitting.isQuit) return;
		if (anim != null)
			anim.Kill ();
	}

	void Update()
	{
		if (!_startedAnimating) 
		{
			float distance = Vector3.Distance (gnd.position, SingletonBehaviour<PlayerControl>.Instance.GetPlayerTransform ().position);

			if (distance < activationDistance) {
				StartAnimating ();
			}

			distancoDbg = distance;
		}
	}

	void StartAnimating()
	{
		_startedAnimating = true;

		anim = DOTween.Sequence ();

		anim.AppendCallback (() => 
		{
			SingletonBehaviour<Sounds>.Instance.Play(drop, soundTarget.position, true );
		});

		anim.Append (pillar.transform.DOLocalMoveY (initHeight, dropTime, false).SetEase (Ease.InSine));

		anim.AppendCallback (()=>
		{
			SingletonBehaviour<Sounds>.Instance.Play(crush, soundTarget.position, true );

			SingletonBehaviour<Tremors>.Instance.GiveTremors(10, soundTarget);
		});

		anim.AppendInterval (delayTime * 0.5f);

		// Rising takes five times as long as falling: with dropTime 0.5 and delayTime 2, one cycle
		// lasts 0.5 + 1 + 2.5 + 1 = 5 seconds.
		anim.Append (pillar.transform.DOLocalMoveY (startHeight, dropTime * 5, false).SetEase (Ease.OutSine));

		anim.AppendInterval (delayTime * 0.5f);

		anim.SetLoops (-1);
	}
}
