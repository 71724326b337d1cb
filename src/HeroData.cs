/*
 * Holds one hero's menu visuals, unlock date, relic mark and achievement progress, and turns the
 * number of completed achievements into a cached level and a progress count within the current
 * row. Load restores achievements and prefs, then recomputes the cache. UpdateProgress (end of a
 * session) and UpdateProgressLive (during play) advance the achievements, refresh the cache and
 * save. The per-level arrays miniHeads, skins and sliderHandle are indexed by the cached level
 * minus one, so each needs maxLevel entries. HeroProgressScenario holds the before-and-after
 * values of one progress update.
 */
using System;
using UnityEngine;
using System.Linq;
using Spine.Unity;
using SVGImporter;

public class HeroData : MonoBehaviour
{
	[Header ("Progress")]
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredString unlockDate;

	public HeroAchievements achievements;

	[Header ("Visuals")]
	// stuff for the menus
	public Sprite[] miniHeads;
	public string[] skins;
	public SVGAsset[] sliderHandle;

	public Sprite heroSelectBg;

	// meta stuff
	public int skeletonDataIndex;

	public SoundClip jumpVoice;

	[Header ("Params")]
	public int levelFlavorOffset;

	public Material trailMaterial;

	/// <summary>
	/// Level 3 is reached when both rows of maxProgress achievements are complete.
	/// </summary>
	public static int maxLevel = 3;
	public static int maxProgress = 3;

	public HeroDifficulty difficulty;

	public static int noMarkedRelic = -1;

	public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool likeUnlocks;

	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt markedRelic;

	public string GetName ()
	{
		return gameObject.name;
	}

	public Sprite GetCurerntHead ()
	{
		// Valid only once the cache has been computed by Load or an update. Before that
		// _cachedLevel is 0, and index -1 throws.
		return miniHeads [_cachedLevel - 1];
	}

	public string GetCurrentSkin ()
	{
		return skins [_cachedLevel - 1];
	}

	public string GetPreviousSkin ()
	{
		// Clamped so that level 1 also returns the first skin. At level 2 it returns skins[0].
		return skins [Mathf.Max (_cachedLevel - 2, 0)];
	}

	public SVGAsset GetCurrentHandle ()
	{
		return sliderHandle [_cachedLevel - 1];
	}

	private int _cachedLevel;

	public int GetHeroProgress ()
	{
		return _cachedProgress;
	}

	private int _cachedProgress;

	public int GetHeroLevel ()
	{
		return _cachedLevel;
	}

	public bool IsMaxLevel ()
	{
		return _cachedLevel == maxLevel;
	}

	public bool IsLocked ()
	{
		// If either the Purchasing or the Cheats flag is set, every hero counts as unlocked.
		// Otherwise a hero is unlocked once it has a non-empty unlockDate.
		if (SingletonBehaviour<Purchasing>.Instance.allCharacters) {
			return false;
		}
		if (SingletonBehaviour<Cheats>.Instance.allCharacters) {
			return false;
		}
		return unlockDate == null || unlockDate == string.Empty;
	}

	public void Unlock ()
	{
		if (!IsLocked ()) {
			return;
		}
		// Stored as a year-month-day string. IsLocked only checks whether it is empty.
		unlockDate = DateTime.Now.ToString ("yyyy'-'MM'-'dd");
		Save ();
	}

	public void MarkWithRelic (int relicIndex)
	{
		markedRelic = relicIndex;
		Save ();
	}

	public void UpdateProgress ()
	{
		// Folds the session into the counter, force-completes the active row when the cheat is on,
		// then recomputes the cache from the completion flags and saves.
		achievements.SumUp ();
		// only for testing
		foreach (var a in GetActiveAchievements()) {
			if (SingletonBehaviour<Cheats>.Instance.autoCompleteAchievements) {
				a.completed = true;
			}
		}

		UpdateCachedLevelAndProgress ();
		Save ();
	}

	public bool UpdateProgressLive ()
	{
		// Returns true only when the live update raised the level above the cached one. In that
		// case the cache is refreshed and saved; otherwise nothing is saved.
		var level = achievements.UpdateAchievements ();
		if (_cachedLevel < level) {
			UpdateCachedLevelAndProgress ();
			Save ();
			return true;
		}
		return false;
	}

	public AbstractAchievmenet[] GetActiveAchievements ()
	{
		// Row one at level 1. At both level 2 and level 3 it returns row two.
		if (_cachedLevel == 1) {
			return achievements.achievements.Take (maxProgress).ToArray ();
		}
		return achievements.achievements.Skip (maxProgress).Take (maxProgress).ToArray ();
	}

	public bool LikeUnlocks ()
	{
		return likeUnlocks && !SingletonBehaviour<TVDetect>.Instance.isTV;
	}

	public AbstractAchievmenet[] GetNewAchievements ()
	{
		// Shows the row that finishing level 1 unlocks. It returns null at any other level, so
		// callers must check for null.
		if (_cachedLevel == 1) {
			return achievements.achievements.Skip (maxProgress).Take (maxProgress).ToArray ();
		}
		return null;
	}

	public void Save ()
	{
		achievements.Save ();
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString ("TEST_HERO_UNLOCK_" + gameObject.name, unlockDate);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("TEST_HERO_RELIC_" + gameObject.name, markedRelic);
	}

	public void Load ()
	{
		achievements.Load ();

		unlockDate = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString ("TEST_HERO_UNLOCK_" + gameObject.name, string.Empty);
		// A missing key gives noMarkedRelic, meaning no relic is assigned.
		markedRelic = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt ("TEST_HERO_RELIC_" + gameObject.name, noMarkedRelic);

		UpdateCachedLevelAndProgress ();

		// Only ReachLevelAchievement components on this same GameObject receive levelFlavorOffset.
		var reachLevelAchievements = GetComponents<ReachLevelAchievement> ().ToList ();
		foreach (var achievement in reachLevelAchievements) {
			achievement.charOffset = levelFlavorOffset;
		}
	}

	void UpdateCachedLevelAndProgress ()
	{
		// Fewer than maxProgress completions give level 1, maxProgress or more give 2, and exactly
		// twice maxProgress gives maxLevel. Progress is the number of completions within the
		// current row. Example with maxProgress 3: 4 completions give level 2 and progress 1, and
		// 6 give level 3 and progress 3.
		var completed = achievements.achievements.Where (a => a.completed).Count ();

		if (completed < maxProgress) {
			_cachedLevel = 1;
		}
		if (completed >= maxProgress) {
			_cachedLevel = 2;
		}
		if (completed == maxProgress * 2) {
			_cachedLevel = maxLevel;
		}

		if (completed == maxProgress) {
			_cachedProgress = 0;
		}
		if (completed > maxProgress) {
			_cachedProgress = completed - maxProgress;
		}
		if (completed < maxProgress) {
			_cachedProgress = completed;
		}
	}
}


/// <summary>
/// Filled by Heroes.ProgressCurrentHero. achievementStates and previousFracs run parallel to
/// achievements.
/// </summary>
public class HeroProgressScenario
{
	public AbstractAchievmenet[] achievements;
	public AbstractAchievmenet[] newAchievements;
	public AchievementStates[] achievementStates;
	public float[] previousFracs;
	public int startLevel;
	public int endLevel;

	public int startLevelProgress;
	public int endLevelProgress;

	public bool allCompleted;
}
