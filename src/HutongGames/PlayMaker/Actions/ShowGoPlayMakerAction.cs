/*
 * PlayMaker action that shows or hides the go sign through Movies according to doShow, then
 * finishes at once.
 */
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Custom Actions")]
	[Tooltip("Show Go Sign")]
	public class ShowGoPlayMakerAction : FsmStateAction
	{
		bool doShow;

		public override void OnEnter()
		{
			if (doShow)
			{
				Movies.Instance.ShowGo();
			}
			else
			{
				Movies.Instance.HideGo();
			}
			Finish ();
		}
	}
}
