/*
 * PlayMaker action that hands hero control to the movie or back, according to toMovie, and
 * finishes. Unless supressHurryUppers is set, it first calls SupressHurryUppers with false,
 * reversing the suppression that the Movies play methods turn on.
 */
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Custom Actions")]
	[Tooltip("Player Control Change")]
	public class PlayerControlToMoviePlayMakerAction : FsmStateAction
	{
		public FsmBool toMovie;
		public FsmBool supressHurryUppers;
		
		public override void OnEnter()
		{
		    if(!supressHurryUppers.Value)
            {
                HurryUppers.Instance.SupressHurryUppers(false);
            }
            
            HeroMovieControl.Instance.SwitchControl (toMovie.Value);
            Finish ();
        }
    }
}
