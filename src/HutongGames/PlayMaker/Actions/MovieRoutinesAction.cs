/*
 * PlayMaker action that shows or hides the pause sign and the go sign according to its two
 * settings, then finishes. A value other than START or STOP leaves that sign unchanged.
 */
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Custom Actions")]
	[Tooltip("Player Actions")]
	public class MovieRoutinesAction : FsmStateAction
	{
		public MovieRoutineAction gogo;
		public MovieRoutineAction pause;

        public override void OnEnter()
		{
			if (pause == MovieRoutineAction.START)
			{
				Movies.Instance.ShowPause(true);
			}

			if (pause == MovieRoutineAction.STOP)
			{
				Movies.Instance.ShowPause(false);
			}

			if (gogo == MovieRoutineAction.START)
			{
				Movies.Instance.ShowGo();
			}

			if (gogo == MovieRoutineAction.STOP)
			{
				Movies.Instance.HideGo ();
			}
			Finish ();
        }
	}
}
