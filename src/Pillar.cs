/*
 * Moves a pillar up to startHeight and back down in an endless loop, one full cycle taking the
 * repeat time given by Set. The loop starts once the player is within activationDistance, and each
 * landing gives tremors at the pillar. Enabling kills the old loop and puts the pillar back at
 * height zero, so a reused pillar starts from the ground.
 */
using UnityEngine;
using DG.Tweening;

public class Pillar : MonoBehaviour 
{
	public Transform begin;
	public Transform end;

	public GameObject pillar;
	public float startHeight;

	public float activationDistance;

	private Sequence anim;

	private float _repeatTime;

	private bool _startedAnimating;

	public void Set(float repeatTime)
	{		
		_startedAnimating = false;
		_repeatTime = repeatTime;
	}

	private void OnEnable()
	{
		if (anim != null) 
			anim.Kill();

		pillar.transform.localPosition = new Vector3(pillar.transform.localPosition.x, 0,pillar.transform.localPosition.z);		
		_startedAnimating = false;
	}

	private void OnDisable()
	{
		if (ApplicationIsQuitting.isQuit) return;
		if (anim != null)
			anim.Kill();
	}

	private void Update()
	{
		if (_startedAnimating == true) return;

		float dist = Vector3.Distance(pillar.transform.position, PlayerControl.Instance.GetPlayerTransform().position);
	
		if (dist < activationDistance)
		{
			StartAnimating();
		}
	}

	private void StartAnimating()
	{
		_startedAnimating = true;
		anim = DOTween.Sequence();
		// Each half of the cycle takes half the repeat time; for example, a repeat time of 3 rises
		// for 1.5 s and falls for 1.5 s.
		anim.Append(pillar.transform.DOLocalMoveY(startHeight, _repeatTime * 0.5f).SetEase(Ease.InSine));
		anim.Append(pillar.transform.DOLocalMoveY(0, _repeatTime * 0.5f).SetEase(Ease.OutSine).OnComplete(() => {
			Tremors.Instance.GiveTremors(10, pillar.transform);
		}));
		anim.SetLoops(-1);
	} 
}
