using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ResultsTests {
	static Player Hero => PlayerControl.Instance.playerMover;

	// The start's scene, a hero chosen and the levels started (the tutorial level passed, so none is shown).
	static void StartRun(int coins = 0) {
		UnityEngine.Random.InitState(1);
		TestScene.Build();
		SlideboyPrefs.passedTutorialLevel = true;
		SlideboyPrefs.coins = coins;
		TestScene.Build(Environment.GetEnvironmentVariable("GAME_DATA_DIR"));
		TestScene.StartRun();
		TestScene.Do("wait 3");
	}

	// Dies where the hero is and waits for the screen to switch.
	static void Die() {
		Fail.Instance.HasFailed(EndGameMethods.NORMAL_DEAD);
		TestScene.Do("wait 1.5");
	}

	static void WaitFor(Func<bool> done, float seconds) {
		for (float t = 0; t < seconds && !done() && Debug.errors.Count == 0; t += 0.5f) TestScene.Do("wait 0.5");
	}

	// The hero put on the level's end, where the save is offered (true if it is; it is skipped), then into the
	// exit, which leads to the next level's view.
	static bool ThroughTheEnd() {
		var end = Chunks.Instance.chunks.Last().begin.position;
		Hero.transform.position = end + new Vector3(2, 1);
		TestScene.Do("wait 0.1");
		bool offered = Host.Show().Contains("text SaveText: SAVE THIS LEVEL?");
		TestScene.Do("click SkipSave", "wait 0.5");
		Hero.transform.position = end + new Vector3(8, 1);
		WaitFor(() => ViewSwitcher.Instance.ActiveView() == ViewNames.NEXT_LEVEL, 60);
		return offered;
	}

	[Fact]
	public void ADeathOffersOneContinueThatCoinsPayAndTheHelicopterBringsTheHeroBack() {
		StartRun(100);
		Die();
		Assert.False(Hero.gameObject.activeSelf);
		Assert.Contains("text ContinueText: CONTINUE? 60 COINS OR AN AD", Host.Show());

		TestScene.Do("click ContinueCoins");
		Assert.Equal(40, (int)Coins.Instance.coinsTotal);
		Assert.False(ContinueGame.Instance.ShowingContinueInterface());
		Assert.True(Hero.gameObject.activeSelf);
		// No checkpoint behind the hero: the level starts again from its respawn point with the drop.
		Assert.True(ContinueGame.Instance.didContinueGame);
		Assert.False(SingletonBehaviour<TryAgain>.Instance.tryAgainRespawnNeeded);
		WaitFor(() => Movies.Instance.playerAttachedToHelicopter, 2);
		Assert.False(ContinueGame.Instance.didContinueGame);
		Assert.True(Movies.Instance.playerAttachedToHelicopter);
		WaitFor(() => !HeroMovieControl.Instance.controlledByMovie, 10);
		Assert.Equal(ViewNames.PLATFORMER, ViewSwitcher.Instance.ActiveView());

		// The second death of the run ends it, coins or not; the next run offers a continue again.
		Die();
		Assert.False(ContinueGame.Instance.ShowingContinueInterface());
		Assert.Equal(ViewNames.GAME_OVER, ViewSwitcher.Instance.ActiveView());
		Ads.Instance.incentAvailable = true;
		TestScene.Do("click GameOverOk", "wait 1", "click EnterHeroSelect", "wait 1", "click HeroButton", "wait 3");
		Die();
		Assert.True(ContinueGame.Instance.ShowingContinueInterface());
		// A forfeit by the back key while it is offered closes the offer: the next run shows none.
		TestScene.Do("key Cancel", "wait 1");
		Assert.Equal(ViewNames.MENU, ViewSwitcher.Instance.ActiveView());
		TestScene.StartRun();
		TestScene.Do("wait 3");
		Assert.False(ContinueGame.Instance.ShowingContinueInterface());
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void AContinueGoesBackToTheNearestCheckPointBehindTheHero() {
		StartRun(60);
		// The level's first chunk: two plain segments from x 0, each with its checkpoint in the middle (x 4, 12).
		Hero.transform.position = new Vector3(14, 0.5f);
		var relics = Relics.Instance.relicContainer.GetComponentsInChildren<Relic>();
		Die();
		TestScene.Do("click ContinueCoins", "wait 0.1");
		Assert.Equal(new Vector3(12, 1), RespawnPoint.Instance.currentRespawnPoint);
		// The level's relics stay where they lay.
		Assert.Equal(relics, Relics.Instance.relicContainer.GetComponentsInChildren<Relic>());
		Assert.Equal(12, Hero.transform.position.x, 1);
		// No drop and no movie: the respawn only clears its flag once the level is made again.
		Assert.False(SingletonBehaviour<TryAgain>.Instance.tryAgainRespawnNeeded);
		Assert.False(ContinueGame.Instance.didContinueGame);
		Assert.False(HeroMovieControl.Instance.controlledByMovie);
		Assert.True(PlayerControl.Instance.inputEnabled);
		Assert.False(Fail.Instance.isFinished);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void AnAdOrUnlimitedContinuesPayForTheContinueAndGivingUpEndsTheGame() {
		StartRun();
		// Without coins, an ad or unlimited continues there is nothing to offer.
		Die();
		Assert.False(ContinueGame.Instance.ShowingContinueInterface());
		Assert.Equal(ViewNames.GAME_OVER, ViewSwitcher.Instance.ActiveView());
		Assert.Equal(0, SlideboyPrefs.timesPlayed);

		StartRun();
		Ads.Instance.incentAvailable = true;
		Die();
		TestScene.Do("click ContinueCoins", "wait 0.1");
		Assert.True(ContinueGame.Instance.ShowingContinueInterface());
		TestScene.Do("click ContinueAd", "wait 0.1");
		Assert.False(ContinueGame.Instance.ShowingContinueInterface());
		Assert.True(Hero.gameObject.activeSelf);

		StartRun();
		Purchasing.Instance.unlimitedContinues = true;
		Die();
		TestScene.Do("click ContinueCoins", "wait 0.1");
		Assert.True(Hero.gameObject.activeSelf);
		Assert.Equal(0, (int)Coins.Instance.coinsTotal);

		StartRun(100);
		Die();
		TestScene.Do("click ContinueNo", "wait 0.5");
		Assert.Equal(ViewNames.GAME_OVER, ViewSwitcher.Instance.ActiveView());
		Assert.Equal(1, SlideboyPrefs.timesPlayed);
		Assert.Equal(100, (int)Coins.Instance.coinsTotal);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void TheGameOverViewShowsAndSavesTheRunsResults() {
		StartRun();
		Relics.Instance.CollectedRelic(2);
		Heroes.Instance.current.MarkWithRelic(1);
		// On the level's first chunk, 12 m from its respawn point.
		Hero.transform.position = new Vector3(14, 0.5f);
		TestScene.Do("wait 0.1");
		int meters = (int)Levels.Instance.GetMetersRanTotal();
		Assert.Equal(12, meters);
		Die();
		Assert.Equal(ViewNames.GAME_OVER, ViewSwitcher.Instance.ActiveView());
		Assert.Equal(meters, SlideboyPrefs.best);
		Assert.Equal(meters, SlideboyPrefs.last);
		Assert.Equal(meters, SlideboyPrefs.totalMeters);
		Assert.Equal(1, SlideboyPrefs.topLevel);
		Assert.Contains("text BestText: " + meters, Host.Show());
		// The relic found shows as new, and is kept.
		Assert.True(Relics.Instance.relics[2]);
		var relic = GameObject.Find("Relic2").GetComponent<RelicView>();
		TestScene.Do("wait 1");
		Assert.Same(relic.hasSprite, relic.relicIcon.sprite);
		// The hero's goals, and the relic it is marked with.
		var panel = UnityEngine.Object.FindObjectOfType<AchievementPanel>();
		Assert.All(panel.views, v => Assert.True(v.gameObject.activeSelf));
		Assert.True(panel.relic.enabled);

		TestScene.Do("click GameOverOk", "wait 1");
		Assert.Equal(ViewNames.MENU, ViewSwitcher.Instance.ActiveView());
		Assert.Contains("text MenuBestText: " + meters, Host.Show());
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void ForfeitingEndsTheRunAndKeepsItsRelicsAndDistance() {
		StartRun();
		Relics.Instance.CollectedRelic(3);
		Hero.transform.position = new Vector3(14, 0.5f);
		TestScene.Do("wait 0.1", "key Cancel", "wait 1");
		Assert.Equal(ViewNames.MENU, ViewSwitcher.Instance.ActiveView());
		// The back key's forfeit records the run as a game over does.
		Assert.Equal(12, SlideboyPrefs.best);
		Assert.Equal(12, SlideboyPrefs.last);
		Assert.Equal(12, SlideboyPrefs.totalMeters);
		Assert.Equal(1, SlideboyPrefs.topLevel);
		Assert.True(Relics.Instance.relics[3]);

		StartRun();
		Relics.Instance.CollectedRelic(3);
		Hero.transform.position = new Vector3(14, 0.5f);
		TestScene.Do("wait 0.1", "click PauseButton", "wait 0.1");
		Assert.Equal(0, Time.timeScale);
		// The forfeit command waits while the game is paused; the pause view's forfeit does not.
		TestScene.Do("key Cancel", "wait 0.1");
		Assert.Equal(ViewNames.PLATFORMER, ViewSwitcher.Instance.ActiveView());
		TestScene.Do("click PauseForfeit", "wait 1");
		Assert.Equal(ViewNames.MENU, ViewSwitcher.Instance.ActiveView());
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(12, SlideboyPrefs.best);
		Assert.True(Relics.Instance.relics[3]);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void TheLastRunIsMarkedWhereItEndedOnTheNextRun() {
		StartRun();
		Hero.transform.position = new Vector3(10, 0.5f);
		TestScene.Do("wait 0.1", "key Cancel", "wait 1");
		TestScene.StartRun();
		TestScene.Do("wait 3");
		var marker = LastDisplay.Instance.lastContainer.transform.GetChild(0);
		// 8 m from the level's respawn point.
		Assert.Equal(8 + Chunks.Instance.currentLevel.respawnPointLocation.x, marker.position.x, 1);
		Hero.transform.position = new Vector3(marker.position.x, 0.5f);
		TestScene.Do("wait 1.5");
		Assert.False(marker.Find("Marker").gameObject.activeSelf);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void TheLevelsEndSavesTheNextLevelAndLeadsToIt() {
		StartRun();
		var firstPlaces = Relics.Instance.relicContainer.GetComponentsInChildren<Relic>().ToDictionary(r => r, r => r.transform.position.x);
		var end = Chunks.Instance.chunks.Last().begin.position;
		Hero.transform.position = end + new Vector3(2, 1);
		TestScene.Do("wait 0.1");
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("text SaveText: SAVE THIS LEVEL?", Host.Show());
		TestScene.Do("click SaveLevel", "wait 0.5");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(2, SavedLevel.Instance.levelSaved);

		Hero.transform.position = end + new Vector3(8, 1);
		WaitFor(() => ViewSwitcher.Instance.ActiveView() == ViewNames.NEXT_LEVEL, 60);
		// The chaser leaves with the level and comes back with the next one.
		Assert.False(Chaser.Instance.isWorking);
		TestScene.Do("wait 5");
		Assert.False(Fail.Instance.isFinished);
		// The last level's coins go as the next level starts.
		var coins = Coins.Instance.activeCoins.ToList();
		Assert.NotEmpty(coins);
		TestScene.Do("click NextLevelButton");
		Assert.All(coins, c => Assert.True(c.collected));
		TestScene.Do("wait 0.5");
		Assert.True(Chaser.Instance.isWorking);
		Assert.Equal(ViewNames.PLATFORMER, ViewSwitcher.Instance.ActiveView());
		Assert.Equal(2, Levels.Instance.currentLevel);
		Assert.Equal(Chunks.Instance.levels[1], Chunks.Instance.currentLevel);

		// A new start of the levels takes up the saved level. The back key forfeits once the level's start movie
		// gives the player the hero (the pause button shows); the run then starts again from the menu.
		WaitFor(() => GameObject.Find("PauseButton") != null, 5);
		TestScene.Do("key Cancel", "wait 1");
		Assert.Equal(ViewNames.MENU, ViewSwitcher.Instance.ActiveView());
		TestScene.StartRun();
		Assert.Equal(2, Levels.Instance.currentLevel);
		// The pooled relics dropped again in this second run bob where they are placed, not where they first lay.
		TestScene.Do("wait 1");
		var again = Relics.Instance.relicContainer.GetComponentsInChildren<Relic>().Where(firstPlaces.ContainsKey).ToList();
		Assert.NotEmpty(again);
		Assert.All(again, r => Assert.NotEqual(firstPlaces[r], r.transform.position.x));
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void TheNextLevelsMetersCountFromItsStart() {
		StartRun();
		ThroughTheEnd();
		float meters = Levels.Instance.GetMetersRanTotal();
		TestScene.Do("click NextLevelButton", "wait 3");
		// Not from the last level's exit, where the hero stood as the level was built.
		Assert.Equal(0, Levels.Instance.metersRanInThisLevel, 2);
		Hero.transform.position = new Vector3(14, 0.5f);
		TestScene.Do("wait 0.1");
		Assert.Equal(meters + 12, Levels.Instance.GetMetersRanTotal(), 1);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void TheNextLevelsEndOffersTheSaveToo() {
		StartRun();
		Assert.True(ThroughTheEnd());
		TestScene.Do("click NextLevelButton", "wait 3");
		// Its end is the pooled copy of the last one's, where the save was offered.
		Assert.True(ThroughTheEnd());
		Assert.Equal(2, Levels.Instance.currentLevel);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void TheCorridorKeepsTheLevelAndTheSaveOfferTimesOut() {
		StartRun();
		ViewSwitcher.Instance.SwitchView(ViewNames.NEXT_LEVEL);
		TestScene.Do("click CorridorButton", "wait 0.5");
		Assert.True(Levels.Instance.isCorridor);
		Assert.Equal(1, Levels.Instance.currentLevel);
		Assert.Same(Chunks.Instance.levelCorridor, Chunks.Instance.currentLevel);

		SavedLevel.Instance.ShowSavePopup();
		TestScene.Do("wait 6");
		Assert.False(SavedLevel.Instance.savePopup.activeSelf);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, SavedLevel.Instance.levelSaved);
		Assert.Empty(Debug.errors);
	}
}
