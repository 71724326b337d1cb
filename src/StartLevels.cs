/*
 * Ordered command that starts levels, advances to the next level, or begins a corridor transition
 * in Levels. For the next level, fromLevel 0 advances by one.
 */
using UnityEngine;

public class StartLevels : OrderedCommand
{
	public StartLevelsCommand nextLevels;
	public int fromLevel;

	public override void Execute()
	{
		switch (nextLevels)
		{
			case StartLevelsCommand.START_LEVELS:
				SingletonBehaviour<Levels>.Instance.StartLevels();
				break;
			case StartLevelsCommand.NEXT_LEVEL:
				SingletonBehaviour<Levels>.Instance.NextLevel(fromLevel);
				break;
			case StartLevelsCommand.LEVEL_TRANSITION:
				SingletonBehaviour<Levels>.Instance.LevelTransition();
				break;
		}
	}
}
