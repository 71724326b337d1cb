/*
 * Adds this game's meters to the saved total, stores the result and reports it to the
 * total-distance leaderboard.
 */
using UnityEngine;

public class SumTotalMeters : OrderedCommand
{
  #region implemented abstract members of OrderedCommand
  public override void Execute()
  {
    // The run's meters are cast to int, dropping any fraction: 1000 saved plus 250.9 gives 1250.
    int newTotal = SlideboyPrefs.totalMeters + (int) SingletonBehaviour<Levels>.Instance.GetMetersRanTotal();
    SlideboyPrefs.totalMeters = newTotal;

    SingletonBehaviour<SocialLocalUpdater>.Instance.ReportScore(newTotal, TopTables.runventure_total_distance);
  }
  #endregion
}
