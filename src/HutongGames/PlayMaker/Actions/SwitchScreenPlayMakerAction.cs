/*
 * PlayMaker action that switches to the view chosen in toView and finishes at once.
 */
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Custom Actions")]
	public class SwitchScreenPlayMakerAction : FsmStateAction
	{
		public ViewNames toView;

		public override void OnEnter()
		{
			ViewSwitcher.Instance.SwitchView (toView);
			Finish ();
        }
	}
}
