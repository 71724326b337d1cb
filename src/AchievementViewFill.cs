/*
 * Writes the achievement's goal text and, when an aLeft label is assigned, the remaining amount
 * followed by the translated "more", in brackets.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementViewFill : MonoBehaviour
{
	public Text aGoal;
	public Text aLeft;
	public TranslableString moreTranslation;

	public virtual void Fill(AbstractAchievmenet withAchievement, bool live)
	{
		aGoal.text = withAchievement.Goal();
		if (aLeft != null)
		{
			aLeft.text = "(" + withAchievement.Left(live) + " " + moreTranslation.Get() + ")";
		}

	}
}
