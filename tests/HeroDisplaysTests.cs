/*
 * Checks the hero displays: the hero-select goals panel and hero count, the random-head animation,
 * the texts at a level's start, the steering bar, the level-up pause and the castle's hard
 * objects. Tests drive the interface with TestScene.Do clicks, pointer gestures and waits, and set
 * Heroes.current and Levels.currentLevel directly; Reshow then lets the shown objects take up that
 * new state.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HeroDisplaysTests {
	static Text Text(string name) => GameObject.Find(name).GetComponent<Text>();

	/// <summary>
	/// Deactivating and reactivating lets code that runs on enabling show the state the test just
	/// set.
	/// </summary>
	static void Reshow(string name) {
		var go = GameObject.Find(name);
		go.SetActive(false);
		go.SetActive(true);
	}

	/// <summary>
	/// The first highlighted hero shows three goals with prizes 20, 10 and 30, and the count 2/4.
	/// Each flick (a press, a 0.3 drag and a release, then 3 s) moves the carousel on: at hero 1,
	/// marked with a relic, the goals hide while the panel keeps full height; at the locked hero
	/// after it, the panel's y scale is 0 and GoalsText turns gray.
	/// </summary>
	[Fact]
	public void HeroSelectShowsTheHighlightedHerosGoalsAndTheHeroCount() {
		TestScene.Build();
		TestScene.Do("click EnterHeroSelect", "wait 1");
		var goals = Object.FindObjectOfType<SelectedHeroAchievements>();
		Assert.Equal("COMPLETE TO LEVEL UP", Text("GoalsText").text);
		Assert.Equal(new[] { "20", "10", "30" }, goals.achievementViews.Select(v => v.aPrize.text));
		Assert.All(goals.achievementViews, v => Assert.True(v.gameObject.activeSelf));
		Assert.Equal("2/4", Text("HeroCount").text);
		Assert.Equal(Vector3.one, goals.transform.localScale);

		// Scrolled on to a hero marked with a relic, the goals hide; then to a locked hero, the panel folds flat, greyed.
		Heroes.Instance.heroes[1].MarkWithRelic(0);
		string[] flick = { "down HeroCarousel 0.5", "drag HeroCarousel 0.3", "up HeroCarousel", "wait 3" };
		TestScene.Do(flick);
		Assert.Equal(1, goals.transform.localScale.y);
		Assert.All(goals.achievementViews, v => Assert.False(v.gameObject.activeSelf));
		TestScene.Do(flick);
		Assert.Equal(0, goals.transform.localScale.y);
		Assert.Equal(Color.gray, Text("GoalsText").color);
		Assert.Empty(Debug.errors);
	}

	/// <summary>
	/// Over 20 samples 0.3 s apart, the head image always shows one of the heroes' mini heads, and
	/// at least two of the samples differ.
	/// </summary>
	[Fact]
	public void TheUnpackButtonCyclesRandomHeroHeads() {
		TestScene.Build();
		var image = Object.FindObjectOfType<RandomHeadAnimation>().headImage;
		var heads = Heroes.Instance.heroes.SelectMany(h => h.miniHeads).ToList();
		var seen = new HashSet<Sprite>();
		for (int i = 0; i < 20; i++) {
			TestScene.Do("wait 0.3");
			Assert.Contains(image.sprite, heads);
			seen.Add(image.sprite);
		}
		Assert.True(seen.Count > 1);
	}

	/// <summary>
	/// Starting from hero select shows WORLD 1 and BRUTAL, and the level text is disabled 2 s
	/// later. With hero 3 on level 2, the reshown texts read WORLD 4 and an empty difficulty; after
	/// LevelTransition, the level text reads CHECKPOINT.
	/// </summary>
	[Fact]
	public void ALevelOpensWithItsWorldAndTheDifficultyThenFades() {
		TestScene.Build();
		TestScene.Do("click EnterHeroSelect", "wait 1", "click HeroButton", "wait 0.5");
		Assert.Equal("WORLD 1", Text("StartLevel").text);
		Assert.Equal("BRUTAL", Text("StartDifficulty").text);
		TestScene.Do("wait 2");
		Assert.False(Text("StartLevel").enabled);

		// The world follows the hero's flavour offset; the difficulty shows on level 1 only.
		Heroes.Instance.current = Heroes.Instance.heroes[3];
		Levels.Instance.currentLevel = 2;
		Reshow("StartLevel");
		Reshow("StartDifficulty");
		Assert.Equal("WORLD 4", Text("StartLevel").text);
		Assert.Equal("", Text("StartDifficulty").text);
		Levels.Instance.LevelTransition();
		Reshow("StartLevel");
		Assert.Equal("CHECKPOINT", Text("StartLevel").text);
	}

	/// <summary>
	/// The bar starts with the SliderBar1 sprite; its x scale is 0 half a second after the movie
	/// takes the hero, and back to 1 half a second after release.
	/// </summary>
	[Fact]
	public void TheSteeringBarShowsTheHeroLevelAndShrinksWhileAMovieMovesTheHero() {
		TestScene.Build();
		TestScene.Do("click EnterHeroSelect", "wait 1", "click HeroButton", "wait 0.5");
		var bar = Object.FindObjectOfType<HeroSliderFlavorSet>();
		Assert.Equal("SliderBar1", bar.bar.sprite.name);
		HeroMovieControl.Instance.controlledByMovie = true;
		TestScene.Do("wait 0.5");
		Assert.Equal(0, bar.transform.localScale.x);
		HeroMovieControl.Instance.controlledByMovie = false;
		TestScene.Do("wait 0.5");
		Assert.Equal(1, bar.transform.localScale.x);
		Assert.Empty(Debug.errors);
	}

	/// <summary>
	/// Two seconds after the level-up animation starts, timeScale is 0 and the shown skin is the
	/// current hero's; LevelUpOk brings timeScale back to 1 and hides the animation.
	/// </summary>
	[Fact]
	public void ALevelUpPausesTheRunUntilItIsHidden() {
		TestScene.Build();
		AchievementsInGameUpdate.Instance.ActivateLevelUpAnimation();
		TestScene.Do("wait 2");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("LEVEL UP!", Text("LevelUpText").text);
		Assert.Equal(Heroes.Instance.current.GetCurrentSkin(), Object.FindObjectOfType<HeroLevelUpGuiAnimationTimeScale>().skeleton.Skeleton.Skin.Name);
		TestScene.Do("click LevelUpOk", "wait 0.1");
		Assert.Equal(1, Time.timeScale);
		Assert.False(AchievementsInGameUpdate.Instance.levelUpAnimation.activeSelf);
		Assert.Empty(Debug.errors);
	}

	// The castle's hard objects show for a HARD difficulty, which BRUTAL and NORMAL heroes reach after level 6.
	[Theory]
	[InlineData(0, 2, false)]
	[InlineData(0, 7, true)]
	[InlineData(2, 6, false)]
	[InlineData(3, 1, true)]
	public void CastleHardObjectsFollowTheDifficultyTiers(int hero, int level, bool hard) {
		TestScene.Build();
		Heroes.Instance.current = Heroes.Instance.heroes[hero];
		Levels.Instance.currentLevel = level;
		// The castle is built inactive and activated only after both lists are filled, so the
		// activator has them when it is enabled. Per the rows, hero 0 is hard at level 7 but not
		// at level 2, hero 2 is not hard at level 6, and hero 3 is already hard at level 1.
		var castle = new GameObject("Castle");
		castle.SetActive(false);
		var activator = castle.AddComponent<CastleBonusHardActivator>();
		activator.hard = new List<GameObject> { new GameObject("Hard") };
		activator.notHard = new List<GameObject> { new GameObject("NotHard") };
		castle.SetActive(true);
		Assert.Equal(hard, activator.hard[0].activeSelf);
		Assert.Equal(!hard, activator.notHard[0].activeSelf);
	}
}
