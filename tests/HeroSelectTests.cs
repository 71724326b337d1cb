/*
 * Drives the hero select screen of a built test scene through scripted steps and checks the
 * carousel, the widgets that follow the highlighted hero, purchasing and like unlocking, coin
 * unpacking, the special offer, the hero grid and game-over reporting. Each test starts from
 * TestScene.Build, then passes string steps to TestScene.Do: clicks, pointer down, drag and up on
 * a named object, key presses and waits. Results are read back through the scene's singletons and
 * named GameObjects. OpenHeroSelect is the shared entry: it builds the scene, enters hero select
 * and flicks the carousel a given number of cards. Printed captures console output so tests can
 * match the game's log lines.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class HeroSelectTests {
	/// <summary>
	/// Looks a component up by type through Unity's scene search, so each test reads whichever
	/// instance the built scene holds.
	/// </summary>
	static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
	/// <summary>
	/// Resolves the hero under the carousel's highlight: SelectItem holds the highlighted card, and
	/// HeroSelect maps that card's transform back to its HeroData, so tests compare heroes rather
	/// than card objects.
	/// </summary>
	static HeroData Highlighted() => HeroSelect.Instance.HeroForListItem(Find<SelectItem>().highlightedItem.transform);
	/// <summary>
	/// Looks a hero up by display name; First throws if no hero has that name, so a misspelt name
	/// fails the test at once rather than comparing against null.
	/// </summary>
	static HeroData Hero(string name) => Heroes.Instance.heroes.First(h => h.GetName() == name);
	static ViewNames View() => ViewSwitcher.Instance.ActiveView();

	// Hero select (heroes Scout, Ranger, Monk that is bought, Pirate that a like unlocks), scrolled on by
	// `steps` cards, a short flick each.
	static void OpenHeroSelect(int steps = 0) {
		TestScene.Build();
		TestScene.Do("wait 1", "click EnterHeroSelect", "wait 1");
		// A press at 0.5, a drag to 0.3 and a release make one short flick, and the three-second
		// wait gives the carousel time to come to rest before the next one.
		for (int i = 0; i < steps; i++)
			TestScene.Do("down HeroCarousel 0.5", "drag HeroCarousel 0.3", "up HeroCarousel", "wait 3");
	}

	// What the game prints while the lines run (after the game over view is opened, if asked).
	static string Printed(bool gameOver, params string[] lines) {
		// The current writer is kept so it can be put back in the finally block; without that, a
		// failing step would leave every later test writing into this StringWriter.
		var output = Console.Out;
		var printed = new StringWriter();
		Console.SetOut(printed);
		try {
			// End(true) opens the game-over view before the lines run, so prints made while that
			// view reports the run are captured too.
			if (gameOver) EndGame.Instance.End(true);
			TestScene.Do(lines);
		} finally { Console.SetOut(output); }
		return printed.ToString();
	}

	[Fact]
	public void ScrollingTheCarouselHighlightsAHeroAndPlayPlaysIt() {
		OpenHeroSelect();
		// With no flick, the carousel opens on the first hero.
		Assert.Equal(Hero("Scout"), Highlighted());
		// One short flick moves the highlight one card on, from Scout to Ranger.
		TestScene.Do("down HeroCarousel 0.5", "drag HeroCarousel 0.3", "up HeroCarousel", "wait 3");
		Assert.Equal(Hero("Ranger"), Highlighted());
		var stars = Find<HeroSelectDifficultyHighlightedHero>();
		// Sprite names carry the state: the star graphic is named Stars plus the hero's difficulty
		// and the button ButtonPlay for an unlocked hero, while the locked Monk shows
		// StarsDisabled and ButtonPay.
		Assert.Equal("Stars" + HeroDifficulty.EASY, stars.starzDisplay.vectorGraphics.name);
		Assert.Equal("ButtonPlay", Find<HeroSelectButtonHighlightedHero>().image.vectorGraphics.name);

		// Clicking the highlighted card's button makes that hero current and switches to the
		// platformer view.
		TestScene.Do("click HeroButton", "wait 1");
		Assert.Equal(Hero("Ranger"), Heroes.Instance.current);
		Assert.Equal(ViewNames.PLATFORMER, View());
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void ArrowsHideAtTheEndsOfTheCarousel() {
		OpenHeroSelect();
		var arrows = Find<HeroSelectArrowDisplayHighlightHero>();
		// The arrows are hidden by collapsing their y scale to 0 rather than by deactivating them:
		// on the first card only the right arrow shows.
		Assert.Equal(0, arrows.leftArrow.localScale.y);
		Assert.Equal(1, arrows.rightArrow.localScale.y);
		// A long flick from 0.9 to 0.1 carries the carousel to its last card, Pirate, where the
		// arrows swap.
		TestScene.Do("down HeroCarousel 0.9", "drag HeroCarousel 0.1", "up HeroCarousel", "wait 3");
		Assert.Equal(Hero("Pirate"), Highlighted());
		Assert.Equal(1, arrows.leftArrow.localScale.y);
		Assert.Equal(0, arrows.rightArrow.localScale.y);
	}

	[Fact]
	public void ABoughtHeroStaysLockedWhileBillingAnswersUnpaid() {
		// Two flicks reach Monk, the third hero, which is locked and sold for money.
		OpenHeroSelect(2);
		var monk = Hero("Monk");
		Assert.Equal(monk, Highlighted());
		var button = Find<HeroSelectButtonHighlightedHero>();
		Assert.Equal("ButtonPay", button.image.vectorGraphics.name);
		Assert.True(button.buttonText.enabled);
		// The price is written on the pay button, unlike the like button, whose text is disabled.
		Assert.Equal("$0.99", button.buttonText.text);
		Assert.Equal("StarsDisabled" + HeroDifficulty.NORMAL, Find<HeroSelectDifficultyHighlightedHero>().starzDisplay.vectorGraphics.name);

		// The test billing answers not paid, so the click only prints, and the hero stays locked
		// with its padlock showing.
		Assert.Contains("Purchasing: character 2 not paid", Printed(false, "click HeroButton", "wait 1"));
		Assert.True(monk.IsLocked());
		Assert.True(GameObject.Find("Hero Item: Monk").GetComponent<HeroCarouselItemView>().padlocks[0].activeSelf);
		// The hero being bought is highlighted once when hero select is entered again.
		Assert.Equal(2, HeroSelect.Instance.GetHighlightedIndex());
		// Read a second time, the index has been used up and is back to 0.
		Assert.Equal(0, HeroSelect.Instance.GetHighlightedIndex());

		// Buy-all is refused the same way, so only Scout and Ranger stay unlocked.
		Assert.Contains("Purchasing: all characters not paid", Printed(false, "click BuyAllButton", "wait 1"));
		Assert.Equal(2, Heroes.Instance.GetUnlockedHeroesCount());
	}

	[Fact]
	public void BuyAllShowsOnlyForLockedHeroes() {
		OpenHeroSelect(1);
		// One flick highlights the unlocked Ranger, where there is no buy-all button;
		// GameObject.Find returns null for an absent or inactive object.
		Assert.Null(GameObject.Find("BuyAllButton"));
		TestScene.Do("down HeroCarousel 0.5", "drag HeroCarousel 0.3", "up HeroCarousel", "wait 3");
		// The next flick reaches the bought Monk, and the button appears.
		Assert.NotNull(GameObject.Find("BuyAllButton"));
	}

	[Fact]
	public void ALikeUnlocksTheHeroASecondAfterThePageOpens() {
		// Three flicks reach Pirate, the hero a like unlocks.
		OpenHeroSelect(3);
		var pirate = Hero("Pirate");
		var button = Find<HeroSelectButtonHighlightedHero>();
		Assert.Equal("ButtonLike", button.image.vectorGraphics.name);
		Assert.False(button.buttonText.enabled);

		// Half a second after the click the hero is still locked; it unlocks only after the
		// further wait carries past the one-second delay.
		Assert.Contains("ShowFacebook: page opened", Printed(false, "click HeroButton", "wait 0.5"));
		Assert.True(pirate.IsLocked());
		TestScene.Do("wait 1");
		Assert.False(pirate.IsLocked());
		// The unlocked hero is queued in toHighlight for the next entry to hero select.
		Assert.Equal(pirate, HeroSelect.Instance.toHighlight);
		// Hero select is entered again, so the hero's card drops its padlock.
		Assert.Equal(ViewNames.HERO_SELECT, View());
		Assert.False(GameObject.Find("Hero Item: Pirate").GetComponent<HeroCarouselItemView>().padlocks[0].activeSelf);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void UnlockHighlightedHeroUnlocksALikedHeroAfterASecond() {
		OpenHeroSelect(3);
		// UnlockHighlightedHero is attached by hand, with its SelectItem and SVGImage set, so the
		// test can call Unlock directly instead of through a click.
		var unlock = Find<HeroSelectButtonHighlightedHero>().gameObject.AddComponent<UnlockHighlightedHero>();
		unlock.selectItem = Find<SelectItem>();
		unlock.svg = unlock.gameObject.AddComponent<SVGImporter.SVGImage>();
		// The short wait lets the added components run Unity's Start, which happens on a later
		// frame, before Unlock is called.
		TestScene.Do("wait 0.1");
		unlock.Unlock();
		Assert.True(Hero("Pirate").IsLocked());
		// The 1.1 s wait covers the one-second delay with a small margin.
		TestScene.Do("wait 1.1");
		Assert.False(Hero("Pirate").IsLocked());
		// A drag leaves nothing highlighted.
		TestScene.Do("down HeroCarousel 0.5", "drag HeroCarousel 0.3", "wait 0.1", "up HeroCarousel");
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void UnpackingForCoinsUnlocksALockedHeroAndHighlightsIt() {
		OpenHeroSelect();
		// Back to the menu, coins added, then the unpack view entered.
		TestScene.Do("click HeroSelectBack", "click AddCoins", "wait 1", "click EnterUnlocking", "wait 1");
		Assert.Equal(ViewNames.HERO_UNPACK, View());
		// The unpack costs 100 coins.
		Assert.Equal("100", GameObject.Find("UnpackCost").GetComponent<UnityEngine.UI.Text>().text);
		var buttons = Find<HeroUnpackGuiAnimation>().buttons;
		var place = buttons.anchoredPosition;
		TestScene.Do("click UnpackButton", "wait 0.1");
		// With two heroes owned only the cheap-level heroes that are bought can be won: the Monk.
		Assert.False(Hero("Monk").IsLocked());
		// CanPay returns the coins held minus the cost, so CanPay(0) is the balance: the 100 coins
		// AddCoins gave were all spent on the unpack.
		Assert.Equal(0, Coins.Instance.CanPay(0));
		Assert.True(SlideboyPrefs.unpackedHero);
		// After three seconds the unpack view hands back to hero select, with the won hero
		// highlighted and its padlock gone.
		TestScene.Do("wait 3");
		Assert.Equal(ViewNames.HERO_SELECT, View());
		Assert.Equal(Hero("Monk"), Highlighted());
		Assert.False(GameObject.Find("Hero Item: Monk").GetComponent<HeroCarouselItemView>().padlocks[0].activeSelf);
		// The switcher's token count is back to 0 once the automatic return is done.
		Assert.Equal(0, ViewSwitcher.Instance.viewSwitchTokens);
		// The unpack view, entered again, has its buttons back in place.
		TestScene.Do("click HeroSelectBack", "click AddCoins", "wait 1", "click EnterUnlocking", "wait 1");
		// The buttons' anchored position equals the one read before the unpack.
		Assert.Equal(place, buttons.anchoredPosition);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void UnpackingIsRefusedWithTooFewCoins() {
		TestScene.Build();
		TestScene.Do("wait 1");
		// With no coins, the menu shows 100 missing, the full unpack cost.
		Assert.Equal("100", GameObject.Find("CoinsMissing").GetComponent<UnityEngine.UI.Text>().text);
		TestScene.Do("click EnterUnlocking", "wait 1");
		// Entering unlocking without enough coins leads to the more-coins view instead.
		Assert.Equal(ViewNames.MORE_COINS, View());
		// The unpack view is forced so that the unpack button itself is tried with no coins; it
		// must leave the view, the unlocked count and the unpacked flag unchanged.
		ViewSwitcher.Instance.SwitchView(ViewNames.HERO_UNPACK);
		TestScene.Do("wait 1", "click UnpackButton", "wait 3");
		Assert.Equal(ViewNames.HERO_UNPACK, View());
		Assert.Equal(2, Heroes.Instance.GetUnlockedHeroesCount());
		Assert.False(SlideboyPrefs.unpackedHero);
	}

	[Fact]
	public void TheSpecialOfferOpensAfterSomeHighlights() {
		OpenHeroSelect();
		var trigger = Find<SpecialOfferTriggerHighlightHero>();
		// Flicks stop as soon as the offer opens, with at most 12 tries; i % 6 < 3 gives three
		// drags to 0.3, then three to 0.7, and the pattern repeats.
		for (int i = 0; i < 12 && View() != ViewNames.SPECIAL_OFFER; i++)
			TestScene.Do("down HeroCarousel 0.5", i % 6 < 3 ? "drag HeroCarousel 0.3" : "drag HeroCarousel 0.7", "up HeroCarousel", "wait 3");
		Assert.Equal(ViewNames.SPECIAL_OFFER, View());
		// The trigger's count when it fired lies between minScrolls and maxScrolls - 1, both
		// inclusive.
		Assert.InRange(trigger.count, trigger.minScrolls, trigger.maxScrolls - 1);
	}

	[Fact]
	public void TheRunsRecordsAreReportedOnlyWhenBeaten() {
		TestScene.Build();
		TestScene.Do("wait 1");
		// Level 3 and 42 meters make up the run that game over reports.
		Levels.Instance.currentLevel = 3;
		Levels.Instance.metersRanInThisLevel = 42;
		string printed = Printed(true, "wait 1");
		// The first run reports 42 as both the total distance and the top run, and level
		// achievement 2, one below current level 3; the run achievement must appear exactly once.
		Assert.Contains("SocialLocalUpdater: runventure_total_distance 42", printed);
		Assert.Single(printed.Split('\n'), line => line.StartsWith("Community: run achievement 42"));
		Assert.Contains("SocialLocalUpdater: runventure_top_run 42", printed);
		Assert.Contains("Community: level achievement 2", printed);
		Assert.Contains("SocialLocalUpdater: runventure_level_max 3", printed);

		// The second, shorter run at level 2 adds to the total (42 + 10 = 52) and reports its own
		// achievements, but beats neither the top run of 42 nor the top level of 3, so neither of
		// those is reported.
		TestScene.Do("click GameOverOk", "wait 1");
		Levels.Instance.currentLevel = 2;
		Levels.Instance.metersRanInThisLevel = 10;
		printed = Printed(true, "wait 1");
		Assert.Contains("SocialLocalUpdater: runventure_total_distance 52", printed);
		Assert.Contains("Community: run achievement 10", printed);
		Assert.Contains("Community: level achievement 1", printed);
		Assert.DoesNotContain("runventure_top_run", printed);
		Assert.DoesNotContain("runventure_level_max", printed);
	}

	[Fact]
	public void PickingAHeroInTheGridHighlightsItOnceInTheCarousel() {
		OpenHeroSelect();
		// Cells follow hero order from 0, so GridCell2 is the locked Monk, GridCell1 the unlocked
		// Ranger, and GridCell4, past the four heroes, has its container hidden.
		TestScene.Do("click HeroGridButton", "wait 1");
		Assert.Equal(ViewNames.HERO_GRID, View());
		Assert.True(GameObject.Find("GridCell2").GetComponent<MultiHeroItemView>().padlock.activeSelf);
		Assert.False(GameObject.Find("GridCell1").GetComponent<MultiHeroItemView>().padlock.activeSelf);
		Assert.False(GameObject.Find("GridCell4").GetComponent<MultiHeroItemView>().container.activeSelf);
		TestScene.Do("click GridCell2", "wait 1");
		Assert.Equal(ViewNames.HERO_SELECT, View());
		Assert.Equal(Hero("Monk"), Highlighted());
		// Leaving the grid by its back button without a pick puts the carousel back on Scout, so
		// the earlier pick was highlighted only once.
		TestScene.Do("click HeroGridButton", "wait 1", "click HeroGridBack", "wait 1");
		Assert.Equal(Hero("Scout"), Highlighted());
	}
}
