/*
 * PlayMaker action that has HeroMovieControl prepare the hero for the chosen movie action, then
 * finishes.
 */
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Custom Actions")]
	[Tooltip("Player Actions")]
	public class HeroMoviePrepare : FsmStateAction
	{
		public HeroMovieActions forAction;
		public override void OnEnter()
		{
			HeroMovieControl.Instance.PrepareHero (forAction);
			Finish ();
		}
	}
}
