/*
 * Achievement for running a distance across runs. CheckProgress adds each run's meters to the
 * stored total and caps it at the goal. The live methods add the running distance on top without
 * storing it. Progress(HeroCounter) replaces the total with the counter's value, and Subtract
 * leaves the counter unchanged.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class RunMetersTotalAchievement : AbstractAchievmenet 
{
    [Header("Achievement Specific Params")]
    public ObscuredInt goalsMetersRanTotal;

    public ObscuredInt progressMetersRanTotal;

    public override bool CheckProgress()
    {
        if (completed) return false;

        // Adds this run's meters to the total; calling it twice for the same run counts that run
        // twice.
        progressMetersRanTotal += (int)Levels.Instance.GetMetersRanTotal();

        // Example: goal 5000, stored 4800, run 300 gives 5100, capped to 5000, so the equality
        // below completes it.
        if (progressMetersRanTotal > goalsMetersRanTotal)
            progressMetersRanTotal = goalsMetersRanTotal;
        
        completed = progressMetersRanTotal == goalsMetersRanTotal;

        if (completed)
        {
            Coins.Instance.AddCoins(prizeAmount, false);
        }

        return completed;
    }

    public override bool LiveCheckProgress()
    {
        if (completed) return completed;
        // Example: goal 5000, stored 4800, running 150 gives 4950, which is still false.
        return (int)progressMetersRanTotal + (int)Levels.Instance.GetMetersRanTotal() >= goalsMetersRanTotal;
    }

    public override string Description(bool live = false)
    {
        if(!live)
            return "Run " + goalsMetersRanTotal.ToString() 
                + " m (" 
                + (goalsMetersRanTotal - progressMetersRanTotal).ToString() 
                + " more)";
        else
            return "Run " + goalsMetersRanTotal.ToString()
                + " m (" 
                + ((int)goalsMetersRanTotal - (int)progressMetersRanTotal - (int)Levels.Instance.GetMetersRanTotal()).ToString()
                + " more)";
    }

    public override string Progress()
    {
        return progressMetersRanTotal.ToString() + " / " + goalsMetersRanTotal.ToString();
    }

    public override float ProgressFrac()
    {
        return (float)progressMetersRanTotal / (float)goalsMetersRanTotal;
    }

    public override float LiveProgressFrac()
    {
        // Goes above 1 when stored plus running meters pass the goal.
        return (((int)progressMetersRanTotal + Levels.Instance.GetMetersRanTotal()) / (int)goalsMetersRanTotal);
    }

    public override string Goal()
    {
        return goalsMetersRanTotal.ToString();
    }

    public override string Left(bool live = false)
    {
        // With live, the running distance is subtracted too; e.g. goal 5000, stored 4800, running
        // 300 shows 0.
        if (live) return Mathf.Clamp((int)goalsMetersRanTotal - (int)Levels.Instance.GetMetersRanTotal() - (int)progressMetersRanTotal, 0, int.MaxValue).ToString();
        return Mathf.Clamp((int)goalsMetersRanTotal - (int)progressMetersRanTotal, 0, int.MaxValue).ToString();
    }

    public override string GetPrefabName()
    {
        return "GUI/Run Meters Total Fill";
    }

    public override void Progress(HeroCounter withHeroCounter)
    {
        if (completed) return;

        // Replaces the accumulated total with the counter's total meters instead of adding to it.
        progressMetersRanTotal = withHeroCounter.GetMetersTotal();

        completed = progressMetersRanTotal >= goalsMetersRanTotal;

        if (completed)
        {
            progressMetersRanTotal = goalsMetersRanTotal;
            Coins.Instance.AddCoins(prizeAmount, true);
        }
    }

    public override void Subtract(HeroCounter fromHeroCounter)
    {

    }
}
