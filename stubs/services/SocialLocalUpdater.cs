// Stand-in for the leaderboards service: each score report is printed with its table.
using UnityEngine;

public class SocialLocalUpdater : SingletonBehaviour<SocialLocalUpdater>
{
	public void ReportScore (int score, TopTables table)
	{
		Debug.Log ("SocialLocalUpdater: " + table + " " + score);
	}
}
