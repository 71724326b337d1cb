/*
 * Achievement for collecting a number of coins across runs. CheckProgress adds the session's coins
 * to the stored total at the end of a run, and the live methods add the running session's coins on
 * top without saving them. Progress(HeroCounter) instead replaces the total with the counter's
 * value, and Subtract takes the goal back off the counter.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class CollectCoinsAchievement : AbstractAchievmenet 
{
    [Header("Achievement Specific Params")]
    public ObscuredInt goalsCollectCoinsTotal;
	
    public ObscuredInt progressCollectCoinsTotal;

    public override bool CheckProgress()
    {
        if (completed) return false;

        // Adds to the stored total. Example: goal 500, stored 420, session 100 gives 520, which is
        // capped to 500 below and pays the prize.
        progressCollectCoinsTotal += Coins.Instance.coinsInSession;

        if (progressCollectCoinsTotal >= goalsCollectCoinsTotal)
        {
            // Capped at the goal, so Progress shows at most goal / goal and ProgressFrac stays at
            // 1.
            progressCollectCoinsTotal = goalsCollectCoinsTotal;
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
        // Doesn't write progress, so it can be polled every frame without counting coins twice.
        return (progressCollectCoinsTotal + Coins.Instance.coinsInSession) >= goalsCollectCoinsTotal;
    }

    public override string Description(bool live = false)
    {
        if(!live)
            return "Get "+goalsCollectCoinsTotal.ToString() 
                + " coins (" 
                + (goalsCollectCoinsTotal - progressCollectCoinsTotal).ToString() 
                + " more)";
        else
            return "Collect " + goalsCollectCoinsTotal.ToString()
                + " coins ("
                + (goalsCollectCoinsTotal - Coins.Instance.coinsInSession - progressCollectCoinsTotal).ToString()
                + " more)";
    }

    public override string Progress()
    {
        return progressCollectCoinsTotal.ToString() + " / " + goalsCollectCoinsTotal.ToString();
    }

    public override float ProgressFrac()
    {
        return (float)progressCollectCoinsTotal / (float)goalsCollectCoinsTotal;
    }

    public override float LiveProgressFrac()
    {
        return ((float)(progressCollectCoinsTotal + Coins.Instance.coinsInSession) / (float)goalsCollectCoinsTotal);
    }

    public override string Goal()
    {
        return goalsCollectCoinsTotal.ToString();
    }

    public override string Left(bool live = false)
    {
        // Clamped at zero; e.g. goal 500, stored 420, session 100 gives -20, shown as 0.
        if (live) return Mathf.Clamp(goalsCollectCoinsTotal - progressCollectCoinsTotal - Coins.Instance.coinsInSession, 0, int.MaxValue).ToString();
        return Mathf.Clamp(goalsCollectCoinsTotal - progressCollectCoinsTotal, 0, int.MaxValue).ToString();
    }

    public override string GetPrefabName()
    {
        return "GUI/Collect Coins Fill Total";
    }

    public override void Progress(HeroCounter withHeroCounter)
    {
        if (completed) return;

        // Replaces the stored total with the counter's total instead of adding to it.
        progressCollectCoinsTotal = withHeroCounter.GetCoinsTotal();
        completed = progressCollectCoinsTotal >= goalsCollectCoinsTotal;

        if (completed)
        {
            Coins.Instance.AddCoins(prizeAmount, true);
            progressCollectCoinsTotal = goalsCollectCoinsTotal;
        }
    }

    public override void Subtract(HeroCounter fromHeroCounter)
    {
        // Takes the goal amount off the counter's total coins.
        fromHeroCounter
            .coinsTotal -= goalsCollectCoinsTotal;
    }

    public override void InjectSerialized(string serializedAchievement)
    {
        // one of deserialization fixes, as the ObscuredInt sets back the
        // achievement's defined default values, even if they may be default
        var crit = goalsCollectCoinsTotal;

        // The goal is read before the overwrite and put back after it, so it keeps the value set
        // on the instance while the other fields come from the saved string.
        base.InjectSerialized(serializedAchievement);

        goalsCollectCoinsTotal = crit;
    }
}
