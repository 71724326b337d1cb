/*
 * PlayMaker action that starts the caseton fade in or out on entry. It then stays active until
 * fadeDuration seconds have passed since entry, measured with Time.time.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Custom Actions")]
	[Tooltip("Special Camera Fade")]
	public class CameraFadePlayMakerAction : FsmStateAction
	{
		public FsmFloat fadeDuration;
		public FsmBool doFadeIn;

		float startTime;
		
		public override void OnEnter()
		{
			if (doFadeIn.Value)
			{
				Movies.Instance.caseton.FadeIn();
			}
			else
			{
				Movies.Instance.caseton.FadeOut();
			}
			startTime = Time.time;
		}

		public override void OnUpdate()
		{
			if (startTime + fadeDuration.Value < Time.time)
			{
				Finish ();
			}
		}
	}
}
