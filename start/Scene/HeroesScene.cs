// The scene's objects for issue 4-5 (blank art).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class HeroesScene {
	/// <summary>
	/// Calls the three builders in order. BuildHeroSelect reads the HeroData components that
	/// BuildHeroesAndCoins makes. BuildHeroDisplays looks up the carousel, the EnterUnlocking
	/// button and the AchievementsInGameUpdate made by the first two. Calling them out of order
	/// leaves those lookups empty.
	/// </summary>
	public static void Build() {
		BuildHeroesAndCoins();
		BuildHeroSelect();
		BuildHeroDisplays();
	}

	// Heroes and their achievements, coins, sounds and music (issue 4).
	public static void BuildHeroesAndCoins() {
		// Passing a null parent makes this a scene root. Every object that BuildHeroesAndCoins
		// creates, other than the registered prefabs and the menu music, hangs below it.
		var root = Scene.Add("HeroesAndCoins", null);

		// The heroes, in the order of their saved index: the first is the tutorial's (BRUTAL).
		var heroes = Scene.Add("Heroes", root.transform, typeof(Heroes)).GetComponent<Heroes>();
		heroes.dataAssets = new List<Spine.Unity.SkeletonDataAsset> { ScriptableObject.CreateInstance<Spine.Unity.SkeletonDataAsset>() };
		heroes.menuSprites = new List<Sprite> { new Sprite() };
		// The last argument is the level flavor offset: Scout and Ranger use 0, Monk 1 and Pirate
		// 2. The call order fixes the children's order under Heroes, which the comment above ties
		// to the saved index.
		Hero(heroes, "Scout", HeroDifficulty.BRUTAL, 0);
		Hero(heroes, "Ranger", HeroDifficulty.EASY, 0);
		Hero(heroes, "Monk", HeroDifficulty.NORMAL, 1);
		Hero(heroes, "Pirate", HeroDifficulty.HARD, 2);
		// The Achievements component is added with no fields set here.
		Scene.Add("Achievements", root.transform, typeof(Achievements));

		// Coins, with one path (its points are the child's children) for the bonus coins.
		var coins = Scene.Add("Coins", root.transform, typeof(Coins));
		var path = Scene.Add("Path", coins.transform);
		// The expression i % 2 * 2 reads as (i % 2) * 2, so y alternates between 0 and 2 while x
		// steps by 2. The points are (0,0), (2,2), (4,0) and (6,2), a zig-zag.
		for (int i = 0; i < 4; i++) Scene.Add("Point", path.transform).transform.localPosition = new Vector3(i * 2, i % 2 * 2);
		// Both prefabs go through Prefab, so they are inactive and registered under their resource
		// path rather than placed in the scene.
		Prefab("Coins/Coin", CoinPrefab());
		Prefab("Effects/CoinGain", CoinGainPrefab());

		// Counters of the coins, and the command that grants them (nothing in the game runs it).
		Counter(root, "CoinsThisGame", CoinNumberTypes.THIS_GAME);
		Counter(root, "CoinsTotal", CoinNumberTypes.TOTAL);
		Counter(root, "CoinsBeforeThisGame", CoinNumberTypes.TOTAL_BEFORE_THIS_GAME);
		// Button returns the command component, so its amount can be set in the same statement;
		// each run of the command adds 100.
		Button<AddCoinsCommand>(root, "AddCoins").toAdd = 100;

		// Sounds and music.
		var sounds = Scene.Add("Sounds", root.transform, typeof(Sounds)).GetComponent<Sounds>();
		// Each SoundClip holds one clip whose length is the given number of seconds.
		sounds.regularCoin = Sound(0.3f);
		sounds.specialCoin = Sound(0.5f);
		sounds.blockBreak = Sound(0.4f);
		sounds.helicopter = Sound(2);
		var music = Scene.Add("Music", root.transform, typeof(Music)).GetComponent<Music>();
		// Music gets two separate AudioSources, one for music and one for ambient sound, as
		// children of its own object.
		music.music = Scene.Add("MusicSource", music.transform, typeof(AudioSource)).GetComponent<AudioSource>();
		music.ambient = Scene.Add("AmbientSource", music.transform, typeof(AudioSource)).GetComponent<AudioSource>();
		music.menuMusic = new AudioClip { name = "MenuMusic", length = 60 };
		// The menu music plays as the menu shows.
		var menuMusic = Scene.Add("MenuMusic", ViewsScene.Part(ViewNames.MENU), typeof(PlayRunventureMusicCommand), typeof(Shown));
		// Shown's call delegate is set to the command's Execute, so the command runs whenever
		// Shown invokes it.
		menuMusic.GetComponent<Shown>().call = menuMusic.GetComponent<PlayRunventureMusicCommand>().Execute;

		AchievementsInGame(root);
		// Each Fill builds a prefab registered under the given path, named by the path without its
		// first four characters; for example, "GUI/Collect Coins Fill" yields "Collect Coins
		// Fill". The first four use the base fill type; the last two use subtypes that also need
		// their own translations.
		Fill<AchievementViewFill>("GUI/Collect Coins Fill");
		Fill<AchievementViewFill>("GUI/Collect Coins Fill Total");
		Fill<AchievementViewFill>("GUI/Score Meters Fill");
		Fill<AchievementViewFill>("GUI/Run Meters Total Fill");
		// The play-times fill gets its two words as separate translations, around the goal number.
		var times = Fill<AchievementViewPlayTimesFill>("GUI/Play Times Fill");
		times.playTranslation = new TranslableString { value = "Play" };
		times.timesTranslation = new TranslableString { value = "times" };
		Fill<AchievmentReachWorldFill>("GUI/Reach World Fill").reachWorldTranslation = new TranslableString { value = "Reach world" };
	}

	// The achievements of the run: a popup for each goal met and a preview of the goals at the start.
	static void AchievementsInGame(GameObject root) {
		// The in-run achievements object holds one popup view and three preview views. Each
		// AchievementView starts inactive.
		var live = Scene.Add("AchievementsInGame", root.transform, typeof(AchievementsInGameUpdate)).GetComponent<AchievementsInGameUpdate>();
		live.achievementPresentation = AchievementView(live.transform, "AchievementPopup");
		live.beginAchievementsPreview = new[] {
			AchievementView(live.transform, "AchievementPreview1"),
			AchievementView(live.transform, "AchievementPreview2"),
			AchievementView(live.transform, "AchievementPreview3")
		};
		// The level-up object starts hidden. BuildHeroDisplays later adds its animation and the OK
		// button that hides it again.
		live.levelUpAnimation = Scene.Add("LevelUp", live.transform);
		live.levelUpAnimation.SetActive(false);
	}

	// A hero with two rows of three goals: coins in a run, runs played, meters in a run; then coins
	// over all runs, a level reached, meters over all runs.
	static void Hero(Heroes heroes, string name, HeroDifficulty difficulty, int levelOffset) {
		// HeroData and HeroAchievements share one object, so the achievements reference below is a
		// component of the hero's own object.
		var go = Scene.Add(name, heroes.transform, typeof(HeroData), typeof(HeroAchievements));
		var hero = go.GetComponent<HeroData>();
		hero.difficulty = difficulty;
		hero.levelFlavorOffset = levelOffset;
		// Each of the three entries is per level: three mini heads, three skin names from "level1"
		// to "level3", and three slider handles.
		hero.miniHeads = new[] { new Sprite(), new Sprite(), new Sprite() };
		hero.skins = new[] { "level1", "level2", "level3" };
		// The handle array has three slots, left null.
		hero.sliderHandle = new SVGImporter.SVGAsset[3];
		hero.jumpVoice = Sound(0.3f);
		hero.achievements = go.GetComponent<HeroAchievements>();
		// Each hero gets its own HeroCounter instance.
		hero.achievements.counter = new HeroCounter();
		var coinsThisGame = go.AddComponent<CollectCoinsAchievementThisGame>();
		// Every hero gets the same goals and prizes. The prizes are 20, 10, 30, 40, 50 and 60
		// coins, 210 in all.
		coinsThisGame.goalsCollectCoins = 10;
		coinsThisGame.prizeAmount = 20;
		var playTimes = go.AddComponent<PlayTimesAchievement>();
		playTimes.goalsPlayTimes = 2;
		playTimes.prizeAmount = 10;
		var meters = go.AddComponent<RunMetersAchievement>();
		meters.goalsMetersRan = 100;
		meters.prizeAmount = 30;
		var coinsTotal = go.AddComponent<CollectCoinsAchievement>();
		coinsTotal.goalsCollectCoinsTotal = 50;
		coinsTotal.prizeAmount = 40;
		var level = go.AddComponent<ReachLevelAchievement>();
		level.goalsReachLevel = 3;
		level.prizeAmount = 50;
		var metersTotal = go.AddComponent<RunMetersTotalAchievement>();
		metersTotal.goalsMetersRanTotal = 500;
		metersTotal.prizeAmount = 60;
		// The six components are added to the object and also listed here. The array's order sets
		// the two rows of three described above the method.
		hero.achievements.achievements = new AbstractAchievmenet[] { coinsThisGame, playTimes, meters, coinsTotal, level, metersTotal };
	}

	// A coin that the player collects on touch: the coin, its blink and its particles.
	internal static GameObject CoinPrefab() {
		var go = new GameObject("Coin", typeof(CoinView), typeof(BoxCollider2D), typeof(CoinColor));
		// A trigger collider raises trigger events on touch instead of pushing bodies apart, which
		// lets the coin be collected without a physical collision.
		go.GetComponent<BoxCollider2D>().isTrigger = true;
		var view = go.GetComponent<CoinView>();
		view.disappearTime = 0.5f;
		// The visible coin is a child that carries its renderer, its frame animator and its float
		// motion. The other parts are its siblings.
		view.coin = Scene.Add("coin", go.transform, typeof(SpriteRenderer), typeof(CoinFrameAnimator), typeof(CoinFloat));
		var animator = view.coin.GetComponent<CoinFrameAnimator>();
		animator.spriteRenderer = view.coin.GetComponent<SpriteRenderer>();
		view.color = go.GetComponent<CoinColor>();
		// CoinColor gets the animator and both frame animations. The animator starts on the normal
		// one, assigned a few lines below.
		view.color.animator = animator;
		view.color.normal = Scene.Add("normal", go.transform, typeof(FrameAnimation)).GetComponent<FrameAnimation>();
		view.color.special = Scene.Add("special", go.transform, typeof(FrameAnimation)).GetComponent<FrameAnimation>();
		animator.frameAnimation = view.color.normal;
		view.blink = Scene.Add("blink", go.transform, typeof(SpriteRenderer), typeof(CoinCollectBlink));
		// The blink component drives the SpriteRenderer on its own child object.
		view.blink.GetComponent<CoinCollectBlink>().sprite = view.blink.GetComponent<SpriteRenderer>();
		view.part = Scene.Add("part", go.transform, typeof(ParticleSystem));
		return go;
	}

	// The "+N" that rises where a coin gain is paid.
	static GameObject CoinGainPrefab() {
		// The rising text and its sprite sit on one object, with CoinGain holding both.
		var go = new GameObject("CoinGain", typeof(CoinGain), typeof(TextMesh), typeof(SpriteRenderer));
		var gain = go.GetComponent<CoinGain>();
		gain.txt = go.GetComponent<TextMesh>();
		gain.sprite = go.GetComponent<SpriteRenderer>();
		return go;
	}

	/// <summary>
	/// Puts a Text and a CoinNumberDisplay on one object under the root. The display writes to that
	/// same object's Text.
	/// </summary>
	static void Counter(GameObject root, string name, CoinNumberTypes type) {
		var display = Scene.Add(name, root.transform, typeof(RectTransform), typeof(Text), typeof(CoinNumberDisplay)).GetComponent<CoinNumberDisplay>();
		display.coinsToDisplay = type;
		display.coinDisplay = display.GetComponent<Text>();
	}

	// A command the host reaches with `click NAME`.
	static T Button<T>(GameObject root, string name) where T : Command {
		var go = Scene.Add(name, root.transform, typeof(RectTransform), typeof(Button), typeof(T));
		var command = go.GetComponent<T>();
		// Each click calls the command's Execute.
		go.GetComponent<Button>().onClick.AddListener(command.Execute);
		return command;
	}

	public static SoundClip Sound(float seconds) {
		// The clip is created in memory as a ScriptableObject instance, not loaded from an asset.
		var clip = ScriptableObject.CreateInstance<SoundClip>();
		clip.clips = new[] { new AudioClip { length = seconds } };
		return clip;
	}

	// A panel that shows one goal: its progress bar, its prize, and the completed overlay.
	internal static AchievementView AchievementView(Transform parent, string name) {
		// Incomplete holds the progress image and the prize text. Completed carries a CanvasGroup
		// for its fade.
		var go = Scene.Add(name, parent, typeof(RectTransform), typeof(AchievementView));
		var view = go.GetComponent<AchievementView>();
		// Animations are on by default here. BuildHeroDisplays turns them off for the hero goal
		// panels.
		view.doAnimations = true;
		view.incomplete = (RectTransform)Scene.Add("Incomplete", go.transform, typeof(RectTransform)).transform;
		view.aProgressFrac = Scene.Add("Progress", view.incomplete, typeof(RectTransform), typeof(Image)).GetComponent<Image>();
		// Only the prize text is named after the panel, for example "HeroGoal1Prize". The other
		// children share fixed names in every panel.
		view.aPrize = Scene.Add(name + "Prize", view.incomplete, typeof(RectTransform), typeof(Text)).GetComponent<Text>();
		var completed = Scene.Add("Completed", go.transform, typeof(RectTransform), typeof(CanvasGroup));
		view.completedFade = completed.GetComponent<CanvasGroup>();
		view.completedFadeRectTransform = (RectTransform)completed.transform;
		view.theSound = Sound(1);
		// The panel starts inactive, as do the popup and previews that use it.
		go.SetActive(false);
		return view;
	}

	// The contents of an achievement panel for one kind of goal, taken from the pool.
	static T Fill<T>(string path) where T : AchievementViewFill {
		// Substring(4) strips the "GUI/" prefix that every call passes. A path shorter than four
		// characters would throw.
		var go = new GameObject(path.Substring(4), typeof(RectTransform), typeof(T));
		var fill = go.GetComponent<T>();
		fill.aGoal = Scene.Add("Goal", go.transform, typeof(RectTransform), typeof(Text)).GetComponent<Text>();
		fill.aLeft = Scene.Add("Left", go.transform, typeof(RectTransform), typeof(Text)).GetComponent<Text>();
		// Every fill kind gets the same "more" word, next to its goal and left texts.
		fill.moreTranslation = new TranslableString { value = "more" };
		Prefab(path, go);
		return fill;
	}

	// Kept inactive, so that a pooled copy wakes when it is taken out, not when it is made.
	static void Prefab(string path, GameObject go) {
		// Deactivated before registering, so copies made from the registered object start inactive
		// too.
		go.SetActive(false);
		Resources.Register(path, go);
	}

	// Hero select views (issue 5).
	public static void BuildHeroSelect() {
		// The outside services' stand-ins (stubs/services).
		var services = Scene.Add("Services", null);
		Scene.Add("Purchasing", services.transform, typeof(Purchasing));
		Scene.Add("Ads", services.transform, typeof(Ads));
		Scene.Add("Community", services.transform, typeof(Community));
		Scene.Add("SocialLocalUpdater", services.transform, typeof(SocialLocalUpdater));
		Scene.Add("ShowFacebook", services.transform, typeof(ShowFacebook));

		// Makes a named SVG asset in memory. The views compare or swap these assets by reference.
		SVGImporter.SVGAsset Svg(string name) {
			var asset = ScriptableObject.CreateInstance<SVGImporter.SVGAsset>();
			asset.name = name;
			return asset;
		}
		// Adds a RectTransform next to the component, so every part built this way can be laid out
		// in the UI.
		T Part<T>(string name, Transform parent) where T : Component => Scene.Add(name, parent, typeof(RectTransform), typeof(T)).GetComponent<T>();
		Text Label(string name, Transform parent, string text) {
			var label = Part<Text>(name, parent);
			label.text = text;
			return label;
		}
		// A button that the host reaches with `click NAME`.
		GameObject Click(string name, Transform parent, UnityEngine.Events.UnityAction onClick) {
			var go = Part<Button>(name, parent).gameObject;
			go.GetComponent<Button>().onClick.AddListener(onClick);
			return go;
		}
		// Finds the heroes that BuildHeroesAndCoins created, four of them. With none, the next
		// line would index -1 and throw.
		var heroData = UnityEngine.Object.FindObjectsOfType<HeroData>();
		// The last hero is unlocked by liking the web page; the others that are locked are bought.
		heroData[heroData.Length - 1].likeUnlocks = true;

		// What the views share: the highlight, the heroes' store products, the unpacking for coins.
		var common = Scene.Add("HeroSelect", null, typeof(HeroSelect), typeof(HeroToPurchasableProduct), typeof(UnpackHero), typeof(CommandSet));
		var unpack = common.GetComponent<UnpackHero>();
		unpack.unpackCost = 100;
		// The unpack command is the CommandSet on the same shared object.
		unpack.heroUnpackCommand = common.GetComponent<CommandSet>();

		// A 300-wide scroller of count 300-wide items, snapped to the item nearest its center.
		SelectItem Scroller(string name, Transform parent, string itemsName, string centerName, int count) {
			var select = Part<SelectItem>(name, parent);
			var rect = (RectTransform)select.transform;
			// The viewport is 300 by 300. The content is 300 times count wide, so four items give
			// 1200.
			rect.sizeDelta = new Vector2(300, 300);
			select.scroll = select.gameObject.AddComponent<ScrollRect>();
			select.items = select.scroll.content = (RectTransform)Scene.Add(itemsName, rect, typeof(RectTransform)).transform;
			select.items.sizeDelta = new Vector2(300 * count, 300);
			select.rectLocator = select.gameObject.AddComponent<ScrollRectLocator>();
			select.rectLocator.contentTransform = select.items;
			select.rectLocator.scrollRectTransform = rect;
			select.centerCompare = Scene.Add(centerName, rect).transform;
			// The center marker sits at x = 150, the middle of the 300-wide viewport. Items are
			// compared against it to pick the one to snap to.
			select.centerCompare.localPosition = new Vector3(150, 0);
			select.highlightAtVelocity = 100;
			return select;
		}

		// HERO_SELECT: a carousel of 300-wide cards, one a hero, scrolled by dragging HeroCarousel; the
		// card nearest CarouselCenter is snapped to and highlighted.
		var view = ViewsScene.Part(ViewNames.HERO_SELECT);
		// The carousel has one item slot per hero found.
		var select = Scroller("HeroCarousel", view, "HeroItems", "CarouselCenter", heroData.Length);
		select.gameObject.AddComponent<SelectItemFromHeroHighlight>().selector = select;
		// Both materials are shared by every card and grid cell, so changing one changes them all.
		var locked = new Material { name = "Locked" };
		var unlocked = new Material { name = "Unlocked" };
		for (int i = 0; i < heroData.Length; i++) {
			var card = Part<HeroCarouselItemView>("HeroItem" + i, select.items);
			((RectTransform)card.transform).sizeDelta = new Vector2(300, 300);
			// Card i is centered in its own 300-wide slot: card 0 at 150, card 3 at 1050 in the
			// 1200-wide content.
			card.transform.localPosition = new Vector3(150 + 300 * i, 0);
			card.selectItem = select;
			card.heroName = Label("CardName", card.transform, "");
			card.spine = Part<Spine.Unity.SkeletonGraphic>("CardSpine", card.transform);
			card.background = Part<Image>("CardBackground", card.transform);
			card.border = Part<SVGImporter.SVGImage>("CardBorder", card.transform);
			card.currentCheckmark = Part<Image>("CardCheckmark", card.transform);
			// The current-hero checkmark starts hidden.
			card.currentCheckmark.enabled = false;
			card.padlocks = new[] { Scene.Add("CardPadlock", card.transform) };
			card.lockedBorder = Svg("LockedBorder");
			card.unlockedBorder = Svg("UnlockedBorder");
			// One locked material serves for both the card and its background; the same holds for
			// unlocked.
			card.lockedMaterial = card.lockedBgMaterial = locked;
			card.unlockedMaterial = card.unlockedBgMaterial = unlocked;
			var bar = card.levelView = Part<HeroSelectLevelBar>("CardLevel", card.transform);
			bar.bar = Part<Image>("LevelBar", bar.transform);
			bar.badge = Part<Image>("LevelBadge", bar.transform);
			bar.lvlMaxBar = Scene.Add("LevelMaxBar", bar.transform);
			bar.lvlMaxBadge = Scene.Add("LevelMaxBadge", bar.transform);
			bar.bars = new List<Sprite>();
			bar.badges = new List<Sprite>();
			// Levels run from 1 to HeroData.maxLevel, so the sprite for level L sits at list index
			// L - 1.
			for (int level = 1; level <= HeroData.maxLevel; level++) {
				bar.bars.Add(new Sprite { name = "Bar" + level });
				bar.badges.Add(new Sprite { name = "Badge" + level });
			}
			// Separate sprites cover the case where a level applies to no bar or badge.
			bar.barNa = new Sprite { name = "BarNa" };
			bar.badgeNa = new Sprite { name = "BadgeNa" };
		}

		// HERO_GRID: pages of twelve cells, one a hero, scrolled by HeroGridPages and snapped to a page; picking a
		// cell highlights its hero once in the carousel, back in HERO_SELECT.
		var grid = ViewsScene.Part(ViewNames.HERO_GRID);
		Click("HeroGridButton", view, () => ViewSwitcher.Instance.SwitchView(ViewNames.HERO_GRID));
		// Two pages at least: the locator divides by the scroll range.
		int pageCount = Mathf.Max(2, (heroData.Length + 11) / 12);
		var pages = Scroller("HeroGridPages", grid, "HeroGridItems", "HeroGridCenter", pageCount);
		pages.gameObject.AddComponent<MultiHeroHighlightItem>().selector = pages;
		for (int p = 0; p < pageCount; p++) {
			var page = Scene.Add("HeroGridPage" + p, pages.items, typeof(RectTransform));
			// Pages use the same 300-wide slots as the carousel cards: page p is centered at 150 +
			// 300 * p.
			page.transform.localPosition = new Vector3(150 + 300 * p, 0);
			// Every page gets twelve cells whatever the hero count. Cell names run on across
			// pages, so page 1 starts at GridCell12.
			for (int i = 0; i < 12; i++) {
				var cell = Part<MultiHeroItemView>("GridCell" + (p * 12 + i), page.transform);
				// Each cell gets its own Button, and clicking it calls ShowHero.
				cell.gameObject.AddComponent<Button>().onClick.AddListener(cell.ShowHero);
				// heroOffset is the index of the page's first hero, 12 per page. Each cell
				// receives only its page's start index.
				cell.heroOffset = p * 12;
				cell.container = Scene.Add("CellContainer", cell.transform);
				cell.spine = Part<Spine.Unity.SkeletonGraphic>("CellSpine", cell.container.transform);
				cell.badge = Part<Image>("CellBadge", cell.container.transform);
				cell.padlock = Scene.Add("CellPadlock", cell.container.transform);
				cell.lvlMaxBadge = Scene.Add("CellLevelMax", cell.container.transform);
				cell.lvlMaxBg = Scene.Add("CellLevelMaxBackground", cell.container.transform);
				cell.progressContainer = Scene.Add("CellProgress", cell.container.transform);
				cell.achievementsCountBg = Scene.Add("CellCountBackground", cell.progressContainer.transform);
				cell.achievementsCount = Label("CellCount", cell.achievementsCountBg.transform, "");
				cell.relicEmblem = Scene.Add("CellRelicEmblem", cell.container.transform);
				cell.relicImage = Part<SVGImporter.SVGImage>("CellRelic", cell.container.transform);
				// Each cell has three level badges plus one for the case where none applies.
				cell.badges = new[] { new Sprite { name = "Badge1" }, new Sprite { name = "Badge2" }, new Sprite { name = "Badge3" } };
				cell.naBadge = new Sprite { name = "BadgeNa" };
				cell.lockedMat = locked;
				cell.unlockMat = unlocked;
			}
		}
		Click("HeroGridBack", grid, () => ViewSwitcher.Instance.Back());

		// The highlighted hero's widgets: arrows, difficulty stars, the main button, buy-all, the offer.
		var arrows = Part<HeroSelectArrowDisplayHighlightHero>("HeroArrows", view);
		arrows.selectItem = select;
		// The arrows read both the selector and its ScrollRect.
		arrows.scrollRect = select.scroll;
		arrows.leftArrow = (RectTransform)Scene.Add("LeftArrow", arrows.transform, typeof(RectTransform)).transform;
		arrows.rightArrow = (RectTransform)Scene.Add("RightArrow", arrows.transform, typeof(RectTransform)).transform;
		// The arrows appear half a second after the condition that shows them.
		arrows.showAfterTime = 0.5f;
		arrows.arrowsEnabled = true;

		var stars = Part<HeroSelectDifficultyHighlightedHero>("HeroDifficulty", view);
		stars.selectItem = select;
		stars.starzDisplay = Part<SVGImporter.SVGImage>("Stars", stars.transform);
		stars.starzBackground = Part<SVGImporter.SVGImage>("StarsBackground", stars.transform);
		stars.background = Svg("StarsBackground");
		stars.backgroundDisabled = Svg("StarsBackgroundDisabled");
		stars.starzStack = new List<SVGImporter.SVGAsset>();
		stars.starzStackDisabled = new List<SVGImporter.SVGAsset>();
		// There is one stars asset pair per HeroDifficulty name, for example "StarsEASY". They
		// come in the order Enum.GetNames returns, which is by underlying value, so list positions
		// follow the enum's values.
		foreach (string difficulty in System.Enum.GetNames(typeof(HeroDifficulty))) {
			stars.starzStack.Add(Svg("Stars" + difficulty));
			stars.starzStackDisabled.Add(Svg("StarsDisabled" + difficulty));
		}
		stars.enabledFontColor = Color.white;
		stars.disabledFontColor = Color.gray;
		stars.text = Label("DifficultyLabel", stars.transform, "DIFFICULTY");

		var button = Part<HeroSelectButtonHighlightedHero>("HeroButton", view);
		button.selectItem = select;
		button.image = button.gameObject.AddComponent<SVGImporter.SVGImage>();
		// The image and the button share the object. A click runs Execute, and the image takes
		// whichever of the five faces below applies.
		button.gameObject.AddComponent<Button>().onClick.AddListener(button.Execute);
		button.buttonSelect = Svg("ButtonSelect");
		button.buttonPlay = Svg("ButtonPlay");
		button.buttonInactive = Svg("ButtonInactive");
		button.buttonLike = Svg("ButtonLike");
		button.buttonPay = Svg("ButtonPay");
		button.buttonText = Label("HeroPrice", button.transform, "");

		var buyAll = Part<BuyAllHeroesHighlightedHero>("BuyAll", view);
		buyAll.selectItem = select;
		// The animated rect is the buy-all button itself. Its click starts the purchase of all
		// characters.
		buyAll.toAnimate = (RectTransform)Click("BuyAllButton", buyAll.transform, () => Purchasing.Instance.StartPurchaseAllCharacters()).transform;

		var offer = Part<SpecialOfferTriggerHighlightHero>("SpecialOfferTrigger", view);
		offer.selectItem = select;
		// The offer's trigger gets a scroll count range of 3 to 6 and a minimum show time of 20.
		offer.minScrolls = 3;
		offer.maxScrolls = 6;
		offer.minShowTime = 20;
		var offerView = ViewsScene.Part(ViewNames.SPECIAL_OFFER);
		Label("SpecialOfferText", offerView, "SPECIAL OFFER: ALL HEROES");
		// The special offer view's buy button starts the same all-characters purchase as BuyAll.
		Click("SpecialOfferBuy", offerView, () => Purchasing.Instance.StartPurchaseAllCharacters());
		Click("SpecialOfferClose", offerView, () => ViewSwitcher.Instance.Back());

		// MENU: the profit button that unpacks a random locked hero for coins, or tells how many are missing.
		var menu = ViewsScene.Part(ViewNames.MENU);
		var enter = Part<EnterUnlockingButton>("EnterUnlocking", menu);
		// Pressing the button runs the EnterUnlocking component's Press.
		enter.gameObject.AddComponent<Button>().onClick.AddListener(enter.Press);
		var profit = enter.gameObject.AddComponent<ProfitButtonFade>();
		profit.group = enter.gameObject.AddComponent<CanvasGroup>();
		profit.label = Label("EnterUnlockingLabel", enter.transform, "");
		profit.aura = Scene.Add("EnterUnlockingAura", enter.transform);
		// Requires a ProfitDirector already in the scene; if FindObjectOfType finds none, this
		// line throws. The fade is added to that director's list of buttons.
		UnityEngine.Object.FindObjectOfType<ProfitDirector>().buttons.Add(profit);
		enter.button = profit;
		enter.allUnlockedTranslation = new TranslableString { value = "ALL HEROES UNLOCKED" };
		enter.newHeroTranslation = new TranslableString { value = "NEW HERO" };
		enter.cantUnlockText = Label("CantUnlockText", enter.transform, "COINS MISSING:").gameObject;
		// The missing-coins count is a child of the "COINS MISSING:" label, so deactivating that
		// label hides the count with it.
		var missing = Part<UnlockingPriceNeeded>("CoinsMissing", enter.cantUnlockText.transform);
		missing.txt = missing.gameObject.AddComponent<Text>();
		var moreCoins = ViewsScene.Part(ViewNames.MORE_COINS);
		Label("MoreCoinsText", moreCoins, "MORE COINS");
		Click("MoreCoinsClose", moreCoins, () => ViewSwitcher.Instance.Back());

		// HERO_UNPACK: the package bought for coins opens on a random locked hero, then hero select shows it.
		var unpackView = Part<HeroUnpackGuiAnimation>("HeroUnpack", ViewsScene.Part(ViewNames.HERO_UNPACK));
		unpackView.aura = Scene.Add("UnpackAura", unpackView.transform);
		unpackView.hero = Scene.Add("UnpackedHero", unpackView.transform);
		// The reveal animates the spine under the unpacked hero, switching from "idle" to "happy"
		// at its reveal moment, 0.5.
		var reveal = unpackView.hero.AddComponent<HeroRevealGuiAnimation>();
		reveal.graphic = Part<Spine.Unity.SkeletonGraphic>("UnpackSpine", unpackView.hero.transform);
		reveal.revealMoment = 0.5f;
		reveal.idle = "idle";
		reveal.happy = "happy";
		unpackView.fragments = Scene.Add("UnpackFragments", unpackView.transform);
		var fragment = unpackView.fragments.AddComponent<PackageFragmentAnimation>();
		fragment.image = Part<SVGImporter.SVGImage>("Fragment", fragment.transform);
		// The fragment animation gets a single asset and lasts half a second.
		fragment.assets = new List<SVGImporter.SVGAsset> { Svg("Fragment") };
		fragment.animationDuration = 0.5f;
		unpackView.cost = Label("UnpackCost", unpackView.transform, "");
		unpackView.svg = Part<SVGImporter.SVGImage>("Package", unpackView.transform);
		// The package shows the closed asset before the unpacking and the open one after.
		unpackView.packageBefore = new TranslableSvg { value = Svg("PackageClosed") };
		unpackView.packageAfter = new TranslableSvg { value = Svg("PackageOpen") };
		unpackView.unlockedText = Part<CanvasGroup>("UnpackedText", unpackView.transform);
		Label("UnpackedLabel", unpackView.unlockedText.transform, "NEW HERO!");
		unpackView.packTime = 1;
		unpackView.packDuration = 0.5f;
		unpackView.buttons = (RectTransform)Scene.Add("UnpackButtons", unpackView.transform, typeof(RectTransform)).transform;
		// The unpack and back buttons share the buttons rect, so the animation can move them
		// together.
		Click("UnpackButton", unpackView.buttons, unpackView.Unpack);
		Click("UnpackBack", unpackView.buttons, () => ViewSwitcher.Instance.Back());
	}

	// The hero displays that nothing else calls: the highlighted hero's goals and the hero count (HERO_SELECT),
	// random heads on the unpack button (MENU), the world and difficulty as a level opens and the steering bar's
	// look per hero level, shrunk while a movie moves the hero (PLATFORMER), the level-up that pauses the run.
	public static void BuildHeroDisplays() {
		// Same helper as in BuildHeroSelect, declared again because local functions don't cross
		// methods. Label here leaves the text empty.
		T Part<T>(string name, Transform parent) where T : Component => Scene.Add(name, parent, typeof(RectTransform), typeof(T)).GetComponent<T>();
		Text Label(string name, Transform parent) => Part<Text>(name, parent);
		var select = ViewsScene.Part(ViewNames.HERO_SELECT);
		var goals = Part<SelectedHeroAchievements>("SelectedHeroGoals", select);
		// Passing true also searches inactive children. Within HERO_SELECT's part this finds the
		// HeroCarousel that BuildHeroSelect made.
		goals.selectItem = select.GetComponentInChildren<SelectItem>(true);
		goals.achievementViews = new[] { AchievementView(goals.transform, "HeroGoal1"), AchievementView(goals.transform, "HeroGoal2"), AchievementView(goals.transform, "HeroGoal3") };
		// The hero goal panels skip the animations that the in-run popup and previews keep.
		foreach (var view in goals.achievementViews) view.doAnimations = false;
		goals.background = Part<SVGImporter.SVGImage>("GoalsBackground", goals.transform);
		goals.relic = Part<SVGImporter.SVGImage>("GoalsRelic", goals.transform);
		goals.text = Label("GoalsText", goals.transform);
		goals.completeToLvlUpTranslation = new TranslableString { value = "COMPLETE TO LEVEL UP" };
		goals.levelMaxTranslation = new TranslableString { value = "LEVEL MAX" };
		goals.emblemUnlockedTranslation = new TranslableString { value = "EMBLEM UNLOCKED" };
		goals.enabledTextColor = Color.white;
		goals.disabledTextColor = Color.gray;
		var count = Part<HeroCountDisplay>("HeroCount", select);
		count.heroCount = count.gameObject.AddComponent<Text>();

		// Transform.Find looks up the direct child named EnterUnlocking, made in BuildHeroSelect.
		// The random head is placed on that button.
		var head = Part<RandomHeadAnimation>("RandomHead", ViewsScene.Part(ViewNames.MENU).Find("EnterUnlocking"));
		head.headImage = head.gameObject.AddComponent<Image>();
		// The head updates every quarter second.
		head.updateRate = 0.25f;

		var platformer = ViewsScene.Part(ViewNames.PLATFORMER);
		var world = Part<StartLevelDisplay>("StartLevel", platformer);
		world.display = world.gameObject.AddComponent<Text>();
		world.worldTranslation = new TranslableString { value = "WORLD" };
		var difficulty = Part<StartDifficultyDisplay>("StartDifficulty", platformer);
		difficulty.display = difficulty.gameObject.AddComponent<Text>();
		difficulty.difficultyNames = new List<TranslableString>();
		// Difficulty names come from the same Enum.GetNames order as the stars, one translation
		// per name.
		foreach (string name in System.Enum.GetNames(typeof(HeroDifficulty))) difficulty.difficultyNames.Add(new TranslableString { value = name });

		var slider = Part<HeroSliderFlavorSet>("HeroSlider", platformer);
		slider.bar = Part<Image>("HeroSliderBar", slider.transform);
		slider.handle = Part<SVGImporter.SVGImage>("HeroSliderHandle", slider.transform);
		slider.bars = new Sprite[HeroData.maxLevel];
		// Bar i is named for level i + 1, so index 0 holds "SliderBar1".
		for (int i = 0; i < slider.bars.Length; i++) slider.bars[i] = new Sprite { name = "SliderBar" + (i + 1) };
		var fader = slider.gameObject.AddComponent<HeroSliderFaderSet>();
		// The fader scales the slider's own rect, with 1 as its normal scale.
		fader.fader = (RectTransform)slider.transform;
		fader.standardScale = 1;

		// The level-up shown by AchievementsInGameUpdate: LevelUpOk hides it again.
		var levelUp = UnityEngine.Object.FindObjectOfType<AchievementsInGameUpdate>().levelUpAnimation;
		// Components added to the inactive level-up object wait until it is shown before they
		// wake.
		var cheer = levelUp.AddComponent<HeroLevelUpGuiAnimationTimeScale>();
		cheer.skeleton = Part<Spine.Unity.SkeletonGraphic>("LevelUpHero", levelUp.transform);
		cheer.skeletonTransform = (RectTransform)cheer.skeleton.transform;
		cheer.levelUpTransform = (RectTransform)Label("LevelUpText", levelUp.transform).transform;
		cheer.levelUpTransform.GetComponent<Text>().text = "LEVEL UP!";
		cheer.idleAnim = "idle";
		cheer.hoorayAnim = "hooray";
		cheer.entryDuration = 0.5f;
		cheer.jumpDuration = 1;
		cheer.transitionMoment = 0.5f;
		// Both keys have tangent 1, equal to the slope between them, so the curve is a straight
		// line from (0,0) to (1,1); at 0.5 it gives 0.5.
		cheer.animationSmoothing = new AnimationCurve(new Keyframe(0, 0, 1, 1), new Keyframe(1, 1, 1, 1));
		// The OK button deactivates the whole level-up object, which hides the animation with it.
		Part<Button>("LevelUpOk", levelUp.transform).onClick.AddListener(() => levelUp.SetActive(false));
	}
}
