/*
 * Once the hero is within 7.5 units, swings a hammer 180 degrees and back forever, giving tremors
 * at tremor1 after the forward swing and at tremor2 after the return. Every swing and pause gets
 * shorter as the level rises.
 */
using UnityEngine;
using DG.Tweening;

public class MountainHammer : MonoBehaviour 
{
	public float hammerTime;
	public AnimationCurve theCurve;
	public Transform tremor1 , tremor2;

	private bool started;
	private Sequence theSeq;

	public void OnEnable()
	{
		if (theSeq != null)
			theSeq.Kill();

		transform.localRotation = Quaternion.Euler(Vector3.forward * -180);
		started = false;
	}

	private void Update()
	{
		if (started == true)
			return;

		if (PlayerControl.Instance.HeroInRange(transform , 7.5f))
		{
			started = true;
			StartSwinging();
		}
	}


	private void StartSwinging()
	{		
		transform.localRotation = Quaternion.Euler(Vector3.forward * -180);
		theSeq = DOTween.Sequence();

		// LocalAxisAdd rotates relative to the current angle, so the +180 and then -180 pair
		// returns the hammer to -180 on each loop.
		theSeq.Append( transform.DORotate( Vector3.forward * 180 , GetSwingTime(), RotateMode.LocalAxisAdd).SetEase(theCurve).OnComplete( () => { 
			Tremors.Instance.GiveTremors(20 , tremor1); 
		}) );
		theSeq.AppendInterval(GetSwingTime()*0.5f);
		theSeq.Append( transform.DORotate( Vector3.forward * -180 , GetSwingTime(), RotateMode.LocalAxisAdd).SetEase(theCurve).OnComplete( () => { 
			Tremors.Instance.GiveTremors(20 , tremor2);
		}));
		theSeq.AppendInterval(GetSwingTime()*0.5f);

		theSeq.SetLoops(-1);

	}

	private float GetSwingTime()
	{
		// Each level above 1 removes 0.0625 s, clamped to 0..1; for example, level 9 gives 0.5, so
		// a hammerTime of 2 yields 1.5.
		float reduction = (Levels.Instance.currentLevel - 1) * 0.0625f; // 0.0625 * 16 = 1
		reduction = Mathf.Clamp(reduction , 0 , 1);
		return hammerTime - reduction; 
	}
}
