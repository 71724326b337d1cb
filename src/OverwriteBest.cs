/*
 * Ordered command that reports the run distance and stores it as the best if it beats the stored
 * best.
 */
using UnityEngine;

public class OverwriteBest : OrderedCommand {

	#region implemented abstract members of Command
	public override void Execute()
	{
		// The distance is truncated to whole meters.
		int now = (int)Levels.Instance.GetMetersRanTotal();
		
		int best = SlideboyPrefs.best;
		
		// Reported on every run, whether or not it is a new best.
		Community.Instance.ReportRunAchievement(now);
		
		// Strictly greater: best 300 and run 300 leaves both the stored value and the leaderboard
		// alone.
		if (now > best) {
			SlideboyPrefs.best = now;
			SocialLocalUpdater.Instance.ReportScore(now, TopTables.runventure_top_run);
		}
	}
	#endregion
	
}
