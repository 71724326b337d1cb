using System.Linq;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MoviesTests {
	static Player Hero => PlayerControl.Instance.playerMover;
	static Movies Movies => Movies.Instance;
	static GameObject Named(string name) => GameObject.Find(name);

	[Fact]
	public void TheLevelStartsWithTheHeroWalkingOutOfTheCave() {
		TestScene.Build();
		Tutorials.Instance.DisableTutorials();
		TestScene.StartRun();
		Assert.True(HeroMovieControl.Instance.controlledByMovie);
		Assert.False(Hero.enabled);
		Assert.True(HurryUppers.Instance.hurryUppersSupressed);
		Assert.True(Movies.caseton.casetonObject.activeSelf);
		TestScene.Do("wait 1");
		// The bars open in 0.5 s, then the hero walks from the cave mouth (x -2) to the respawn point (x 2).
		Assert.InRange(Hero.transform.position.x, -2f, 1.9f);
		Assert.False(Movies.caseton.casetonObject.activeSelf);
		TestScene.Do("wait 1");
		Assert.Equal(2, Hero.transform.position.x, 3);
		Assert.Equal(0.4f, Hero.transform.position.y, 3);
		Assert.False(HeroMovieControl.Instance.controlledByMovie);
		Assert.True(Hero.enabled);
		Assert.False(HurryUppers.Instance.hurryUppersSupressed);
		Assert.True(Movies.showingPause);
		Assert.NotNull(Named("PauseButton"));
		// The go sign follows 2 s after the movie.
		Assert.Null(Named("GoSign"));
		TestScene.Do("wait 1.5");
		Assert.NotNull(Named("GoSign"));
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void TheLevelEndsWithTheHeroWalkingIntoTheExitCave() {
		TestScene.Build();
		TestScene.StartRun();
		TestScene.Do("wait 2");
		var trigger = Object.FindObjectOfType<LevelTrigger>();
		Hero.transform.position = trigger.transform.position + new Vector3(-1.5f, -1.6f);
		TestScene.Do("down Slider 1", "wait 0.5");
		Assert.True(HeroMovieControl.Instance.controlledByMovie);
		Assert.False(Movies.camFollow.enabled);
		Assert.False(Movies.showingPause);
		TestScene.Do("wait 1.5");
		// It walks 3 units past the trigger, the bars close over the screen and the next level is offered.
		Assert.Equal(trigger.transform.position.x + 3, Hero.transform.position.x, 2);
		Assert.Equal(1625, Movies.caseton.transforms[0].sizeDelta.y);
		Assert.Equal(ViewNames.NEXT_LEVEL, ViewSwitcher.Instance.ActiveView());
		Assert.True(Movies.camFollow.enabled);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void AContinueDropsTheHeroFromTheHelicopter() {
		TestScene.Build();
		Tutorials.Instance.DisableTutorials();
		TestScene.StartRun();
		TestScene.Do("wait 3");
		// A death, and a continue the coins pay for: with no checkpoint behind the hero, the level is built again
		// and the helicopter drops the hero.
		Coins.Instance.AddCoins(60);
		Fail.Instance.HasFailed(EndGameMethods.NORMAL_DEAD);
		TestScene.Do("wait 1.5", "click ContinueCoins", "wait 0.1");
		var heli = Movies.helicopterControl;
		Assert.False(ContinueGame.Instance.didContinueGame);
		Assert.False(Movies.showingPause);
		Assert.Same(heli.helicopterAttachPoint, Hero.transform.parent);
		Assert.True(heli.isAnimating);
		Assert.Equal(2, Movies.camFollow.transform.position.x);
		TestScene.Do("wait 2");
		// Let go 3 units over the ground point, the hero falls under the player's control while the helicopter
		// leaves.
		Assert.Same(Movies.playerOriginalAttach, Hero.transform.parent);
		Assert.True(Hero.enabled);
		// Once landed the run goes on: the camera follows the hero and the pause shows while the helicopter goes up.
		for (int i = 0; i < 20 && !PlayerControl.Instance.IsPlayerGrounded(); i++) TestScene.Do("wait 0.1");
		TestScene.Do("wait 0.5");
		Assert.True(heli.isAnimating);
		Assert.True(Movies.showingPause);
		Assert.True(Movies.camFollow.transform.position.x > 2);
		TestScene.Do("wait 3");
		Assert.Equal(0.4f, Hero.transform.position.y, 2);
		Assert.Equal(12, heli.helicopter.transform.position.y);
		Assert.True(Movies.camFollow.enabled);
		Assert.True(Movies.showingPause);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void TheCorridorsHelicopterTakesTheHeroToTheNextLevel() {
		TestScene.Build();
		Tutorials.Instance.DisableTutorials();
		TestScene.StartRun();
		TestScene.Do("wait 3");
		// The hero walks into the level's exit; the next level view opens.
		Hero.transform.position = Object.FindObjectOfType<LevelTrigger>().transform.position;
		TestScene.Do("wait 2.5");
		Assert.Equal(ViewNames.NEXT_LEVEL, ViewSwitcher.Instance.ActiveView());
		// The bars open (0.5 s) and the helicopter lands on its ground point (2 s).
		TestScene.Do("click CorridorButton", "wait 2.6");
		var heli = Movies.helicopterControl;
		Assert.True(Levels.Instance.isCorridor);
		Assert.True(HeroMovieControl.Instance.controlledByMovie);
		Assert.Equal(heli.helicopterGoundPoint.position, heli.helicopter.transform.position);
		Assert.False(Movies.caseton.casetonObject.activeSelf);
		// The hero walks from x -4 to 0 (1 s), then jumps in (0.4 s), and it takes off at once.
		TestScene.Do("wait 1.5");
		Assert.Same(heli.helicopterAttachPoint, Hero.transform.parent);
		Assert.Equal(new Vector3(0, 0.35f), Hero.transform.localPosition);
		TestScene.Do("wait 3");
		Assert.Equal(12, heli.helicopter.transform.position.y);
		Assert.Same(Movies.playerOriginalAttach, Hero.transform.parent);
		Assert.Equal(ViewNames.NEXT_LEVEL, ViewSwitcher.Instance.ActiveView());
		TestScene.Do("click NextLevelButton", "wait 3");
		Assert.Equal(2, Levels.Instance.currentLevel);
		Assert.False(Levels.Instance.isCorridor);
		Assert.False(HeroMovieControl.Instance.controlledByMovie);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void PortalsFaceTheirWayAndTheExitMarksTheLastPlace() {
		TestScene.Build();
		TestScene.StartRun();
		var entrance = Named("EntrancePortal").GetComponentInChildren<PortalPath>();
		var exit = Object.FindObjectsOfType<PortalSpawner>().Single(p => !p.isEnterance);
		var exitPath = exit.GetComponentInChildren<PortalPath>();
		Assert.Equal(HeroMovieActions.ENTER_PORTAL, entrance.forAction);
		Assert.True(entrance.path[0].position.x < entrance.path[1].position.x);
		Assert.Equal(HeroMovieActions.EXIT_PORTAL, exitPath.forAction);
		Assert.True(exitPath.path[0].position.x > exitPath.path[1].position.x);
		Assert.Equal(exit.transform.position.x, LastDisplay.Instance.lastMaxPlace);
		// A second enable keeps the exit's way and its one portal.
		exit.gameObject.SetActive(false);
		exit.gameObject.SetActive(true);
		exitPath = exit.GetComponentInChildren<PortalPath>();
		Assert.True(exitPath.path[0].position.x > exitPath.path[1].position.x);
		Assert.Equal(1, exit.transform.childCount);
		Assert.Null(HeroMovieControl.Instance.HeroMovieAction(HeroMovieActions.EXIT_PORTAL));
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void TheTutorialLevelStopsTimeForTheWalkingTutorialUntilDismissed() {
		TestScene.Build();
		TestScene.StartRun();
		// The countdown (2 s) runs only while the player has control.
		TestScene.Do("wait 2.5");
		Assert.Equal(1, Time.timeScale);
		TestScene.Do("wait 1.5");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, SlideboyPrefs.tutorialsShownWalking);
		Assert.Contains("text TutorialText: SLIDE TO WALK", Host.Show());
		var hand = Named("TutorialHand").GetComponent<TutorialSkeletonAnimation>();
		var track = hand.state.GetCurrent(0);
		Assert.Equal("walk", track.Animation.Name);
		Assert.Equal(2, hand.transform.localScale.x);
		float handTime = track.TrackTime;
		// The hand plays on unscaled time while the slider stays blocked.
		TestScene.Do("down Slider 1", "wait 1");
		Assert.Equal(0, Object.FindObjectOfType<PlayerControlTouchHandler>().currentValue);
		Assert.Equal(handTime + 1, track.TrackTime, 2);
		TestScene.Do("up Slider", "key Submit", "wait 0.5");
		Assert.Equal(1, Time.timeScale);
		Assert.Null(Named("TutorialHand"));
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void TheJumpingTutorialShowsOnceBeforeTheTutorialLevelsFirstGap() {
		TestScene.Build();
		SlideboyPrefs.tutorialsShownWalking = Tutorials.Instance.maxTutorials;
		TestScene.StartRun();
		TestScene.Do("wait 3");
		var gap = Object.FindObjectsOfType<TutorialTrigger>().Single(t => t.tutorial == TutorialNames.JUMPING);
		Hero.transform.position = gap.transform.position + Vector3.down * 2.5f;
		TestScene.Do("wait 0.5");
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("text TutorialText: TAP TO JUMP", Host.Show());
		Assert.Equal("jump", Named("TutorialHand").GetComponent<TutorialSkeletonAnimation>().state.GetCurrent(0).Animation.Name);
		Assert.Equal(1, SlideboyPrefs.tutorialsShownJumping);
		// Dismissed, it stays away while the hero stays at the gap.
		TestScene.Do("key Submit", "wait 1");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, SlideboyPrefs.tutorialsShownJumping);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void TutorialsShowUpToTheirMaximumAndNotDuringAViewSwitch() {
		TestScene.Build();
		var tutorials = Tutorials.Instance;
		SlideboyPrefs.tutorialsShownWalking = 2;
		Assert.True(tutorials.ShouldShow(TutorialNames.WALKING));
		tutorials.SaveShown(TutorialNames.WALKING);
		Assert.False(tutorials.ShouldShow(TutorialNames.WALKING));
		Assert.True(tutorials.ShouldShow(TutorialNames.ENEMY_KILL));
		tutorials.DisableTutorials();
		Assert.False(tutorials.ShouldShow(TutorialNames.ENEMY_KILL));
		tutorials.ResetTutorials();
		Assert.True(tutorials.ShouldShow(TutorialNames.WALKING));

		// Queued while a view switch holds a token, it shows once the switch is over, on the PLATFORMER view only.
		TestScene.Do("wait 0.1");
		ViewSwitcher.Instance.SwitchView(ViewNames.PLATFORMER);
		tutorials.Show(TutorialNames.WALL_JUMPING);
		Assert.True(ViewSwitcher.Instance.viewSwitchTokens > 0);
		TestScene.Do("wait 0.1");
		Assert.Equal(1, Time.timeScale);
		while (Time.timeScale > 0) TestScene.Do("wait 0.01");
		// Submit does nothing while it pops in (0.25 s).
		TestScene.Do("key Submit", "wait 0.5");
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("text TutorialText: JUMP AGAIN ON A WALL", Host.Show());
		TestScene.Do("key Submit", "wait 0.5");
		Assert.Equal(1, Time.timeScale);
		Cheats.Instance.hideTutorial = true;
		tutorials.Show(TutorialNames.SLIDING);
		TestScene.Do("wait 0.5");
		Assert.Equal(1, Time.timeScale);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void MovieActionsFinishOnlyWhenTheirWorkIsDone() {
		TestScene.Build();
		TestScene.Do("wait 0.1");
		var fsm = Movies.gameObject.AddComponent<PlayMakerFSM>();
		var fade = new CameraFadePlayMakerAction { fadeDuration = 0.5f, doFadeIn = false };
		var heli = new HelicopterPlayMakerAction { action = HelicopterActionNames.DESCEND };
		var routines = new MovieRoutinesAction { gogo = MovieRoutineAction.NONE, pause = MovieRoutineAction.START };
		fsm.AddAction("Test", fade);
		fsm.AddAction("Test", heli);
		fsm.AddAction("Test", routines);
		fsm.SendEvent("Test");
		TestScene.Do("wait 0.45");
		Assert.False(fade.Finished);
		TestScene.Do("wait 0.1");
		Assert.True(fade.Finished);
		Assert.True(Movies.helicopterControl.isAnimating);
		TestScene.Do("wait 1.9");
		Assert.False(heli.Finished);
		TestScene.Do("wait 0.2");
		Assert.True(routines.Finished);
		Assert.Equal(Movies.helicopterControl.hoverHeight, Movies.helicopterControl.helicopter.transform.position.y);
		// NONE leaves the go sign as it is.
		Assert.True(Movies.showingPause);
		Assert.False(Movies.showGo.isShowing);
	}
}
