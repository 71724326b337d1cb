/*
 * PlayMaker action that turns camera following of the hero off when doDetach is true, on
 * otherwise, then finishes.
 */
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Custom Actions")]
	public class CameraDetachFromHeroPlayMakerAction : FsmStateAction
	{
		public FsmBool doDetach;
		
		public override void OnEnter()
		{
			if (doDetach.Value)
			{
				Movies.Instance.CameraDetachFromHero();
			}
			else
			{
				Movies.Instance.CameraAttachToHero();
			}
			Finish ();
		}
	}
}
