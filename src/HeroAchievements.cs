/*
 * Saves, loads and advances one hero's achievements and the HeroCounter of run statistics that
 * feeds them. The achievements form two rows of HeroData.maxProgress entries each. Save stores
 * every achievement's serialized form in a JsonWrapper and the counter as JSON, both in
 * ObscuredPrefs under keys ending in the GameObject name, and Load reads them back by array
 * position. UpdateAchievements works out the level from completion flags, advances only the row
 * for that level, and resets or subtracts from the counter when a row is finished. HeroCounter
 * adds the live session values from the Coins and Levels singletons to its stored totals.
 */
using UnityEngine;
using System.Linq;

public class HeroAchievements : MonoBehaviour
{
	/// <summary>
	/// The first maxProgress entries are row one (level 1) and the next maxProgress are row two
	/// (level 2). Saved values are matched back by index, so reordering this array changes which
	/// achievement gets which saved state.
	/// </summary>
	public AbstractAchievmenet[] achievements;
	public HeroCounter counter;

	public void Save ()
	{
		var serialized = achievements.Select (achievement => achievement.GetSerialized ()).ToArray ();
		var wrapped = new JsonWrapper (serialized);
		var counterJson = JsonUtility.ToJson (counter);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString ("TEST_COUNTER_" + gameObject.name, counterJson);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString ("TEST_ACHIEVEMENTS_" + gameObject.name, wrapped.Serialized ());
	}

	public void Load ()
	{
		// An empty string means nothing was saved, and the method returns before touching
		// achievements or the counter, so both keep their inspector values.
		var jsonWrapperSerialized = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString ("TEST_ACHIEVEMENTS_" + gameObject.name, string.Empty);
		if (jsonWrapperSerialized.Length == 0) {
			return;
		}
		var wrapped = JsonWrapper.FromJson (jsonWrapperSerialized);
		for (var i = 0; i < achievements.Count (); i++) {
			// If there is less saved data than achievements, the extra achievements are left
			// unchanged. Extra saved entries are ignored.
			if (i > wrapped.values.Length - 1) {
				continue;
			}
			var serialized = wrapped.values [i];
			var achievement = achievements [i];
			achievement.InjectSerialized (serialized);
		}

		// This is only reached when achievements were found, so a stored counter without stored
		// achievements is not loaded.
		var counterData = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString ("TEST_COUNTER_" + gameObject.name, string.Empty);
		if (counterData.Length == 0) {
			return;
		}
		counter = JsonUtility.FromJson <HeroCounter> (counterData);
	}

	/// <summary>
	/// At max level nothing changes. At level 1 only the first row progresses, and finishing it
	/// resets the counter so the second row counts from zero. At level 2 only the second row
	/// progresses. The method returns the new level only when a row was just finished, and the
	/// starting level otherwise.
	/// </summary>
	public int UpdateAchievements ()
	{
		var level = GetLevelFromAchievements ();
		if (level == HeroData.maxLevel) {
			return level;
		}
		if (level == 1) {
			var firstRowAchis = achievements.Take (HeroData.maxProgress);
			foreach (var achievement in firstRowAchis) {
				achievement.Progress (counter);
			}
			var levelAfterUpdate = GetLevelFromAchievements ();
			// check if completed the first row, then reset and move to level 2
			if (levelAfterUpdate == 2) {
				counter.ResetCounter ();
				return levelAfterUpdate;
			}
		}
		if (level == 2) {
			var secondRowAchis = achievements.Skip (HeroData.maxProgress).Take (HeroData.maxProgress);
			foreach (var achievement in secondRowAchis) {
				achievement.Progress (counter);
			}
			var levelAfterUpdate = GetLevelFromAchievements ();
			if (levelAfterUpdate == 3) {
				// This selects the second row again, so Subtract runs on the achievements just
				// completed.
				var completedRowAchis = achievements.Skip (HeroData.maxProgress).Take (HeroData.maxProgress);
				foreach (var achievement in completedRowAchis) {
					achievement.Subtract (counter);
				}
				return levelAfterUpdate;
			}
		}

		return level;
	}

	public void SumUp ()
	{
		counter.SumUp ();
	}

	/// <summary>
	/// Any incomplete entry in the first maxProgress entries gives level 1. Otherwise any
	/// incomplete entry after them gives 2, and if all are complete the level is maxLevel. Example
	/// with maxProgress 3: flags T,T,T,T,F,F give 2, and T,F,T,T,T,T give 1.
	/// </summary>
	public int GetLevelFromAchievements ()
	{
		int level = HeroData.maxLevel;
		achievements.Take (HeroData.maxProgress).ToList ().ForEach (a => {
			if (!a.completed) {
				level = 1;
			}
		});
		achievements.Skip (HeroData.maxProgress).ToList ().ForEach (a => {
			if (!a.completed && level == HeroData.maxLevel) {
				level = 2;
			}
		});
		return level;
	}
}

[System.Serializable]
public class HeroCounter
{
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt coinsThisGame;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt coinsTotal;

	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt metersThisGame;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt metersTotal;

	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt levelReached;

	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt timesPlayed;

	/// <summary>
	/// Adds the live session values from Coins and Levels into the totals, counts one play and
	/// keeps the highest level. Calling it twice for one session counts that session twice.
	/// </summary>
	public void SumUp ()
	{
		// add the old money to check the whole
		coinsTotal = coinsTotal + SingletonBehaviour<Coins>.Instance.coinsInSession;
		// The meters value is cast to int, which drops the fraction.
		metersTotal = metersTotal + (int)SingletonBehaviour<Levels>.Instance.GetMetersRanTotal ();

		timesPlayed = timesPlayed + 1;
		levelReached = Mathf.Max (SingletonBehaviour<Levels>.Instance.currentLevel, levelReached);

		// clear session data
		coinsThisGame = 0;
		metersThisGame = 0;
	}

	// sum this level with all coins
	public int GetCoinsThisGame ()
	{
		return this.coinsThisGame + SingletonBehaviour<Coins>.Instance.coinsInSession;
	}

	public int GetCoinsTotal ()
	{
		// Includes the live session, so the total is current mid-run, before SumUp folds the
		// session in.
		return this.coinsTotal + SingletonBehaviour<Coins>.Instance.coinsInSession;
	}

	public int GetMetersThisGame ()
	{
		return this.metersThisGame + (int)SingletonBehaviour<Levels>.Instance.GetMetersRanTotal ();
	}

	public int GetMetersTotal ()
	{
		return this.metersTotal + (int)SingletonBehaviour<Levels>.Instance.GetMetersRanTotal ();
	}

	public void ResetCounter ()
	{
		Debug.Log ("reset counter");
		// The totals are set to minus the live session values, so GetCoinsTotal and GetMetersTotal
		// read 0 right after the reset and count only what is gained after it. Example: with 40
		// coins in the session, coinsTotal becomes -40 and GetCoinsTotal returns -40 + 40 = 0.
		coinsTotal = -SingletonBehaviour<Coins>.Instance.coinsInSession;
		metersTotal = -(int)SingletonBehaviour<Levels>.Instance.GetMetersRanTotal ();
		timesPlayed = 0;
		levelReached = 1;
	}
}
