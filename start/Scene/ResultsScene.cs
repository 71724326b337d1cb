// The scene's objects for issue 9 (blank art): Fail with the bodies' prefabs and their container; the
// respawn marker (RespawnPoint, HeroRespawn on the hero); the run's steps added to the start of the levels;
// the continue offer over the PLATFORMER part (ContinueCoins, ContinueAd, ContinueNo) and TryAgain's
// commands; EndGame and ForfeitGame with theirs (the back key, ForfeitKey, forfeits while playing;
// PauseForfeit on the pause view); the GAME_OVER part's results (BestText, RelicsSummary, AchievementPanel,
// GameOverOk) and SumUpGameResults; LastDisplay with its marker prefab; NextLevel with its sets
// (NextLevelButton and CorridorButton in the NEXT_LEVEL part);
// SavedLevel with its popup (SaveLevel, SkipSave), offered by a SavedLevelTrigger in the level's end.
using System;
using System.Linq;
using Spine.Unity;
using SVGImporter;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class ResultsScene {
	public static void Build() {
		var root = Scene.Add("Results", null).transform;
		var platformer = ViewsScene.Part(ViewNames.PLATFORMER);
		var hero = UnityEngine.Object.FindObjectOfType<Player>().gameObject;

		// Dying leaves a body; a continue puts the hero back on the respawn marker.
		var fail = Scene.Add("Fail", root, typeof(Fail)).GetComponent<Fail>();
		fail.deadPrefab = "Results/DeadBody";
		fail.drownPrefab = "Results/DrownedBody";
		fail.beforeSwitchScreenDelay = 1f;
		fail.deadContainer = Scene.Add("DeadContainer", root, typeof(DeadContainerClear));
		Resources.Register(fail.deadPrefab, new GameObject("DeadBody"));
		Resources.Register(fail.drownPrefab, new GameObject("DrownedBody"));
		var respawn = Scene.Add("Respawn", root, typeof(RespawnPoint)).GetComponent<RespawnPoint>();
		respawn.respawnPointTransform = Levels.Instance.respawnPoint;
		respawn.respawnPointTransform.position = hero.transform.position;
		hero.AddComponent<HeroRespawn>().respawnPoint = respawn.respawnPointTransform;

		// The start of the levels also starts the run: the continue offered again, coins, the live goals, the
		// respawn points of the level, the last run's marker, the level's music, the chaser, the hero back on.
		var run = UnityEngine.Object.FindObjectOfType<StartLevels>().GetComponentInParent<CommandSet>();
		var tryAgain = Step<TryAgain>(run, 0);
		Step<FailResetCommand>(run, 0);
		Step<CoinsActivator>(run, 0).doActivate = true;
		Step<ActivateInGameAchievementsUpdateCommand>(run, 0).doActivate = true;
		Step<MusicActivator>(run, 2).startMusic = true;
		Step<ChaserActivator>(run, 2).doActivate = true;
		Step<ResetRespawnPointsCommand>(run, 2);
		Step<LevelRespawnPointCommand>(run, 2);
		Step<LastDisplayActivator>(run, 2).doActivate = true;
		HeroOn(run, 3, hero);

		// The run's end: coins saved, the marker, live goals, music, hurry-uppers and chaser stopped; the run is
		// summed up below. A forfeit runs these steps too, keeps the run's relics (the game-over view's summary
		// keeps them otherwise) and takes the hero out of the level, as a death does, so it cannot end the run again.
		var end = Scene.Add("EndGame", root, typeof(EndGame)).GetComponent<EndGame>();
		end.endGameCommands = Set("EndGameCommands", end.transform);
		Step<CoinsActivator>(end.endGameCommands, 0);
		Step<ActivateInGameAchievementsUpdateCommand>(end.endGameCommands, 0);
		Step<MusicActivator>(end.endGameCommands, 0);
		Step<LastDisplayActivator>(end.endGameCommands, 0);
		Step<HurryUpperStopCommand>(end.endGameCommands, 0);
		Step<ChaserActivator>(end.endGameCommands, 0);
		var forfeit = Scene.Add("ForfeitGame", root, typeof(ForfeitGame)).GetComponent<ForfeitGame>();
		forfeit.forfeitGameCommands = Set("ForfeitGameCommands", forfeit.transform);
		end.endGameCommands.transform.SetParent(forfeit.forfeitGameCommands.transform);
		Step<SumUpRelicsCommand>(forfeit.forfeitGameCommands, 0);
		Step<HeroActivator>(forfeit.forfeitGameCommands, 0).hero = hero;

		// The continue offer; a paid one runs TryAgain's commands, giving up ends the game.
		var offer = Scene.Add("ContinueGame", root, typeof(ContinueGame)).GetComponent<ContinueGame>();
		offer.continueInterface = Scene.Add("ContinueInterface", platformer);
		Label("ContinueText", offer.continueInterface.transform, "CONTINUE? 60 COINS OR AN AD");
		Button("ContinueCoins", offer.continueInterface.transform, offer.ContinueWithCoins);
		Button("ContinueAd", offer.continueInterface.transform, offer.ContinueWithAd);
		offer.giveUpCommand = Button("ContinueNo", offer.continueInterface.transform, offer.GiveUp).AddComponent<EndGameCommand>();
		offer.continueInterface.SetActive(false);
		// A forfeit leaves the run's view with the offer open: it closes as the view hides.
		Scene.Add("OfferOff", platformer, typeof(Shown)).GetComponent<Shown>().hidden = () => offer.CloseContinueInterface(false);
		tryAgain.tryAgainCommands = Set("TryAgainCommands", root);
		Step<ResetRespawnPointsCommand>(tryAgain.tryAgainCommands, 0);
		Step<HurryUpperStopCommand>(tryAgain.tryAgainCommands, 0);
		Step<ChunksActivator>(tryAgain.tryAgainCommands, 1).doActivate = true;
		var coins = Step<CoinsActivator>(tryAgain.tryAgainCommands, 1);
		coins.doActivate = coins.fromContinue = true;
		HeroOn(tryAgain.tryAgainCommands, 2, hero);
		Step<ChaserActivator>(tryAgain.tryAgainCommands, 2).doActivate = true;
		Step<FailResetCommand>(tryAgain.tryAgainCommands, 2);

		// Results: the run summed up once by the end's steps (its meters, best, last and top level), before
		// the game-over view shows the best.
		var over = ViewsScene.Part(ViewNames.GAME_OVER);
		Scene.Add("SumUpGameResults", end.endGameCommands.transform, typeof(SumTotalMeters), typeof(OverwriteBest), typeof(OverwriteLast),
			typeof(OverwriteTopLevel), typeof(SumUpGameResults));
		Best("BestText", over, null);
		Best("MenuBestText", ViewsScene.Part(ViewNames.MENU), null);
		var summary = Scene.Add("RelicsSummary", over, typeof(RelicsSummaryView)).GetComponent<RelicsSummaryView>();
		summary.relics = Enumerable.Range(0, Relics.Instance.relics.Length).Select(i => {
			var view = Image("Relic" + i, summary.transform).gameObject.AddComponent<RelicView>();
			view.relicIcon = view.GetComponent<Image>();
			view.hasSprite = new Sprite();
			view.dontHaveSprite = new Sprite();
			return view;
		}).ToArray();
		var panel = AchievementPanel(over);
		Scene.Add("GameOverResults", over, typeof(Shown)).GetComponent<Shown>().call = () => panel.Proc();
		EnterView toMenu = null;
		toMenu = Button("GameOverOk", over, () => { panel.ResetProc(); toMenu.Execute(); }).AddComponent<EnterView>();
		toMenu.viewToEnter = ViewNames.MENU;
		// The remote's back button forfeits while playing: with the pause button, which no movie shows.
		var back = Scene.Add("ForfeitKey", platformer.Find("PauseButton"), typeof(ForfeitGameCommand), typeof(AtvCommand));
		back.GetComponent<AtvCommand>().command = back.GetComponent<ForfeitGameCommand>();
		var pause = platformer.GetComponentInChildren<PauseView>(true);
		Button("PauseForfeit", pause.transform, pause.Forfeit);

		// Where the last run ended, marked on the next runs.
		var last = Scene.Add("LastDisplay", root, typeof(LastDisplay)).GetComponent<LastDisplay>();
		last.lastPrefabName = "Results/LastMarker";
		last.lastContainer = Scene.Add("LastContainer", root);
		last.activationDistance = last.activationDistanceTv = 20;
		var marker = new GameObject("LastMarker", typeof(LastMarkerDisappear), typeof(LastDisplayDisplay));
		var disappear = marker.GetComponent<LastMarkerDisappear>();
		disappear.marker = Scene.Add("Marker", marker.transform, typeof(SpriteRenderer), typeof(LastDisplayHeroHead)).transform;
		disappear.marker.GetComponent<LastDisplayHeroHead>().sprite = disappear.marker.GetComponent<SpriteRenderer>();
		disappear.line = Scene.Add("Line", marker.transform, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
		marker.SetActive(false);
		Resources.Register(last.lastPrefabName, marker);

		// The next level and the corridor before it; the level saved for the next start.
		var next = Scene.Add("NextLevel", root, typeof(NextLevel)).GetComponent<NextLevel>();
		next.analyticsCommand = Set("NextLevelAnalytics", next.transform);
		next.nextLevelCommands = Set("NextLevelCommands", next.transform);
		Step<PassTutorialLevelCommand>(next.nextLevelCommands, 0);
		next.startLevels = Step<StartLevels>(next.nextLevelCommands, 1);
		next.startLevels.nextLevels = StartLevelsCommand.NEXT_LEVEL;
		LevelSteps(next.nextLevelCommands, hero);
		// The chaser, gone at the level's end, comes back with the next level.
		Step<ChaserActivator>(next.nextLevelCommands, 3).doActivate = true;
		next.levelTransitionCommands = Set("LevelTransitionCommands", next.transform);
		Step<PassTutorialLevelCommand>(next.levelTransitionCommands, 0);
		Step<StartLevels>(next.levelTransitionCommands, 1).nextLevels = StartLevelsCommand.LEVEL_TRANSITION;
		LevelSteps(next.levelTransitionCommands, hero);
		var nextView = ViewsScene.Part(ViewNames.NEXT_LEVEL);
		// The last level's coins go as the next level starts.
		var nextButton = Button("NextLevelButton", nextView, null);
		nextButton.AddComponent<CoinsNextLevelActivator>();
		nextButton.AddComponent<NextLevelActivator>();
		Button("CorridorButton", nextView, null).AddComponent<CorridorLevelActivator>();

		var saved = Scene.Add("SavedLevel", root, typeof(SavedLevel)).GetComponent<SavedLevel>();
		saved.savePopup = Scene.Add("SavePopup", platformer, typeof(CanvasGroup), typeof(ShowSavedLevelInterface));
		var popup = saved.savePopup.GetComponent<ShowSavedLevelInterface>();
		popup.canvas = popup.GetComponent<CanvasGroup>();
		popup.animDuration = 0.25f;
		popup.bar = Scene.Add("SaveTimeout", popup.transform, typeof(Image), typeof(TimeoutBar)).GetComponent<TimeoutBar>();
		popup.bar.bar = popup.bar.GetComponent<Image>();
		popup.bar.timeout = 5;
		popup.bar.onTimeout = popup;
		Label("SaveText", popup.transform, "SAVE THIS LEVEL?");
		SetSavedLevelCommand save = null;
		save = Button("SaveLevel", popup.transform, () => { save.Execute(); popup.Execute(); }).AddComponent<SetSavedLevelCommand>();
		Button("SkipSave", popup.transform, popup.Execute);
		saved.savePopup.SetActive(false);
		// The save is offered on the way to the level's end.
		var offerSave = Scene.Add("SavedLevelTrigger", Resources.Load<GameObject>("Segments/LevelEnd").transform, typeof(BoxCollider2D), typeof(SavedLevelTrigger));
		offerSave.transform.localPosition = new Vector3(2, 2);
		offerSave.GetComponent<BoxCollider2D>().size = new Vector2(1, 4);
		offerSave.GetComponent<BoxCollider2D>().isTrigger = true;
	}

	// A level built after another, with its own respawn points and music; the hero, left at the last level's exit,
	// goes off and back on at the respawn point, so the new level's meters count from there.
	static void LevelSteps(CommandSet set, GameObject hero) {
		Step<HeroActivator>(set, 0).hero = hero;
		Step<HurryUpperStopCommand>(set, 0);
		Step<ChunksActivator>(set, 2).doActivate = true;
		Step<MusicActivator>(set, 3).startMusic = true;
		Step<ResetRespawnPointsCommand>(set, 2);
		Step<LevelRespawnPointCommand>(set, 3);
		HeroOn(set, 4, hero);
	}

	static void HeroOn(CommandSet set, int order, GameObject hero) {
		var on = Step<HeroActivator>(set, order);
		on.doActivate = true;
		on.hero = hero;
	}

	// The hero's goals, level bar and face after the run, the level-up banner, the relic the hero is marked with.
	static AchievementPanel AchievementPanel(Transform parent) {
		var panel = Scene.Add("AchievementPanel", parent, typeof(RectTransform), typeof(AchievementPanel)).GetComponent<AchievementPanel>();
		var at = panel.transform;
		panel.views = Enumerable.Range(1, 3).Select(i => HeroesScene.AchievementView(at, "ResultGoal" + i)).ToArray();
		var level = panel.levelView = Scene.Add("HeroLevel", at, typeof(HeroLevelView)).GetComponent<HeroLevelView>();
		level.barSprites = Enumerable.Range(0, HeroData.maxLevel).Select(i => new Sprite()).ToArray();
		level.levelBadgeSprites = Enumerable.Range(0, HeroData.maxLevel).Select(i => new Sprite()).ToArray();
		level.bar = Image("LevelBar", level.transform);
		level.maxBar = Image("MaxLevelBar", level.transform);
		level.levelBadge = Image("LevelBadge", level.transform);
		level.maxLevelBadge = Image("MaxLevelBadge", level.transform);
		var face = panel.theFace = level.heroFace = Scene.Add("HeroFace", at, typeof(HeroFace)).GetComponent<HeroFace>();
		face.heroFace = Image("Face", face.transform);
		panel.levelUpRevealer = Scene.Add("LevelUpRevealer", at);
		var up = panel.levelUpAnimation = Scene.Add("LevelUpBanner", panel.levelUpRevealer.transform, typeof(HeroLevelUpGuiAnimation)).GetComponent<HeroLevelUpGuiAnimation>();
		up.idleAnim = "idle";
		up.hoorayAnim = "hooray";
		up.levelUpTransform = (RectTransform)Scene.Add("LevelUpText", up.transform, typeof(RectTransform)).transform;
		up.skeletonTransform = (RectTransform)Scene.Add("LevelUpHero", up.transform, typeof(RectTransform), typeof(SkeletonGraphic)).transform;
		up.skeleton = up.skeletonTransform.GetComponent<SkeletonGraphic>();
		up.entryDuration = 0.5f;
		up.jumpDuration = 1;
		up.transitionMoment = 0.5f;
		up.animationSmoothing = new AnimationCurve(new Keyframe(0, 0, 1, 1), new Keyframe(1, 1, 1, 1));
		panel.levelUpRevealer.SetActive(false);
		panel.relic = Scene.Add("ResultRelic", at, typeof(SVGImage)).GetComponent<SVGImage>();
		return panel;
	}

	static Image Image(string name, Transform parent) => Scene.Add(name, parent, typeof(RectTransform), typeof(Image)).GetComponent<Image>();

	static void Best(string name, Transform parent, Command overwrite) {
		var best = Scene.Add(name, parent, typeof(Text), typeof(BestDisplay)).GetComponent<BestDisplay>();
		best.display = best.GetComponent<Text>();
		best.overwrite = overwrite;
		best.doOverwrite = overwrite != null;
	}

	static CommandSet Set(string name, Transform parent) => Scene.Add(name, parent, typeof(CommandSet)).GetComponent<CommandSet>();

	static T Step<T>(CommandSet set, int order) where T : OrderedCommand {
		var step = Scene.Add(typeof(T).Name, set.transform, typeof(T)).GetComponent<T>();
		step.order = order;
		return step;
	}

	// A button; without a call given, its click runs the commands among its components, in their order.
	static GameObject Button(string name, Transform parent, UnityAction onClick) {
		var go = Scene.Add(name, parent, typeof(Button));
		go.GetComponent<Button>().onClick.AddListener(onClick ?? (() => { foreach (var c in go.GetComponents<Command>()) c.Execute(); }));
		return go;
	}

	static void Label(string name, Transform parent, string text) => Scene.Add(name, parent, typeof(Text)).GetComponent<Text>().text = text;
}

// Stands in for the calls the scene makes as an object shows (its enable) and hides (its disable).
public class Shown : MonoBehaviour {
	public Action call, hidden;

	void OnEnable() => call?.Invoke();

	void OnDisable() => hidden?.Invoke();
}
