/*
 * Achievement for reaching a given level. The goal includes charOffset while stored progress is
 * kept without it, so display and completion add charOffset back. CheckProgress takes the live
 * level plus the hero's levelFlavorOffset and never lowers progress. Progress(HeroCounter) uses
 * the plain current level. Subtract leaves the counter unchanged.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class ReachLevelAchievement : AbstractAchievmenet 
{
    [Header("Achievement Specific Params")]
    public ObscuredInt goalsReachLevel;

    public ObscuredInt progressReachLevel;

    public ObscuredInt charOffset;

    public override bool CheckProgress()
    {
        if (completed) return false;

        int maybeNewLevel = Levels.Instance.currentLevel + Heroes.Instance.current.levelFlavorOffset;
        // Keeps the higher of the stored and the reached level, so a run ending at a lower level
        // doesn't reduce progress.
        progressReachLevel = maybeNewLevel > progressReachLevel ? maybeNewLevel : (int)progressReachLevel;
        
        if (progressReachLevel >= goalsReachLevel)
        {
            // Stored without the offset, as in Progress(HeroCounter).
            progressReachLevel = goalsReachLevel - charOffset;
            // Example: goal 10, charOffset 3 stores 7, which Progress shows as 10 / 10 and
            // ProgressFrac as 7 / 7 = 1.
            Coins.Instance.AddCoins(prizeAmount, false);
            completed = true;
        }
        else
            completed = false;

        return completed;
    }

    public override bool LiveCheckProgress()
    {
        if (completed) return completed;
        return (Levels.Instance.currentLevel + Heroes.Instance.current.levelFlavorOffset) >= goalsReachLevel;
    }

    public override string Description(bool live = false)
    {
        return "Reach " + goalsReachLevel.ToString() + " level";
    }

    public override string Progress()
    {
        // Adds charOffset back so the displayed number matches the goal's scale.
        return ((int)progressReachLevel + (int)charOffset).ToString() + " / " + goalsReachLevel.ToString();
    }

    public override float ProgressFrac()
    {
        // Both sides are without the offset, so the fraction reaches 1 exactly when completion
        // stores goal minus charOffset.
        return (float)progressReachLevel / (float)(goalsReachLevel - charOffset);
    }

    public override float LiveProgressFrac()
    {
        return ((float)(Levels.Instance.currentLevel + Heroes.Instance.current.levelFlavorOffset) / (float)goalsReachLevel);
    }

    public override string Goal()
    {
        return goalsReachLevel.ToString();
    }

    public override string Left(bool live = false)
    {
        return Mathf.Clamp(Levels.Instance.currentLevel + Heroes.Instance.current.levelFlavorOffset, 0, int.MaxValue).ToString();
    }

    public override string GetPrefabName()
    {
        return "GUI/Reach World Fill";
    }

    public override void Progress(HeroCounter withHeroCounter)
    {
        if (completed) return;

        progressReachLevel = Mathf.Max(progressReachLevel, Levels.Instance.currentLevel);
        // Example: goal 10, charOffset 3, current level 7 gives 7 + 3 >= 10, so it completes.
        completed = progressReachLevel + charOffset >= goalsReachLevel;

        if (completed)
        {
            Coins.Instance.AddCoins(prizeAmount, true);

            progressReachLevel = goalsReachLevel - charOffset;
        }
    }

    public override void Subtract(HeroCounter fromHeroCounter)
    {

    }
}
