/// <summary>
/// The leaderboards that SocialLocalUpdater.ReportScore posts to: best run, top level reached,
/// lifetime distance and relic chests unlocked.
/// </summary>
public enum TopTables
{
	runventure_top_run,
	runventure_level_max,
	runventure_total_distance,
	runventure_total_treasures
}
