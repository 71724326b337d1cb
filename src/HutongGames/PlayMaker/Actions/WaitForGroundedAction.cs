/*
 * PlayMaker action that checks every update and finishes once the player is grounded.
 */
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Custom Actions")]
	[Tooltip("Wait Until Player Is Grounded")]
	public class WaitForGroundedAction : FsmStateAction
	{
		public override void OnUpdate()
		{
			if (PlayerControl.Instance.IsPlayerGrounded ())
			{
				Finish ();
			}
		}
    }
}
