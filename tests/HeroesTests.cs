/*
 * Checks hero data, coins, in-run goals, sounds and music in a built test scene. Saving and
 * loading go through the string that TestScene.Build returns and accepts: a test keeps that
 * string, changes state, then calls Build(data) to see what was stored. Run starts a run past the
 * tutorial with the chaser switched off, and RunAndDie runs right and ends the run by a normal
 * death so that game over follows; the goal tests chain the two to span several runs. Goal
 * progress is read from the current hero's achievements and their counter, whose totals carry
 * across runs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HeroesTests {
	/// <summary>
	/// Reads the text of a named UI Text; GameObject.Find only sees active objects.
	/// </summary>
	static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;

	// A run started by the player on the hero button (the tutorial level passed), the chaser kept away, until
	// the start movie gives the hero to the player.
	static void Run() {
		// Set before the run so StartRun uses the regular levels rather than the tutorial level.
		SlideboyPrefs.passedTutorialLevel = true;
		TestScene.StartRun();
		Chaser.Instance.Deactivate();
		TestScene.Do("wait 2");
	}

	// Runs right for a while, then dies; the game-over view shows.
	static float RunAndDie() {
		// Holding the slider near its right end for 1.5 s runs the hero right.
		TestScene.Do("down Slider 0.9", "wait 1.5", "up Slider");
		// The distance is read before the death, so the value returned is this run's own total.
		float meters = Levels.Instance.GetMetersRanTotal();
		Fail.Instance.HasFailed(EndGameMethods.NORMAL_DEAD);
		TestScene.Do("wait 1.5");
		Assert.Equal(ViewNames.GAME_OVER, ViewSwitcher.Instance.ActiveView());
		return meters;
	}

	[Fact]
	public void HeroesLoadWithTheFirstTwoUnlockedAndTheChosenHeroReadBack() {
		// Build returns the saved data of the fresh scene, and passing it back later rebuilds from
		// that save.
		string data = TestScene.Build();
		var heroes = Heroes.Instance.heroes;
		Assert.Equal(new[] { "Scout", "Ranger", "Monk", "Pirate" }, heroes.Select(h => h.GetName()));
		// Only Scout and Ranger start unlocked.
		Assert.Equal(new[] { false, false, true, true }, heroes.Select(h => h.IsLocked()));
		Assert.Equal("Scout", Heroes.Instance.current.GetName());
		Assert.Equal(1, heroes[0].GetHeroLevel());

		heroes[3].Unlock();
		Heroes.Instance.current = heroes[3];
		// After the rebuild Pirate is still current, three heroes are unlocked, and the host's
		// shown data names the hero.
		TestScene.Build(data);
		Assert.Equal("Pirate", Heroes.Instance.current.GetName());
		Assert.Equal(3, Heroes.Instance.GetUnlockedHeroesCount());
		Assert.Contains("hero Pirate", Host.Show());
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void ACoinGainPaysTheHerosLevel() {
		TestScene.Build();
		// With the hero at level 1, the pooled coin-gain effect reads +1 and one coin is counted.
		Coins.Instance.StartCoins();
		var gain = ObjectPool.Instance.GetObject("Effects/CoinGain");
		gain.SetActive(true);
		Assert.Equal("+1", gain.GetComponent<TextMesh>().text);
		Assert.Equal(1, (int)Coins.Instance.coinsInSession);
		TestScene.Do("wait 1");
		// The effect switches itself off within a second.
		Assert.False(gain.activeSelf);
	}

	[Fact]
	public void PayingNeedsEnoughCoinsAndSaves() {
		string data = TestScene.Build();
		// AddCoins gives 100: CanPay returns the balance minus the cost, so it gives 40 = 100 -
		// 60, and after paying 60 it gives 40 - 60 = -20, which refuses a second payment.
		TestScene.Do("click AddCoins");
		Assert.Equal(40, Coins.Instance.CanPay(60));
		Assert.True(Coins.Instance.Pay(60));
		Assert.Equal(-20, Coins.Instance.CanPay(60));
		Assert.False(Coins.Instance.Pay(60));
		Assert.Equal(40, (int)Coins.Instance.coinsTotal);
		// The 40 coins left survive a rebuild.
		TestScene.Build(data);
		Assert.Equal(40, (int)Coins.Instance.coinsTotal);
	}

	[Fact]
	public void TheRunsGoalsAreMetLivePaidAndLevelTheHeroUp() {
		string data = TestScene.Build();
		var hero = Heroes.Instance.current;
		// Played once before: the second run meets "play 2 times".
		hero.achievements.counter.timesPlayed = 1;
		Run();
		TestScene.Do("wait 1");
		var previews = AchievementsInGameUpdate.Instance.beginAchievementsPreview;
		// All three goal previews show at the start of the run.
		Assert.All(previews, p => Assert.True(p.gameObject.activeSelf));
		// The goal met at once previews as done; the open ones show their prizes.
		Assert.True(previews[1].completedFade.gameObject.activeSelf);
		Assert.Equal(new[] { "20", "30" }, new[] { previews[0].aPrize.text, previews[2].aPrize.text });

		// Three seconds on, goal 1 is marked done, and its 10-coin prize counts as in-game
		// achievement coins.
		TestScene.Do("wait 3");
		Assert.True(hero.achievements.achievements[1].completed);
		Assert.Equal(10, (int)Coins.Instance.coinsFromIngameAchievements);
		Assert.Equal("10", Text("CoinsThisGame"));

		// Collecting 10 coins and setting 120.7 meters meets goals 0 and 2 as well, which
		// completes the row and raises the hero to level 2.
		Coins.Instance.Collect(null, 10);
		Levels.Instance.metersRanInThisLevel = 120.7f;
		TestScene.Do("wait 0.1");
		Assert.Equal(2, hero.GetHeroLevel());
		Assert.True(AchievementsInGameUpdate.Instance.isLevellingUp);
		// The popups come one at a time; the third plays the level-up.
		TestScene.Do("wait 8");
		Assert.True(AchievementsInGameUpdate.Instance.levelUpAnimation.activeSelf);
		// The total is the 10 coins collected plus the prizes of 10, 20 and 30.
		Assert.Equal(10 + 10 + 20 + 30, (int)Coins.Instance.coinsTotal);
		// The next row starts counting from here.
		Assert.Equal(0, hero.achievements.counter.GetCoinsTotal());
		Assert.Equal(0, hero.achievements.counter.GetMetersTotal());

		// The run ends by the back key: the hero's progress is taken, the live goals stop.
		var result = Heroes.Instance.ProgressCurrentHero();
		TestScene.Do("key Cancel", "wait 1");
		Assert.Equal(2, result.startLevel);
		Assert.Equal(new[] { AchievementStates.INCOMPLETE, AchievementStates.INCOMPLETE, AchievementStates.INCOMPLETE }, result.achievementStates);
		// After the rebuild the hero keeps level 2, and timesPlayed reads 1.
		TestScene.Build(data);
		Assert.Equal(2, Heroes.Instance.current.GetHeroLevel());
		Assert.Equal(1, (int)Heroes.Instance.current.achievements.counter.timesPlayed);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void TheLiveGoalsFollowEachRunAndCountItsMetersOnce() {
		TestScene.Build();
		var hero = Heroes.Instance.current;
		var playTwice = hero.achievements.achievements[1];
		Run();
		// The first run counts as one play, so "play 2 times" is still open.
		float first = RunAndDie();
		Assert.False(playTwice.completed);
		TestScene.Do("click GameOverOk", "wait 1");

		// The second run meets "play 2 times" while it plays, and pays.
		Run();
		TestScene.Do("wait 1");
		// The second run meets the goal within a second of play and pays its 10 coins.
		Assert.True(playTwice.completed);
		Assert.Equal(10, (int)Coins.Instance.coinsFromIngameAchievements);
		float second = RunAndDie();
		TestScene.Do("wait 2");
		// metersTotal equals the whole meters of the two runs added, and timesPlayed is 2, so
		// neither run was counted twice.
		Assert.Equal((int)first + (int)second, (int)hero.achievements.counter.metersTotal);
		Assert.Equal(2, (int)hero.achievements.counter.timesPlayed);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void TheSecondRowCountsOverRunsAndTheWorldReached() {
		TestScene.Build();
		var hero = Heroes.Instance.current;
		// Completing the first row's three goals lets UpdateProgressLive raise the hero to level
		// 2, whose second row is then checked.
		foreach (var a in hero.achievements.achievements.Take(3)) a.completed = true;
		Assert.True(hero.UpdateProgressLive());
		Assert.Equal(2, hero.GetHeroLevel());
		var counter = hero.achievements.counter;

		// Coins and meters over all runs: 30 + 25 coins and 300.9 + 250.5 meters.
		Coins.Instance.Collect(null, 30);
		Levels.Instance.metersRanInThisLevel = 300.9f;
		// SumUp adds the session into the counter, and metersTotal keeps 300 of the 300.9; the
		// session is zeroed next so the following update does not add it again.
		counter.SumUp();
		Assert.Equal(300, (int)counter.metersTotal);
		Coins.Instance.coinsInSession = 0;
		Levels.Instance.metersRanInThisLevel = 0;
		// UpdateAchievements returns the hero's level, still 2.
		Assert.Equal(2, hero.achievements.UpdateAchievements());
		Coins.Instance.Collect(null, 25);
		Levels.Instance.metersRanInThisLevel = 250.5f;
		Assert.Equal(2, hero.achievements.UpdateAchievements());
		var row = hero.GetActiveAchievements();
		// With 55 coins and about 550 meters over both runs, the first and last goals are met; the
		// world goal reads 0 / 3 until level 3 is reached.
		Assert.Equal(new[] { true, false, true }, row.Select(a => a.completed));
		Assert.Equal("0 / 3", row[1].Progress());

		// Level 3 reached: the last goal is met and the hero is at its top level.
		Levels.Instance.currentLevel = 3;
		// Reaching level 3 meets the last open goal, and UpdateAchievements returns maxLevel.
		Assert.Equal(HeroData.maxLevel, hero.achievements.UpdateAchievements());
		Assert.Equal("3 / 3", row[1].Progress());
		// The coin total is the 30 + 25 collected plus the second row's prizes of 40, 60 and 50.
		Assert.Equal(30 + 25 + 40 + 60 + 50, (int)Coins.Instance.coinsTotal);
	}

	[Fact]
	public void PreviewsOfDoneAndOpenGoalsDrawTheirState() {
		TestScene.Build();
		var goals = Heroes.Instance.current.GetActiveAchievements();
		goals[0].completed = true;
		var view = AchievementsInGameUpdate.Instance.beginAchievementsPreview[0];
		view.gameObject.SetActive(true);
		// With the COMPLETED state the preview shows the done fade and hides the open marker, with
		// the goal's 20-coin prize.
		view.Show(goals[0], 1, AchievementStates.COMPLETED);
		Assert.True(view.completedFade.gameObject.activeSelf);
		Assert.False(view.incomplete.gameObject.activeSelf);
		Assert.Equal("20", view.aPrize.text);

		// INPROGRESS and HIDDEN draw the same open preview, with prize 30 and goal 100.
		foreach (var state in new[] { AchievementStates.INPROGRESS, AchievementStates.HIDDEN }) {
			view.Show(goals[2], 0, state);
			Assert.False(view.completedFade.gameObject.activeSelf);
			Assert.True(view.incomplete.gameObject.activeSelf);
			Assert.Equal("30", view.aPrize.text);
			Assert.Equal("100", view.GetComponentsInChildren<Text>().First(t => t.name == "Goal").text);
		}
	}

	[Fact]
	public void SoundsPlayFromPooledMakersThatFadeWithDistanceAndStop() {
		TestScene.Build();
		// The camera (the listener) settles with the hero first.
		TestScene.Do("wait 1");
		// The listener's position falls back to a new camera at the origin when the scene has no
		// main camera.
		var ear = (Camera.main ?? new GameObject("Camera", typeof(Camera)).GetComponent<Camera>()).transform.position;
		var coin = Sounds.Instance.PlayRegularCoin();
		Assert.True(coin.source.isPlaying);
		// A plain coin sound plays at full volume, and its pooled maker is switched off within
		// half a second.
		Assert.Equal(1, coin.source.volume);
		TestScene.Do("wait 0.5");
		Assert.False(coin.gameObject.activeSelf);

		// A spatial loop follows its target: silent at the edge, louder as the target nears.
		var clip = HeroesScene.Sound(1);
		clip.loop = true;
		var target = new GameObject("Target");
		// At 20 units from the listener, the edge of the range of 20 passed to PlayFollowing, the
		// loop plays silent.
		target.transform.position = ear + new Vector3(20, 0);
		var loop = Sounds.Instance.PlayFollowing(clip, target.transform, true, 20);
		TestScene.Do("wait 2");
		Assert.True(loop.source.isPlaying);
		Assert.Equal(0, loop.source.volume);
		target.transform.position = ear + new Vector3(0, 5);
		TestScene.Do("wait 0.1");
		Assert.Equal(target.transform.position, loop.transform.position);
		// At 5 units the volume is 0.75, which matches 1 - 5/20; the maker has also moved onto the
		// target.
		Assert.Equal(0.75f, loop.source.volume, 3);
		// The loop's maker is still in use, so another Play gets a different pooled maker.
		Assert.NotSame(loop, Sounds.Instance.Play(clip, Vector3.zero));
		loop.Deactivate();
		Assert.False(loop.source.isPlaying);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void MusicFadesInTheMenuTrackThenTheLevelsAndOutAtTheRunsEnd() {
		TestScene.Build();
		var music = Music.Instance;
		// The menu shows at the start with its music.
		Assert.Same(music.menuMusic, music.music.clip);
		// Just after the start the menu track is partway through its fade, between 0.01 and 0.35,
		// and it reaches 0.4 half a second later.
		Assert.InRange(music.music.volume, 0.01f, 0.35f);
		TestScene.Do("wait 0.5");
		Assert.Equal(0.4f, music.music.volume, 3);

		Run();
		TestScene.Do("wait 0.5");
		// During the run the music plays the current level's clip, and the ambient source stays
		// silent.
		Assert.Same(Chunks.Instance.currentLevel.music, music.music.clip);
		Assert.True(music.music.isPlaying);
		Assert.False(music.ambient.isPlaying);
		Fail.Instance.HasFailed(EndGameMethods.NORMAL_DEAD);
		TestScene.Do("wait 1.5");
		Assert.Equal(ViewNames.GAME_OVER, ViewSwitcher.Instance.ActiveView());
		TestScene.Do("wait 0.6");
		// 0.6 s after game over shows, the music has faded to 0 and stopped; OK brings the menu
		// track back.
		Assert.False(music.music.isPlaying);
		Assert.Equal(0, music.music.volume);
		TestScene.Do("click GameOverOk", "wait 0.5");
		Assert.Same(music.menuMusic, music.music.clip);
		Assert.True(music.music.isPlaying);
	}
}
