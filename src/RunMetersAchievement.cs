/*
 * Achievement for reaching a distance in a single run. CheckProgress keeps the best distance seen,
 * capped at the goal, and completes when that cap is reached. Progress(HeroCounter) takes this
 * game's meters from the counter instead, and Subtract removes the stored progress from the
 * counter's metersThisGame.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class RunMetersAchievement : AbstractAchievmenet 
{
    [Header("Achievement Specific Params")]
    public ObscuredInt goalsMetersRan;

    public ObscuredInt progressMetersRan;

    public override bool CheckProgress()
    {
        if (completed) return false;
        
        var metersRan = (int)Levels.Instance.GetMetersRanTotal();

        // Progress only rises; a shorter run leaves the best distance as it is.
        if (progressMetersRan < metersRan)
            progressMetersRan = metersRan;

        if (progressMetersRan > goalsMetersRan)
        {
            progressMetersRan = goalsMetersRan;
        }
        
        // Because progress is capped at the goal above, equality here means the goal was reached.
        // Example: goal 1000, run 1200 gives 1000 and completes.
        completed = progressMetersRan == goalsMetersRan;

        if (completed)
        {
            Coins.Instance.AddCoins(prizeAmount, false);
        }

        return completed;
    }

    public override bool LiveCheckProgress()
    {
        if (completed) return completed;
        // Compares only the running distance to the goal, not the stored best.
        return (Levels.Instance.GetMetersRanTotal()) >= goalsMetersRan;
    }

    public override string Description(bool live = false)
    {
        return "Reach " + goalsMetersRan.ToString() + " m";
    }

    public override string Progress()
    {
        return progressMetersRan.ToString() + "/" + goalsMetersRan.ToString();
    }

    public override float ProgressFrac()
    {
        return (float)progressMetersRan / (float)goalsMetersRan;
    }

    public override float LiveProgressFrac()
    {
        return Levels.Instance.GetMetersRanTotal() / (int)goalsMetersRan;
    }

    public override string Goal()
    {
        return goalsMetersRan.ToString();
    }

    public override string Left(bool live = false)
    {
        // Counts from the running distance, clamped at zero, whatever the live flag is.
        return Mathf.Clamp((int)goalsMetersRan - (int)Levels.Instance.GetMetersRanTotal(), 0, int.MaxValue).ToString();
    }

    public override string GetPrefabName()
    {
        return "GUI/Score Meters Fill";
    }

    public override void Progress(HeroCounter withHeroCounter)
    {
        if (completed) return;

        // Replaces the stored best with this game's meters, so a lower count can lower progress
        // here.
        progressMetersRan = withHeroCounter.GetMetersThisGame();

        completed = progressMetersRan >= goalsMetersRan;

        if (completed)
        {
            progressMetersRan = goalsMetersRan;
            Coins.Instance.AddCoins(prizeAmount, true);
        }
    }

    public override void Subtract(HeroCounter fromHeroCounter)
    {
        // Removes the stored progress, which after completion equals the goal, from the counter's
        // meters for this game.
        fromHeroCounter.metersThisGame -= progressMetersRan;
    }
}
