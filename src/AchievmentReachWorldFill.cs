/*
 * Shows only the reach-world translation followed by the goal, leaving any aLeft label unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievmentReachWorldFill : AchievementViewFill
{
	public TranslableString reachWorldTranslation;
	public override void Fill(AbstractAchievmenet withAchievement, bool live)
	{
		
		aGoal.text = reachWorldTranslation.Get() + "  " + withAchievement.Goal();
	}
}
