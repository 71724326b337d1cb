/*
 * Singleton that runs the end-of-game commands and then shows the game-over view.
 */
using UnityEngine;

public class EndGame : SingletonBehaviour<EndGame>
{
	public CommandSet endGameCommands;
	
	public void End(bool force = false)
	{
		endGameCommands.Execute();
		
		// The commands always run; the view switches only from the platformer view unless force is
		// set.
		if (ViewSwitcher.Instance.ActiveView() == ViewNames.PLATFORMER || force)
			ViewSwitcher.Instance.SwitchView(ViewNames.GAME_OVER);
	}
}
