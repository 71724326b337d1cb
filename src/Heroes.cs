/*
 * Singleton registry of every HeroData found under this object. It remembers the selected hero's
 * list index in ObscuredPrefs and hands out per-hero assets. Awake loads each hero, unlocks the
 * first two if needed and restores the selection. ProgressCurrentHero records the selected hero's
 * active achievements, runs its end-of-session update and reports which achievements changed and
 * how level and progress moved. The other methods count, look up and mark heroes by their index in
 * the heroes list.
 */
using System;
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class Heroes : SingletonBehaviour<Heroes>
{
	/// <summary>
	/// Rebuilt from child components in Awake. The list order defines the stored selection index
	/// and the background choice, so reordering the children changes which hero is restored.
	/// </summary>
	public List<HeroData> heroes;

	public List<Spine.Unity.SkeletonDataAsset> dataAssets;

	public List<Sprite> menuSprites;

	private HeroData _currentBuffer;

	public HeroData current {
		get {
			// inefficient, yo 
			if (_currentBuffer == null) {
				// Reads the stored index on first access only.
				_currentBuffer = heroes [CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt ("TEST_SELECTED_HERO", 0)];
			}
			return _currentBuffer;
		}
		set {
			_currentBuffer = value;
			// inefficient, yo 
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("TEST_SELECTED_HERO", heroes.IndexOf (_currentBuffer));
		}
	}

	protected override void Awake ()
	{
		base.Awake ();
		heroes = GetComponentsInChildren<HeroData> ().ToList ();
		foreach (var hero in heroes) {
			hero.Load ();
		}
		// Needs at least two heroes. The first two are always unlocked.
		if (heroes [0].IsLocked ()) {
			heroes [0].Unlock ();
		}
		if (heroes [1].IsLocked ()) {
			heroes [1].Unlock ();
		}

		// Assigning through the setter also writes the index back to prefs.
		current = heroes [CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt ("TEST_SELECTED_HERO", 0)];

	}

	public HeroProgressScenario ProgressCurrentHero ()
	{
		var achievements = current.GetActiveAchievements ();
		var newAchievements = current.GetNewAchievements ();

		var achievementStates = new AchievementStates[achievements.Length];
		// The previous fractions are always zero here.
		var previousFracs = achievements.Select (a => 0f).ToArray ();
		var startLevel = current.GetHeroLevel ();

		var startLevelProgress = current.GetHeroProgress ();
		var previousState = achievements.Select (a => a.completed).ToArray ();

		current.UpdateProgress ();
		current.Save ();

		var endLevel = current.GetHeroLevel ();
		// After a level-up the bar is shown full (maxProgress) instead of showing the new row's
		// progress.
		var endLevelProgress = startLevel < endLevel ? HeroData.maxProgress : current.GetHeroProgress ();

		// achievements still holds the row that was active before the update, so these flags
		// describe that row even after a level-up.
		var afterState = achievements.Select (a => a.completed).ToArray ();
		bool allCompleted = !afterState.Where (c => !c).Any ();
		for (var i = 0; i < achievementStates.Length; i++) {
			achievementStates [i] = AchievementStates.INCOMPLETE;
			if (!previousState [i] && afterState [i]) {
				achievementStates [i] = AchievementStates.JUST_COMPLETED;
			}
			// Checked last, so an achievement completed before the update is marked
			// ALREADY_COMPLETED rather than JUST_COMPLETED.
			if (previousState [i]) {
				achievementStates [i] = AchievementStates.ALREADY_COMPLETED;
			}
		}
		return new HeroProgressScenario {
			achievements = achievements,
			newAchievements = newAchievements,
			achievementStates = achievementStates,
			previousFracs = previousFracs,
			startLevel = startLevel,
			endLevel = endLevel,
			startLevelProgress = startLevelProgress,
			endLevelProgress = endLevelProgress,
			allCompleted = allCompleted
		};
	}

	public int GetUnlockedHeroesCount ()
	{
		return heroes.Where (h => !h.IsLocked ()).Count ();
	}

	public int GetAllHeroesCount ()
	{
		return heroes.Count;
	}

	public int GetCurrentHeroIndex ()
	{
		return heroes.IndexOf (current);
	}

	public int GetHeroIndex (HeroData ofHero)
	{
		return heroes.IndexOf (ofHero);
	}

	public HeroData GetHero (int withIndex)
	{
		return heroes [withIndex];
	}

	public Spine.Unity.SkeletonDataAsset GetSkeletonData (HeroData forHero)
	{
		return dataAssets [forHero.skeletonDataIndex];
	}

	public Spine.Unity.SkeletonDataAsset GetCurrentHeroSkeletonData ()
	{
		return dataAssets [current.skeletonDataIndex];
	}

	public bool HasAllHeroes ()
	{
		return GetUnlockedHeroesCount () == heroes.Count;
	}

	public Sprite GetBackgroundMainMenuSprite (HeroData forHero)
	{
		// Each group of four consecutive heroes shares one background, and the choice wraps around
		// the sprite list. Example with 3 sprites: hero 13 gets (13/4)%3 = 0.
		return menuSprites [(heroes.IndexOf (forHero) / 4) % menuSprites.Count ()];
	}

	List<HeroData> GetUnmarkedHeroes ()
	{
		// Heroes at max level that have no relic yet.
		return heroes.Where (h => h.GetHeroLevel () == HeroData.maxLevel && h.markedRelic == HeroData.noMarkedRelic).ToList ();
	}

	public int GetNumberOfUnmarkedHeroes ()
	{
		return GetUnmarkedHeroes ().Count;
	}

	public void UnlockAll ()
	{
		foreach (var hero in heroes) {
			hero.Unlock ();
		}
	}

	public void Mark (int heroesCount, int withTreasureIndex)
	{
		// Marks at most heroesCount of them, in list order, and MarkWithRelic saves each one.
		foreach (var hero in GetUnmarkedHeroes().Take(heroesCount)) {
			hero.MarkWithRelic (withTreasureIndex);
		}
	}

	public Sprite RandomHead ()
	{
		// Picks any hero, locked or not, and any of its level heads.
		var hero = heroes [UnityEngine.Random.Range (0, heroes.Count ())];
		return hero.miniHeads [UnityEngine.Random.Range (0, hero.miniHeads.Count ())];
	}
}
