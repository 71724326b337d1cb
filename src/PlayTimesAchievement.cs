/*
 * Achievement for playing a number of runs. Each CheckProgress call counts one play, and the live
 * methods add one to count the run in progress before it is counted. Progress(HeroCounter) can
 * only raise the count, and Subtract leaves the counter unchanged.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class PlayTimesAchievement : AbstractAchievmenet 
{
    [Header("Achievement Specific Params")]
    public ObscuredInt goalsPlayTimes;
	
    public ObscuredInt progressPlayTimes;

    public override bool CheckProgress()
    {
        if (completed) return false;

        // One play per call, so calling it more than once for the same run counts that run again.
        progressPlayTimes++;

        if (progressPlayTimes >= goalsPlayTimes)
        {
            progressPlayTimes = goalsPlayTimes;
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
        // Adds the current run. Example: goal 10, stored 9 gives 10 >= 10, so it shows as complete
        // before CheckProgress stores it.
        return (progressPlayTimes + 1) >= goalsPlayTimes;
    }

    public override string Description(bool live = false)
    {
        if(!live)
            return "Play " + goalsPlayTimes.ToString() 
                + " times (" 
                + (goalsPlayTimes - progressPlayTimes).ToString() 
                + " more)";
        else
            return "Play " + goalsPlayTimes.ToString()
                + " times ("
                + (goalsPlayTimes - progressPlayTimes - 1).ToString()
                + " more)";
    }

    public override string Progress()
    {
        return progressPlayTimes.ToString() + " / " + goalsPlayTimes.ToString();
    }

    public override float ProgressFrac()
    {
        return (float)progressPlayTimes / (float)goalsPlayTimes;
    }

    public override float LiveProgressFrac()
    {
        return ((float)(progressPlayTimes+1) / (float)goalsPlayTimes);
    }

    public override string Goal()
    {
        return goalsPlayTimes.ToString();
    }

    public override string Left(bool live = false)
    {
        // With live, one less for the running game; e.g. goal 10, stored 7 gives 2, clamped at
        // zero.
        return Mathf.Clamp(goalsPlayTimes - progressPlayTimes - (live?1:0), 0, int.MaxValue).ToString();
    }

    public override string GetPrefabName()
    {
        return "GUI/Play Times Fill";
    }

    public override void Progress(HeroCounter withHeroCounter)
    {
        if (completed) return;

        // Max keeps progress from going down. Example: stored 3, timesPlayed 5 gives 6, while
        // stored 8 stays 8.
        progressPlayTimes = Mathf.Max(progressPlayTimes, withHeroCounter.timesPlayed + 1);
        completed = goalsPlayTimes <= progressPlayTimes;

        if (completed)
        {
            Coins.Instance.AddCoins(prizeAmount, true);
            progressPlayTimes = goalsPlayTimes;
        }
    }

    public override void Subtract(HeroCounter fromHeroCounter)
    {

    }
}
