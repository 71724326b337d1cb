// Stand-in for the platform's achievements service: each report is printed.
using UnityEngine;

public class Community : SingletonBehaviour<Community>
{
	public void ReportRunAchievement (int meters)
	{
		Debug.Log ("Community: run achievement " + meters);
	}

	public void ReportLevelAchievement (int level)
	{
		Debug.Log ("Community: level achievement " + level);
	}

	public void ReportTresureAchievement (int treasures)
	{
		Debug.Log ("Community: treasure achievement " + treasures);
	}
}
