// The scene's objects for issue 9 (blank art): Fail with the bodies' prefabs and their container; the
// respawn marker (RespawnPoint, HeroRespawn on the hero); the continue offer over the PLATFORMER part
// (ContinueCoins, ContinueAd, ContinueNo) and TryAgain with its commands; EndGame and ForfeitGame with
// theirs (Forfeit in the PLATFORMER part, PauseForfeit on the pause view); the GAME_OVER part's results
// (BestText, RelicsSummary, AchievementPanel, GameOverOk) and SumUpGameResults; LastDisplay with its
// marker prefab; NextLevel with its sets (NextLevelButton and CorridorButton in the NEXT_LEVEL part), the
// level end's LevelTrigger; SavedLevel with its popup (SaveLevel, SkipSave).
#if RESULTS
using System;
using System.Linq;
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
		var respawn = Scene.Add("RespawnPoint", root, typeof(RespawnPoint)).GetComponent<RespawnPoint>();
		respawn.respawnPointTransform = Scene.Add("RespawnMarker", root).transform;
		respawn.respawnPointTransform.position = hero.transform.position;
		hero.AddComponent<HeroRespawn>().respawnPoint = respawn.respawnPointTransform;

		// The run's end: coins saved, the level and its runners stopped.
		var end = Scene.Add("EndGame", root, typeof(EndGame)).GetComponent<EndGame>();
		end.endGameCommands = Set("EndGameCommands", end.transform);
		Step<CoinsActivator>(end.endGameCommands, 0);
		Step<LastDisplayActivator>(end.endGameCommands, 0);
		Step<HurryUpperStopCommand>(end.endGameCommands, 0);
		Step<ChaserActivator>(end.endGameCommands, 0);
		var forfeit = Scene.Add("ForfeitGame", root, typeof(ForfeitGame)).GetComponent<ForfeitGame>();
		forfeit.forfeitGameCommands = end.endGameCommands;

		// The continue offer; a paid one runs TryAgain's commands, giving up ends the game.
		var offer = Scene.Add("ContinueGame", root, typeof(ContinueGame)).GetComponent<ContinueGame>();
		offer.continueInterface = Scene.Add("ContinueInterface", platformer);
		Label("ContinueText", offer.continueInterface.transform, "CONTINUE? 60 COINS OR AN AD");
		Button("ContinueCoins", offer.continueInterface.transform, offer.ContinueWithCoins);
		Button("ContinueAd", offer.continueInterface.transform, offer.ContinueWithAd);
		offer.giveUpCommand = Button("ContinueNo", offer.continueInterface.transform, offer.GiveUp).AddComponent<EndGameCommand>();
		offer.continueInterface.SetActive(false);
		var tryAgain = Scene.Add("TryAgain", root, typeof(TryAgain)).GetComponent<TryAgain>();
		tryAgain.tryAgainCommands = Set("TryAgainCommands", tryAgain.transform);
		Step<ResetRespawnPointsCommand>(tryAgain.tryAgainCommands, 0);
		Step<ChunksActivator>(tryAgain.tryAgainCommands, 1).doActivate = true;
		var coins = Step<CoinsActivator>(tryAgain.tryAgainCommands, 1);
		coins.doActivate = coins.fromContinue = true;
		var heroOn = Step<HeroActivator>(tryAgain.tryAgainCommands, 2);
		heroOn.doActivate = true;
		heroOn.hero = hero;
		Step<FailResetCommand>(tryAgain.tryAgainCommands, 2);

		// Results: the best shown (and overwritten) as the game-over view opens, then the run summed up.
		var over = ViewsScene.Part(ViewNames.GAME_OVER);
		var sumUp = Scene.Add("SumUpGameResults", root, typeof(SumTotalMeters), typeof(OverwriteBest), typeof(OverwriteLast),
			typeof(OverwriteTopLevel), typeof(SumUpRelicsCommand), typeof(SumUpGameResults)).GetComponent<SumUpGameResults>();
		Best("BestText", over, sumUp.GetComponent<OverwriteBest>());
		Best("MenuBestText", ViewsScene.Part(ViewNames.MENU), null);
		var summary = Scene.Add("RelicsSummary", over, typeof(RelicsSummaryView)).GetComponent<RelicsSummaryView>();
		summary.relics = Enumerable.Range(0, Relics.Instance.relics.Length).Select(i => {
			var view = Scene.Add("Relic" + i, summary.transform, typeof(Image), typeof(RelicView)).GetComponent<RelicView>();
			view.relicIcon = view.GetComponent<Image>();
			view.hasSprite = new Sprite();
			view.dontHaveSprite = new Sprite();
			return view;
		}).ToArray();
		var panel = AchievementPanel(over);
		Scene.Add("GameOverResults", over, typeof(Shown)).GetComponent<Shown>().call = () => { sumUp.SumUp(); panel.Proc(); };
		EnterView toMenu = null;
		toMenu = Button("GameOverOk", over, () => { panel.ResetProc(); toMenu.Execute(); }).AddComponent<EnterView>();
		toMenu.viewToEnter = ViewNames.MENU;
		Button("Forfeit", platformer, null).AddComponent<ForfeitGameCommand>();
		var pause = platformer.GetComponentInChildren<PauseView>(true);
		Button("PauseForfeit", pause.transform, () => { pause.Forfeit(); sumUp.SumUp(); });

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
		Resources.Register(last.lastPrefabName, marker);

		// The next level and the corridor before it; the level saved for the next start.
		var next = Scene.Add("NextLevel", root, typeof(NextLevel)).GetComponent<NextLevel>();
		next.analyticsCommand = Set("NextLevelAnalytics", next.transform);
		next.nextLevelCommands = Set("NextLevelCommands", next.transform);
		Step<PassTutorialLevelCommand>(next.nextLevelCommands, 0);
		next.startLevels = Step<StartLevels>(next.nextLevelCommands, 1);
		next.startLevels.nextLevels = StartLevelsCommand.NEXT_LEVEL;
		LevelSteps(next.nextLevelCommands);
		next.levelTransitionCommands = Set("LevelTransitionCommands", next.transform);
		Step<PassTutorialLevelCommand>(next.levelTransitionCommands, 0);
		Step<StartLevels>(next.levelTransitionCommands, 1).nextLevels = StartLevelsCommand.LEVEL_TRANSITION;
		LevelSteps(next.levelTransitionCommands);
		var nextView = ViewsScene.Part(ViewNames.NEXT_LEVEL);
		Button("NextLevelButton", nextView, null).AddComponent<NextLevelActivator>();
		Button("CorridorButton", nextView, null).AddComponent<CorridorLevelActivator>();
		Button("PlayEndMovie", platformer, null).AddComponent<PlayEndMovieCommand>();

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
	}

	// A level built after another, with its own respawn points.
	static void LevelSteps(CommandSet set) {
		Step<ChunksActivator>(set, 2).doActivate = true;
		Step<ResetRespawnPointsCommand>(set, 2);
		Step<LevelRespawnPointCommand>(set, 3);
	}

	static AchievementPanel AchievementPanel(Transform parent) {
		var panel = Scene.Add("AchievementPanel", parent, typeof(AchievementPanel)).GetComponent<AchievementPanel>();
		return panel;
	}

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

	// A button; without a call given, its click runs the command among its components.
	static GameObject Button(string name, Transform parent, UnityAction onClick) {
		var go = Scene.Add(name, parent, typeof(Button));
		go.GetComponent<Button>().onClick.AddListener(onClick ?? (() => go.GetComponent<Command>().Execute()));
		return go;
	}

	static void Label(string name, Transform parent, string text) => Scene.Add(name, parent, typeof(Text)).GetComponent<Text>().text = text;
}

// Stands in for the calls the scene makes as an object shows (its enable).
public class Shown : MonoBehaviour {
	public Action call;

	void OnEnable() => call();
}
#else
public static class ResultsScene {
	public static void Build() {
	}
}
#endif
