/*
 * Ordered command that reports the level reached and stores it as the top level when it is higher
 * than the saved one.
 */
using UnityEngine;

public class OverwriteTopLevel : OrderedCommand {

	#region implemented abstract members of Command

	public override void Execute()
	{
		int now = Levels.Instance.currentLevel;
		
		// The achievement gets one less than currentLevel; e.g. level 5 reports 4.
		Community.Instance.ReportLevelAchievement(now  - 1);
		
		// Only a strictly higher level updates the saved value and the leaderboard.
		if (now > SlideboyPrefs.topLevel) {
			SlideboyPrefs.topLevel = now;
			SocialLocalUpdater.Instance.ReportScore(now, TopTables.runventure_level_max);
		}
	}
	#endregion



}
