using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Custom Actions")]
	[Tooltip("Player Actions")]
	public class HeroMoviePlayMakerAction : FsmStateAction
	{
		public HeroMovieActions action;

		HeroMovieMover mver;
		
		public override void OnEnter()
		{
			// Drives the hero move each update until the mover reports it is finished.
			mver = HeroMovieControl.Instance.HeroMovieAction (this.action);
			mver.StartMove ();
		}

		public override void OnUpdate()
		{
			mver.MoveUpdate ();
			if (mver.isFinished)
			{
				Finish ();
			}
		}
    }
}
