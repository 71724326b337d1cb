/*
 * PlayMaker action that gets a mover for the chosen hero movie action and starts it. It advances
 * the mover each update and finishes once the mover is done.
 */
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Custom Actions")]
	[Tooltip("Player Actions")]
	public class HeroMoviePlayMakerAction : FsmStateAction
	{
		public HeroMovieActions action;

		HeroMovieMover mover;
		
		public override void OnEnter()
		{
			mover = HeroMovieControl.Instance.HeroMovieAction (this.action);
			mover.StartMove ();
		}

		public override void OnUpdate()
		{
			mover.MoveUpdate ();
			if (mover.isFinished)
			{
				Finish ();
			}
		}
    }
}
