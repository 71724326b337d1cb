/*
 * PlayMaker action that attaches the player to the helicopter when doAttach is true, detaches
 * otherwise, and finishes at once.
 */
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Custom Actions")]
	public class AttachPlayerToHelicopterPlayMakerAction : FsmStateAction
	{
		public FsmBool doAttach;
		
		public override void OnEnter()
		{
			if (doAttach.Value)
			{
				Movies.Instance.AttachPlayerToHelicopter();
			}
			else
			{
				Movies.Instance.DetachPlayerFromHelicopter();
			}
			Finish ();
		}
	}
}
