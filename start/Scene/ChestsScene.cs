// The scene's objects for issue 11 (blank art): RelicChests (three chests, for 1, 1 and 2 heroes at the top
// level, paying 100, 200 and 500) and the chest panel in the HERO_SELECT part (RelicChestCount, the medals,
// and the ChestProgressGroup with the progress bars, HeroesToChest and the unlock's key, chest, coins,
// moving medal and TV back); Gifts (the first gift at once, then 1 h, 2 h; 50, 100, 150 coins; doubling from
// the second gift), FreeGift with its confetti, the menu's FreeGiftButton and the FREE_GIFT part's
// FreeGiftView (GiftBox, then GiftPlate with DoubleGift, GiftAmount, NextFreeGift and FreeGiftExit).
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using SVGImporter;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the chest and free-gift objects from code, setting each component's fields as the scene
/// would serialize them. Build calls ViewsScene.Part, ProfitDirector.Instance and Camera.main, so
/// all three must be usable when it runs.
/// </summary>
public static class ChestsScene {
	public static void Build() {
		// A single Chests root holds the RelicChests and gift objects, while the panels hang under
		// view parts instead.
		var root = Scene.Add("Chests", null).transform;
		Chests(root);
		Gift(root);
	}

	static void Chests(Transform root) {
		// The int literals convert implicitly to ObscuredInt, so progresses and prizes keep their
		// values in that type.
		var chests = Scene.Add("RelicChests", root, typeof(RelicChests)).GetComponent<RelicChests>();
		// Each medal is an empty SVGAsset that carries only its name.
		chests.medals = new List<SVGAsset> { Svg("Medal1"), Svg("Medal2"), Svg("Medal3") };
		chests.chests = new List<string> { "WoodenChest", "GoldenChest" };
		chests.progresses = new List<ObscuredInt> { 1, 1, 2 };
		chests.prizes = new List<ObscuredInt> { 100, 200, 500 };
		// The analytics command is an empty CommandSet under the chests object, and nothing is
		// added to it here.
		chests.analyticsCommand = Scene.Add("ChestAnalytics", chests.transform, typeof(CommandSet)).GetComponent<CommandSet>();

		var panel = Part<RectTransform>("RelicChestPanel", ViewsScene.Part(ViewNames.HERO_SELECT));
		// The 800 by 600 size gives the panel's RectTransform children a parent rect to lay out
		// in.
		panel.sizeDelta = new Vector2(800, 600);
		var count = Part<RelicChestCountDisplay>("RelicChestCount", panel);
		// The Text sits on the same object as the display, so the count is drawn by
		// RelicChestCount itself.
		count.relicChestsText = count.gameObject.AddComponent<Text>();
		var medals = new RectTransform[3];
		// Each medal gets its index 0 to 2 and is stored in medals at that index, and the moving
		// medal later receives this array as its targets, so the order here is the order of those
		// targets.
		for (int i = 0; i < 3; i++) {
			var medal = Part<RelicChestMedal>("Medal" + (i + 1), panel);
			medal.svg = medal.gameObject.AddComponent<SVGImage>();
			medal.medalIndex = i;
			medal.revealTime = 2.5f;
			medals[i] = (RectTransform)medal.transform;
		}

		// Hidden once every chest is open.
		var progress = Part<RectTransform>("ChestProgressGroup", panel);
		// RelicChestUnlockedAll sits on the panel but is given the progress group as the object it
		// controls, so the panel itself stays.
		panel.gameObject.AddComponent<RelicChestUnlockedAll>().progress = progress.gameObject;
		// The two bars differ only in forNextChest, and their texts get the names ChestGoal and
		// ChestProgress, and NextChestGoal and NextChestProgress.
		Bar("Chest", progress, false);
		Bar("NextChest", progress, true);
		var toChest = Part<MultiHeroLevelsToChestDisplay>("HeroesToChest", progress);
		toChest.count = toChest.gameObject.AddComponent<Text>();
		toChest.image = Part<SVGImage>("HeroesToChestIcon", progress);

		// The key has to exist before the zoomed chest below, which keeps a reference to it.
		var key = Part<RelicChestKey>("ChestKey", progress);
		key.svg = key.gameObject.AddComponent<SVGImage>();
		key.myRect = (RectTransform)key.transform;
		// The key's canvas is the panel's RectTransform.
		key.canvas = panel;
		key.moveTime = 0.5f;
		key.rollTime = 0.5f;
		key.rolls = 2;
		// The open and closed art are two children of the zoomed rect, so the zoom can swap
		// between them.
		var zoom = Part<RelicChestMainChestZoom>("Chest", progress);
		zoom.toZoom = (RectTransform)zoom.transform;
		zoom.openChest = Part<SVGImage>("OpenChest", zoom.transform).gameObject;
		zoom.closedChest = Part<SVGImage>("ClosedChest", zoom.transform).gameObject;
		zoom.key = key;
		zoom.changeTime = 1.2f;
		zoom.zoomDelay = 1;
		zoom.punchAmount = 0.2f;
		zoom.punchDuration = 0.3f;
		zoom.doAnims = true;
		var coins = Part<RelicChestCoins>("ChestCoins", progress);
		coins.trans = (RectTransform)coins.transform;
		coins.coin = coins.gameObject.AddComponent<SVGImage>();
		// The prize text is a child of the coins object, while the coin image sits on the object
		// itself.
		coins.coinAmount = Part<Text>("ChestPrize", coins.transform);
		coins.delay = 1;
		coins.moveDuration = 0.5f;
		coins.stillTime = 0.5f;
		coins.punchDuration = 0.25f;
		coins.scaleDuration = 0.25f;
		coins.move = new Vector2(0, 100);
		var flyer = Part<RelicChestMovingMedal>("ChestMovingMedal", progress);
		flyer.trans = (RectTransform)flyer.transform;
		flyer.svg = flyer.gameObject.AddComponent<SVGImage>();
		flyer.move = new Vector2(0, 100);
		flyer.delay = 1;
		flyer.moveDuration = 0.5f;
		flyer.stillTime = 0.5f;
		flyer.moveTimeToMedal = 0.5f;
		// These are the three medal rects built in the loop above, in medal index order.
		flyer.medalPositions = medals;
		var tvBack = Part<RelicChestTvBack>("ChestTvBack", progress);
		// Only the back button gets a command, a BackCommand on its own object, and the empty
		// button's command is left unset.
		tvBack.backCommand = Part<AtvCommand>("ChestTvBackButton", tvBack.transform);
		tvBack.backCommand.command = tvBack.backCommand.gameObject.AddComponent<BackCommand>();
		tvBack.emptyCommand = Part<AtvCommand>("ChestTvEmptyButton", tvBack.transform);
		tvBack.backTime = 3;
	}

	// The progress to this chest (or, for the next one, its goal from 0).
	static void Bar(string name, Transform parent, bool forNextChest) {
		// For name Chest this makes ChestBar, ChestGoal and ChestProgress side by side under the
		// parent, and the fill Image goes on the bar object itself.
		var bar = Part<RelicChestProgressBar>(name + "Bar", parent);
		bar.forNextChest = forNextChest;
		bar.unlockGoal = Part<Text>(name + "Goal", parent);
		bar.unlockProgress = Part<Text>(name + "Progress", parent);
		bar.unlockProgressBar = bar.gameObject.AddComponent<Image>();
	}

	static void Gift(Transform root) {
		var gifts = Scene.Add("Gifts", root, typeof(Gifts)).GetComponent<Gifts>();
		// The float literals become ObscuredFloat and are seconds, and coins lines up with them by
		// index.
		gifts.timesInSeconds = new List<ObscuredFloat> { 0, 3600, 7200 };
		gifts.coins = new List<ObscuredInt> { 50, 100, 150 };
		gifts.timesTwoFrom = 1;
		// The h and m labels end with a space and the s label does not, so the three pieces can be
		// joined directly.
		gifts.hoursTranslation = new TranslableString { value = "h " };
		gifts.minutesTranslation = new TranslableString { value = "m " };
		gifts.secondsTranslation = new TranslableString { value = "s" };
		// FreeGift and FreeGiftCoins share one object, and freeGift points at that sibling
		// component.
		var gift = Scene.Add("FreeGift", root, typeof(FreeGift), typeof(FreeGiftCoins)).GetComponent<FreeGift>();
		gift.freeGift = gift.GetComponent<FreeGiftCoins>();
		gift.confetti = Scene.Add("Confetti", gift.transform, typeof(FreeGiftConfetti), typeof(ParticleSystem)).GetComponent<FreeGiftConfetti>();
		gift.confetti.particles = gift.confetti.GetComponent<ParticleSystem>();
		// Camera.main is read once here, so a camera tagged as main must already exist, or the
		// field is null.
		gift.confetti.attachedCamera = Camera.main;

		// The menu's button: the offer, or the time to the next one.
		var enter = Part<FreeGiftEnterButton>("FreeGiftButton", ViewsScene.Part(ViewNames.MENU));
		// The fade component, its CanvasGroup and its label and aura children are all on the
		// button or under it.
		var fade = enter.gameObject.AddComponent<ProfitButtonFade>();
		fade.group = enter.gameObject.AddComponent<CanvasGroup>();
		fade.label = Part<Text>("FreeGiftLabel", enter.transform);
		fade.aura = Part<RectTransform>("FreeGiftAura", enter.transform).gameObject;
		// The same fade is both registered with ProfitDirector and used as the enter button's
		// button.
		ProfitDirector.Instance.buttons.Add(fade);
		enter.button = fade;
		enter.freeGiftTranslation = new TranslableString { value = "FREE GIFT" };
		enter.inTranslation = new TranslableString { value = "IN " };
		// The Button is added last and its click goes to enter.Click.
		enter.gameObject.AddComponent<Button>().onClick.AddListener(enter.Click);

		// The gift view: the box opens itself, then the plate shows the amount, the wait and the exit.
		var view = Part<FreeGiftView>("FreeGiftView", ViewsScene.Part(ViewNames.FREE_GIFT));
		// The box is built inactive and the view holds it as gift, while the plate and its parts
		// are built active.
		view.giftAnimationTime = 2;
		var box = Part<GiftBoxView>("GiftBox", view.transform);
		box.lid = Part<RectTransform>("GiftLid", box.transform);
		box.box = Part<RectTransform>("GiftBottom", box.transform);
		box.coins = Part<RectTransform>("GiftCoins", box.transform);
		// The box's amount text sits under the coins rect, so it moves with the coins.
		var boxAmount = Part<FreeGiftGiftAmount>("GiftBoxAmount", box.coins);
		boxAmount.amount = boxAmount.gameObject.AddComponent<Text>();
		box.giftButton = box.gameObject.AddComponent<Button>();
		box.posStrength = 5;
		box.roationStrength = 5;
		box.vibrato = 10;
		box.randomness = 90;
		// Each sound holds one blank clip of the given length: 1 s, then 0.5 s, then 1.5 s.
		box.confetti = Sound(1);
		box.opening = Sound(0.5f);
		box.fanfares = Sound(1.5f);
		box.gameObject.SetActive(false);
		view.gift = box;
		view.plate = Part<FreeGiftPlateView>("GiftPlate", view.transform);
		view.doubleCoins = Part<DoubleCoinsGiftView>("DoubleGift", view.plate.transform);
		// The double-coins button calls view.DoubleClick and starts inactive.
		view.doubleCoins.gameObject.AddComponent<Button>().onClick.AddListener(view.DoubleClick);
		view.doubleCoins.gameObject.SetActive(false);
		view.amountlinger = Part<GiftAmountLinger>("GiftAmount", view.plate.transform);
		view.amountlinger.trans = (RectTransform)view.amountlinger.transform;
		view.amountlinger.freeGiftAmount = view.amountlinger.gameObject.AddComponent<Text>();
		// The display and the text it fills are siblings on the plate, not parent and child.
		Part<NextFreeGiftTimeDisplay>("NextFreeGift", view.plate.transform).nxtFreeGift = Part<Text>("NextFreeGiftTime", view.plate.transform);
		Part<Button>("FreeGiftExit", view.plate.transform).onClick.AddListener(view.ExitClick);
	}

	/// <summary>
	/// Every UI part gets a RectTransform along with T, and the method returns the T.
	/// </summary>
	static T Part<T>(string name, Transform parent) where T : Component =>
		Scene.Add(name, parent, typeof(RectTransform), typeof(T)).GetComponent<T>();

	static SVGAsset Svg(string name) {
		// An empty SVGAsset that only has a name, which is enough to tell the medals apart.
		var asset = ScriptableObject.CreateInstance<SVGAsset>();
		asset.name = name;
		return asset;
	}

	/// <summary>
	/// Pick on this SoundClip can only return its single clip, and volume 1 and loop false stay as
	/// SoundClip's defaults.
	/// </summary>
	static SoundClip Sound(float seconds) {
		var clip = ScriptableObject.CreateInstance<SoundClip>();
		clip.clips = new[] { new AudioClip { length = seconds } };
		return clip;
	}
}
