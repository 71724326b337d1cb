/*
 * PlayMaker action that switches to the next-level view and finishes at once.
 */
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Custom Actions")]
	[Tooltip("GoTo Next Level")]
	public class NextLevelPlayMakerAction : FsmStateAction
	{
		public override void OnEnter()
		{
			ViewSwitcher.Instance.SwitchView (ViewNames.NEXT_LEVEL);
			Finish ();
		}
	}
}
