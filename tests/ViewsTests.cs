/*
 * Tests view switching and the menu's screens: the starting view, fades that hold switch tokens,
 * locking, the back path, options that persist across scene rebuilds, profit button auras, the
 * timeout bar and pausing a run. Each test builds a fresh scene and advances time with "wait"
 * lines. It reads state through ViewSwitcher.Instance, ViewsScene.Part and the text dump from
 * Host.Show.
 */
using System.Collections.Generic;
using System.Linq;
using SVGImporter;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ViewsTests {
	static ViewSwitcher Switcher => ViewSwitcher.Instance;
	/// <summary>
	/// A part's activeSelf tells whether that view is currently on screen, including while it still
	/// fades out.
	/// </summary>
	static GameObject Part(ViewNames view) => ViewsScene.Part(view).gameObject;

	[Fact]
	public void GameStartsOnTheMenu() {
		TestScene.Build();
		TestScene.Do("wait 0.1");
		Assert.Equal(ViewNames.MENU, Switcher.ActiveView());
		Assert.True(Part(ViewNames.MENU).activeSelf);
		Assert.False(Part(ViewNames.HERO_SELECT).activeSelf);
		// Carriage returns are stripped so the prefix check holds whatever line ending Show uses.
		Assert.StartsWith("view MENU\n", Host.Show().Replace("\r", ""));
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void GoingToAViewAndBackClosesThePartsWithTheirAnimation() {
		TestScene.Build();
		TestScene.Do("wait 0.1", "click EnterHeroSelect", "wait 0.1");
		Assert.Equal(ViewNames.HERO_SELECT, Switcher.ActiveView());
		// The menu fades out and holds a token meanwhile, while hero select fades in.
		Assert.True(Part(ViewNames.MENU).activeSelf);
		Assert.True(Part(ViewNames.MENU).GetComponent<CanvasGroup>().alpha < 1);
		// The token is held by the menu's fade-out; after 0.5 s more the fade ends, the menu is
		// deactivated and the count drops to 0.
		Assert.Equal(1, Switcher.viewSwitchTokens);
		Assert.True(Part(ViewNames.HERO_SELECT).activeSelf);
		TestScene.Do("wait 0.5");
		Assert.False(Part(ViewNames.MENU).activeSelf);
		Assert.Equal(0, Switcher.viewSwitchTokens);

		TestScene.Do("click HeroSelectBack", "wait 0.5");
		Assert.Equal(ViewNames.MENU, Switcher.ActiveView());
		Assert.True(Part(ViewNames.MENU).activeSelf);
		Assert.Equal(1, Part(ViewNames.MENU).GetComponent<CanvasGroup>().alpha);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void BlockedViewsIgnoreSwitchAndBack() {
		TestScene.Build();
		TestScene.Do("wait 0.1", "click EnterHeroSelect", "wait 0.5", "click LockViews", "click HeroSelectBack", "wait 0.5");
		// A direct SwitchView is ignored under the lock just as the back button is.
		Switcher.SwitchView(ViewNames.MENU);
		Assert.Equal(ViewNames.HERO_SELECT, Switcher.ActiveView());
		TestScene.Do("click UnlockViews", "click HeroSelectBack", "wait 0.5");
		Assert.Equal(ViewNames.MENU, Switcher.ActiveView());
	}

	[Fact]
	public void BackFollowsThePathTaken() {
		TestScene.Build();
		TestScene.Do("wait 0.1");
		// An additive popup leaves the view below shown, and Back only closes the popup.
		Switcher.SwitchView(ViewNames.MORE_COINS);
		Switcher.Back();
		TestScene.Do("wait 0.5");
		Assert.True(Part(ViewNames.MENU).activeSelf);
		Assert.False(Part(ViewNames.MORE_COINS).activeSelf);
		// The unpack view leaves the path, and coming back to hero select drops what came after it.
		Switcher.SwitchView(ViewNames.HERO_SELECT);
		Switcher.SwitchView(ViewNames.HERO_UNPACK);
		// Returning to hero select after unpack means the next Back lands on the menu, not on
		// unpack; a further Back at the menu stays there.
		Switcher.SwitchView(ViewNames.HERO_SELECT);
		Switcher.Back();
		Assert.Equal(ViewNames.MENU, Switcher.ActiveView());
		Switcher.Back();
		Assert.Equal(ViewNames.MENU, Switcher.ActiveView());
		TestScene.Do("wait 1");
		Assert.True(Part(ViewNames.MENU).activeSelf);
		Assert.False(Part(ViewNames.HERO_SELECT).activeSelf);
		Assert.False(Part(ViewNames.HERO_UNPACK).activeSelf);
	}

	[Fact]
	public void ClosingGivesBackOnlyTheTokensItTook() {
		TestScene.Build();
		TestScene.Do("wait 0.1");
		// With a zero duration the menu closes at once, so switching away takes no token.
		Part(ViewNames.MENU).GetComponent<GuiAnimation>().animationDuration = 0;
		TestScene.Do("click EnterHeroSelect");
		Assert.False(Part(ViewNames.MENU).activeSelf);
		Assert.Equal(0, Switcher.viewSwitchTokens);
		// Hero select, closed again while it still closes, holds one token until it is closed.
		TestScene.Do("wait 0.5", "click HeroSelectBack", "click EnterHeroSelect", "click HeroSelectBack");
		// Closing, reopening and closing again within the fade still counts one token, not two.
		Assert.Equal(1, Switcher.viewSwitchTokens);
		TestScene.Do("wait 1");
		Assert.Equal(ViewNames.MENU, Switcher.ActiveView());
		Assert.Equal(0, Switcher.viewSwitchTokens);
	}

	[Fact]
	public void DummyScreenShowsTheActiveViewAgain() {
		TestScene.Build();
		TestScene.Do("wait 0.1");
		var music = GameObject.Find("MusicLabel").GetComponent<Text>();
		// The label is cleared first, so its text can only come from SetScreen refreshing the
		// already active menu.
		music.text = "";
		DummyScreen.Instance.SetScreen(ViewNames.MENU);
		Assert.Equal("MUSIC :ON", music.text);
		Assert.Equal(ViewNames.MENU, Switcher.ActiveView());
	}

	[Fact]
	public void OptionsAreToggledShownAndSaved() {
		string data = TestScene.Build();
		TestScene.Do("wait 0.1", "click MusicButton", "click TutorialButton", "wait 0.1");
		Assert.False(GameOptions.Instance.musicEnabled);
		Assert.True(GameOptions.Instance.sfxEnabled);
		GameOptions.Instance.mixer.GetFloat("Music", out float music);
		// With music off the test expects the mixer's Music parameter at -80.
		Assert.Equal(-80, music);
		var button = GameObject.Find("MusicButton");
		// The button's image must now hold the very offGraphics asset, not a copy.
		Assert.Same(button.GetComponent<UIButtonMusic>().offGraphics, button.GetComponent<SVGImage>().vectorGraphics);
		string shown = Host.Show();
		Assert.Contains("text MusicLabel: MUSIC :OFF", shown);
		Assert.Contains("text SoundLabel: SOUND :ON", shown);
		Assert.Contains("text TutorialOff: TUTORIAL :OFF", shown);
		Assert.DoesNotContain("TutorialOn", shown);

		// Rebuilding on the same data folder shows the music and tutorial choices were persisted.
		TestScene.Build(data);
		TestScene.Do("wait 0.1", "click SoundButton", "wait 0.1");
		Assert.False(GameOptions.Instance.musicEnabled);
		Assert.False(GameOptions.Instance.sfxEnabled);
		Assert.Contains("text SoundLabel: SOUND :OFF", Host.Show());

		// Clearing prefs and rebuilding brings back the defaults: music and sound on, tutorial not
		// passed.
		TestScene.Do("click ClearPrefsButton");
		TestScene.Build(data);
		TestScene.Do("wait 0.1");
		Assert.True(GameOptions.Instance.musicEnabled && GameOptions.Instance.sfxEnabled);
		Assert.False(SlideboyPrefs.passedTutorialLevel);
	}

	[Fact]
	public void OnlyTheFirstShownProfitButtonGetsItsAura() {
		TestScene.Build();
		// The list is emptied so only the two buttons added below compete for the aura.
		ProfitDirector.Instance.buttons.Clear();
		var first = ProfitButton("First");
		var second = ProfitButton("Second");
		TestScene.Do("wait 0.1");
		second.SetAura(true);
		Assert.True(second.aura.activeSelf);
		// The earlier button in the list takes the aura from the later one even though the later
		// asked first; deactivating it and refreshing hands the aura back.
		first.SetAura(true);
		Assert.True(first.aura.activeSelf);
		Assert.False(second.aura.activeSelf);
		first.gameObject.SetActive(false);
		ProfitDirector.Instance.Refresh();
		Assert.True(second.aura.activeSelf);

		second.SetProfitButton(false, true);
		// After SetProfitButton(false, true) the alpha is expected to be 0.5 at once; after (true,
		// false) it reaches 1 only after a wait.
		Assert.Equal(0.5f, second.group.alpha);
		second.SetProfitButton(true, false);
		TestScene.Do("wait 0.5");
		Assert.Equal(1, second.group.alpha);
	}

	/// <summary>
	/// Builds a profit button under the menu part with its own CanvasGroup and an aura child, and
	/// registers it with the director.
	/// </summary>
	static ProfitButtonFade ProfitButton(string name) {
		var go = Scene.Add(name, ViewsScene.Part(ViewNames.MENU), typeof(CanvasGroup), typeof(ProfitButtonFade));
		var button = go.GetComponent<ProfitButtonFade>();
		button.group = go.GetComponent<CanvasGroup>();
		button.aura = Scene.Add(name + "Aura", go.transform);
		ProfitDirector.Instance.buttons.Add(button);
		return button;
	}

	[Fact]
	public void TimeoutBarRunsOutInRealTimeUnlessPaused() {
		TestScene.Build();
		var popup = Scene.Add("SavedLevelPopup", null, typeof(CanvasGroup), typeof(Image), typeof(TimeoutBar), typeof(ShowSavedLevelInterface));
		popup.SetActive(false);
		var bar = popup.GetComponent<TimeoutBar>();
		var show = popup.GetComponent<ShowSavedLevelInterface>();
		bar.bar = popup.GetComponent<Image>();
		// One second timeout: halfway through, the fill is expected near 0.5 even though the time
		// scale is 0 while the popup shows.
		bar.timeout = 1;
		bar.onTimeout = show;
		show.bar = bar;
		show.canvas = popup.GetComponent<CanvasGroup>();
		show.animDuration = 0.2f;
		TestScene.Do("wait 0.1");
		popup.SetActive(true);
		TestScene.Do("wait 0.5");
		Assert.Equal(0, Time.timeScale);
		Assert.InRange(bar.bar.fillAmount, 0.4f, 0.6f);
		TestScene.Do("wait 1");
		// By then the timeout has fired, so the popup is hidden and the time scale is back to 1.
		Assert.False(popup.activeSelf);
		Assert.Equal(1, Time.timeScale);

		popup.SetActive(true);
		TestScene.Do("wait 0.5");
		// Paused at about half, the bar keeps its fill and the popup stays open through a further
		// second.
		bar.Pause();
		TestScene.Do("wait 1");
		Assert.True(popup.activeSelf);
		Assert.InRange(bar.bar.fillAmount, 0.4f, 0.6f);
	}

	[Fact]
	public void TheRunsStartAndThePauseViewShowTheHerosGoals() {
		TestScene.Build();
		TestScene.StartRun();
		TestScene.Do("wait 2");
		// The start of the first run previews its goals as they stand: one more run to play.
		var preview = AchievementsInGameUpdate.Instance.beginAchievementsPreview[1].GetComponentInChildren<AchievementViewFill>();
		// The goal text carries two spaces between "Play" and the count.
		Assert.Equal(("Play  2 times", "(1 more)"), (preview.aGoal.text, preview.aLeft.text));
		TestScene.Do("click PauseButton", "wait 0.1");
		var show = Host.Show();
		Assert.Contains("text PauseGoal1Prize: 20", show);
		Assert.Contains("text PauseGoal2Prize: 10", show);
		Assert.Contains("text PauseGoal3Prize: 30", show);
		// Coins in a run, runs played, meters in a run.
		var fills = Object.FindObjectOfType<PauseView>().achievementsPreview.Select(v => v.GetComponentInChildren<AchievementViewFill>()).ToArray();
		Assert.Equal(new[] { "10", "Play  2 times", "100" }, fills.Select(f => f.aGoal.text));
		// As they stand: the run in progress is counted once (the first run leaves one more to play).
		Assert.Equal("(1 more)", fills[1].aLeft.text);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void ARunPausesFromItsButtonAndWhenFocusIsLost() {
		TestScene.Build();
		// Losing focus on the menu, before any run, must leave the time scale at 1 and the pause
		// view hidden.
		TestScene.Do("wait 1", "focus off", "wait 0.1");
		Assert.Equal(1, Time.timeScale);
		Assert.False(GameObject.FindObjectOfType<AutoPauser>().pauseView.gameObject.activeSelf);

		// A run plays: the pause button shows once the level's start movie gives the hero to the player.
		SlideboyPrefs.passedTutorialLevel = true;
		TestScene.StartRun();
		// Right after the run starts there is no pause button; it appears within the next 2.5 s.
		Assert.Null(GameObject.Find("PauseButton"));
		TestScene.Do("wait 2.5", "click PauseButton", "wait 0.1");
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("text PauseLabel: PAUSED", Host.Show());
		TestScene.Do("click ResumeButton", "wait 0.5");
		Assert.Equal(1, Time.timeScale);
		Assert.DoesNotContain("PAUSED", Host.Show());

		TestScene.Do("focus off", "wait 0.1");
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("text PauseLabel: PAUSED", Host.Show());

		// The run's end takes the pause away: losing focus in the menu does not pause the next run, and the back
		// key does nothing during its start movie.
		TestScene.Do("click PauseForfeit", "wait 0.5", "focus off", "focus on");
		Assert.Equal(ViewNames.MENU, Switcher.ActiveView());
		TestScene.StartRun();
		// The back key during the next run's start movie must neither leave the platformer view
		// nor pause.
		TestScene.Do("key Cancel", "wait 0.5");
		Assert.Equal(ViewNames.PLATFORMER, Switcher.ActiveView());
		Assert.Equal(1, Time.timeScale);
		Assert.Empty(Debug.errors);
	}
}
