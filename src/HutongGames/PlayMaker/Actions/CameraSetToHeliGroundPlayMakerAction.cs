/*
 * PlayMaker action that moves the camera to the helicopter ground point and finishes at once.
 */
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Custom Actions")]
	public class CameraSetToHeliGroundPlayMakerAction : FsmStateAction
	{
		public override void OnEnter()
		{
			Movies.Instance.CameraSetToHeliGround ();
			Finish ();
		}
	}
}
