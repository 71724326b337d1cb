/*
 * Wraps the goal between the "play" and "times" translations; the remaining label uses a literal "
 * more" instead of a translation.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementViewPlayTimesFill : AchievementViewFill
{
	public TranslableString playTranslation;
	public TranslableString timesTranslation;

	public override void Fill(AbstractAchievmenet withAchievement, bool live)
	{
		aGoal.text = playTranslation.Get() + "  " + withAchievement.Goal() +   " " + timesTranslation.Get();
		if (aLeft != null)
		{
			aLeft.text = "(" + withAchievement.Left(live) +  " more)";
		}
	}
}
