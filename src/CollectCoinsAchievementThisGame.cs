/*
 * Achievement for collecting a number of coins in one run. Its progress is the coins of the latest
 * run, not a running total, so an earlier run's coins never carry over. Completion pays
 * prizeAmount once, and Subtract removes the goal from the counter's coinsThisGame.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class CollectCoinsAchievementThisGame : AbstractAchievmenet 
{
    [Header("Achievement Specific Params")]
    public ObscuredInt goalsCollectCoins;
	
    public ObscuredInt progressCollectCoins;

    public override bool CheckProgress()
    {
        if (completed) return false;

        // Replaces progress instead of adding to it. Example: goal 200, session 250 is capped to
        // 200 and completes; a session of 150 stores 150 and the next run starts over.
        progressCollectCoins = Coins.Instance.coinsInSession;

        if (progressCollectCoins >= goalsCollectCoins)
        {
            progressCollectCoins = goalsCollectCoins;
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
        // Only this run's coins count; the stored progress is an earlier run's.
        return Coins.Instance.coinsInSession >= goalsCollectCoins;
    }

    public override string Description(bool live = false)
    {
        // The live flag isn't used; the text has no remaining count.
        return "Collect " + goalsCollectCoins.ToString() + " coins";
    }

    public override string Progress()
    {
        return progressCollectCoins.ToString() + " / " + goalsCollectCoins.ToString();
    }

    public override float ProgressFrac()
    {
        return (float)progressCollectCoins / (float)goalsCollectCoins;
    }

    public override float LiveProgressFrac()
    {
        return ((float)Coins.Instance.coinsInSession / (float)goalsCollectCoins);
    }

    public override string Goal()
    {
        return goalsCollectCoins.ToString();
    }

    public override string Left(bool live = false)
    {
        // Uses the stored progress whatever the live flag is, clamped at zero.
        return Mathf.Clamp(goalsCollectCoins - progressCollectCoins, 0, int.MaxValue).ToString();
    }

    public override string GetPrefabName()
    {
        return "GUI/Collect Coins Fill";
    }

    public override void Progress(HeroCounter withHeroCounter)
    {
        if (completed) return;

        // Takes this game's coins from the counter, replacing the stored value.
        progressCollectCoins = withHeroCounter.GetCoinsThisGame();
        completed = progressCollectCoins >= goalsCollectCoins;

        if (completed)
        {
            Coins.Instance.AddCoins(prizeAmount, true);
            progressCollectCoins = goalsCollectCoins;
        }
    }

    public override void Subtract(HeroCounter fromHeroCounter)
    {
        fromHeroCounter
            .coinsThisGame -= goalsCollectCoins;
    }

    public override void InjectSerialized(string serializedAchievement)
    {
        // one of deserialization fixes, as the ObscuredInt sets back the
        // achievement's defined default values, even if they may be default
        var crit = goalsCollectCoins;

        // As in the base class, the goal is kept across the overwrite while the other saved fields
        // are applied.
        base.InjectSerialized(serializedAchievement);

        goalsCollectCoins = crit;
    }
}
