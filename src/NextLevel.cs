/*
 * Starts the next or a chosen level, or the corridor transition, by running command sets and
 * switching to the platformer view.
 */
using UnityEngine;


public class NextLevel : SingletonBehaviour<NextLevel> {

	public CommandSet nextLevelCommands;
	public CommandSet levelTransitionCommands;

	public Command analyticsCommand;

	public StartLevels startLevels;

	/// <summary>
	/// Zero means the level after the current one: if currentLevel is 4, fromLevel becomes 5. A
	/// nonzero value jumps straight to that level, and the analytics command is skipped.
	/// </summary>
	public void StartNextLevel(int nextLevelIs = 0) {



		startLevels.fromLevel =  nextLevelIs == 0 ? SingletonBehaviour<Levels>.Instance.currentLevel + 1: nextLevelIs;


		if (nextLevelIs == 0) {
			analyticsCommand.Execute ();
		}
		
		// fromLevel is assigned before the command set runs.
		nextLevelCommands.Execute();
		SingletonBehaviour<ViewSwitcher>.Instance.SwitchView(ViewNames.PLATFORMER);
	}

    public void StartLevelCorridor()
    {
        levelTransitionCommands.Execute();
        SingletonBehaviour<ViewSwitcher>.Instance.SwitchView(ViewNames.PLATFORMER);
    }


}
