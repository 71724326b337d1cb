// The scene's objects for issue 3 (blank art): the ViewSwitcher with one ViewData a view, each with one part
// named after the view (MENU, HERO_SELECT, ...; Part(view) hands it to other areas for their objects) that
// fades in and out; the menu's options, the buttons that go to a view and back, and the pause view.
using System;
using System.Collections.Generic;
using System.Linq;
using SVGImporter;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public static class ViewsScene {
	static readonly Dictionary<ViewNames, Transform> parts = new Dictionary<ViewNames, Transform>();

	public static Transform Part(ViewNames view) => parts[view];

	public static void Build() {
		var root = Scene.Add("Views", null).transform;
		var switcher = Scene.Add("ViewSwitcher", root, typeof(ViewSwitcher), typeof(DummyScreen)).GetComponent<ViewSwitcher>();
		Scene.Add("ProfitDirector", root, typeof(ProfitDirector)).GetComponent<ProfitDirector>().buttons = new List<AbstractProfitButton>();
		Scene.Add("GameOptions", root, typeof(GameOptions)).GetComponent<GameOptions>().mixer = new AudioMixer();
		switcher.views = new List<ViewData>();
		foreach (ViewNames name in Enum.GetValues(typeof(ViewNames))) {
			var part = Scene.Add(name.ToString(), root, typeof(RectTransform), typeof(CanvasGroup), typeof(GuiElementAnimationCanvasGroupFade), typeof(GuiElementsAnimation));
			var fade = part.GetComponent<GuiElementAnimationCanvasGroupFade>();
			fade.target = part.GetComponent<CanvasGroup>();
			var animation = part.GetComponent<GuiElementsAnimation>();
			animation.elements = new List<GuiElementAnimation> { fade };
			animation.animationDuration = 0.25f;
			part.SetActive(false);
			parts[name] = part.transform;
			var data = Scene.Add("ViewData_" + name, root, typeof(ViewData)).GetComponent<ViewData>();
			data.viewName = name;
			data.viewParts = new List<GameObject> { part };
			data.viewPartsTv = new List<GameObject>();
			// Popups open over the view below; the unpack and level-end screens leave the path once left.
			data.isAdditive = name == ViewNames.MORE_COINS || name == ViewNames.FREE_GIFT || name == ViewNames.SPECIAL_OFFER;
			data.autoBack = name == ViewNames.HERO_UNPACK || name == ViewNames.NEXT_LEVEL || name == ViewNames.GAME_OVER;
			switcher.views.Add(data);
		}

		var menu = Part(ViewNames.MENU);
		Button("EnterHeroSelect", menu, typeof(EnterView)).GetComponent<EnterView>().viewToEnter = ViewNames.HERO_SELECT;
		var heroSelect = Part(ViewNames.HERO_SELECT);
		Button("HeroSelectBack", heroSelect, typeof(BackCommand));
		Button("LockViews", heroSelect, typeof(BlockInputCommand)).GetComponent<BlockInputCommand>().block = true;
		Button("UnlockViews", heroSelect, typeof(BlockInputCommand));

		// Pausing a run: the pause button (shown by Movies while a run plays), the pause view, and losing focus.
		var platformer = Part(ViewNames.PLATFORMER);
		var pause = Scene.Add("Pause", platformer, typeof(CanvasGroup), typeof(PauseView)).GetComponent<PauseView>();
		pause.canvas = pause.GetComponent<CanvasGroup>();
		pause.gameObject.SetActive(false);
		// The hero's goals as they stand in the run (the live goals already count the run); time stops in the
		// pause, so their bars show at once.
		pause.achievementsPreview = new[] { 1, 2, 3 }.Select(i => HeroesScene.AchievementView(pause.transform, "PauseGoal" + i)).ToArray();
		foreach (var preview in pause.achievementsPreview) {
			preview.doAnimations = false;
			preview.gameObject.SetActive(true);
		}
		Label("PauseLabel", pause.transform, "PAUSED");
		Scene.Add("PauseButton", platformer, typeof(Button)).GetComponent<Button>().onClick.AddListener(pause.Pause);
		Scene.Add("ResumeButton", pause.transform, typeof(Button)).GetComponent<Button>().onClick.AddListener(pause.UnPause);
		Scene.Add("AutoPauser", root, typeof(AutoPauser)).GetComponent<AutoPauser>().pauseView = pause;

		var options = Scene.Add("Options", menu, typeof(OptionsView)).GetComponent<OptionsView>();
		options.music = Scene.Add("MusicLabel", options.transform, typeof(Text)).GetComponent<Text>();
		options.sound = Scene.Add("SoundLabel", options.transform, typeof(Text)).GetComponent<Text>();
		Button("MusicButton", options.transform, typeof(ToggleMusicCommand), typeof(SVGImage), typeof(UIButtonMusic));
		Button("SoundButton", options.transform, typeof(ToggleSoundCommand), typeof(SVGImage), typeof(UIButtonSound));
		var tutorial = Button("TutorialButton", options.transform, typeof(TogglePlayTutorialCommand), typeof(SVGImage), typeof(UIButtonTutorial), typeof(TutorialButtonText));
		var texts = tutorial.GetComponent<TutorialButtonText>();
		texts.textOn = Label("TutorialOn", tutorial.transform, "TUTORIAL :ON");
		texts.textOff = Label("TutorialOff", tutorial.transform, "TUTORIAL :OFF");
		Button("ClearPrefsButton", options.transform, typeof(ClearPrefsCommand));
		foreach (var button in options.GetComponentsInChildren<UIButtonChangeVectorGraphics>(true)) {
			button.onGraphics = ScriptableObject.CreateInstance<SVGAsset>();
			button.offGraphics = ScriptableObject.CreateInstance<SVGAsset>();
		}
	}

	// A button whose click runs the command among its components.
	static GameObject Button(string name, Transform parent, params Type[] types) {
		var go = Scene.Add(name, parent, types);
		go.AddComponent<Button>().onClick.AddListener(go.GetComponent<Command>().Execute);
		return go;
	}

	static GameObject Label(string name, Transform parent, string text) {
		var go = Scene.Add(name, parent, typeof(Text));
		go.GetComponent<Text>().text = text;
		return go;
	}
}
