/*
 * Drives the hero-select chests and the free gift through TestScene.Do scripts of clicks and
 * waits, then checks the shown texts, the coin total, hero marks and gift state. Three of the
 * tests keep the string TestScene.Build returns and later pass it to Build again, which starts a
 * new scene over the same saved data, so what the first scene saved must come back. TopLevel and
 * NextGift change singleton state between those scripts, and every test ends by checking that
 * Debug.errors stayed empty.
 */
using System;
using System.Linq;
using SVGImporter;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ChestsTests {
	/// <summary>
	/// If GameObject.Find returns null, Text throws, so a Text check also proves the object was
	/// found; Active only asks whether Find returned something.
	/// </summary>
	static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;
	static bool Active(string name) => GameObject.Find(name) != null;
	/// <summary>
	/// global:: is needed because this property's own name Coins hides the Coins class inside
	/// ChestsTests; coinsTotal is cast to int for the integer asserts.
	/// </summary>
	static int Coins => (int)global::Coins.Instance.coinsTotal;

	// The first n heroes with every achievement done (the top level), read back by a new scene.
	static void TopLevel(string data, int n) {
		foreach (var hero in Heroes.Instance.heroes.Take(n)) {
			foreach (var a in hero.achievements.achievements) a.completed = true;
			// Each hero is saved before the rebuild below, so the new scene loads them with all
			// achievements done.
			hero.Save();
		}
		TestScene.Build(data);
	}

	/// <summary>
	/// Leaving hero select and entering it again with 3 s to spare lets the next chest run its
	/// unlock; in the second test each call opens one chest.
	/// </summary>
	static void OpenChests() => TestScene.Do("click HeroSelectBack", "wait 1", "click EnterHeroSelect", "wait 3");

	/// <summary>
	/// Before any hero is done, the first chest shows 0/1 with its prize hidden; one top-level hero
	/// then fills it. The prize text shows at 1 s, but the 100 coins arrive only by 3 s, and the
	/// hero is marked with relic 0. Rebuilding over data keeps the coins, the 1/3 count and the
	/// mark, and HeroesToChest drops back to 0/1 because the marked hero is no longer counted.
	/// </summary>
	[Fact]
	public void AFullChestPlaysItsUnlockPaysMarksTheHeroAndSavesTheCount() {
		string data = TestScene.Build();
		TestScene.Do("wait 0.1", "click EnterHeroSelect", "wait 3");
		Assert.Equal(0, Coins);
		Assert.Equal("0/1", Text("ChestProgress"));
		Assert.Equal("0/3", Text("RelicChestCount"));
		Assert.False(GameObject.Find("ChestPrize").GetComponent<Text>().enabled);
		Assert.True(Active("ClosedChest"));

		TopLevel(data, 1);
		TestScene.Do("wait 0.1", "click EnterHeroSelect", "wait 1");
		Assert.Equal("1/1", Text("HeroesToChest"));
		Assert.Equal("100", Text("ChestPrize"));
		Assert.Equal(0, Coins);
		TestScene.Do("wait 2");
		Assert.Equal(100, Coins);
		// A markedRelic of 0 is the first chest's mark; the next test shows -1 for heroes with no
		// mark.
		Assert.Equal(0, (int)Heroes.Instance.heroes[0].markedRelic);
		Assert.Equal("1/3", Text("RelicChestCount"));
		Assert.True(GameObject.Find("Medal1").GetComponent<SVGImage>().enabled);
		Assert.False(GameObject.Find("ChestKey").GetComponent<SVGImage>().enabled);
		Assert.True(Active("OpenChest"));

		TestScene.Build(data);
		TestScene.Do("wait 0.1", "click EnterHeroSelect", "wait 3");
		Assert.Equal(100, Coins);
		Assert.Equal("1/3", Text("RelicChestCount"));
		Assert.Equal("0/1", Text("HeroesToChest"));
		Assert.Equal(0, (int)Heroes.Instance.heroes[0].markedRelic);
		Assert.Empty(Debug.errors);
	}

	/// <summary>
	/// With four heroes done, the first chest takes hero 0 only. The two OpenChests calls give
	/// marks 1, 2 and 2, so the third chest took two heroes, and the total reaches 800 coins with
	/// 3/3 chests. A third call finds no chest left: the progress group hides, Medal3 shows and no
	/// coins are added.
	/// </summary>
	[Fact]
	public void EachChestTakesOnlyItsGoalOfHeroesAndTheProgressHidesOnceAllAreOpen() {
		string data = TestScene.Build();
		TopLevel(data, 4);
		TestScene.Do("wait 0.1", "click EnterHeroSelect", "wait 0.5");
		// Four heroes wait, but the first chest's goal caps the progress at 1.
		Assert.Equal("1/1", Text("ChestProgress"));
		TestScene.Do("wait 2.5");
		Assert.Equal(new[] { 0, -1, -1, -1 }, Heroes.Instance.heroes.Select(h => (int)h.markedRelic));
		OpenChests();
		OpenChests();
		Assert.Equal(new[] { 0, 1, 2, 2 }, Heroes.Instance.heroes.Select(h => (int)h.markedRelic));
		Assert.Equal(800, Coins);
		Assert.Equal("3/3", Text("RelicChestCount"));

		OpenChests();
		Assert.False(Active("ChestProgressGroup"));
		Assert.True(GameObject.Find("Medal3").GetComponent<SVGImage>().enabled);
		Assert.Equal(800, Coins);
		Assert.Empty(Debug.errors);
	}

	/// <summary>
	/// Under the th-TH culture, the saved gift time must still come back within the next hour after
	/// the rebuild. The first gift pays 50, holds the FREE_GIFT view with blockView set until
	/// FreeGiftExit, and offers no DoubleGift. Back on the menu, the label reads "IN 59m " with the
	/// aura off, and clicking the button before the gift is due leaves the view on MENU.
	/// </summary>
	[Fact]
	public void TheFreeGiftOpensPaysAndSavesTheNextWait() {
		string data = TestScene.Build();
		// On a device whose calendar counts the years otherwise.
		var culture = System.Globalization.CultureInfo.CurrentCulture;
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("th-TH");
		TestScene.Do("wait 0.1");
		Assert.Equal("FREE GIFT", Text("FreeGiftLabel"));
		Assert.True(Active("FreeGiftAura"));
		TestScene.Do("click FreeGiftButton", "wait 0.5");
		Assert.Equal("50", Text("GiftBoxAmount"));
		TestScene.Do("wait 1");
		Assert.Equal(50, Coins);
		Assert.Equal(ViewNames.FREE_GIFT, ViewSwitcher.Instance.ActiveView());
		Assert.True(ViewSwitcher.Instance.blockView);
		TestScene.Do("wait 2");
		Assert.Equal("50", Text("GiftAmount"));
		Assert.Equal("59m ", Text("NextFreeGiftTime"));
		Assert.False(Active("DoubleGift"));
		TestScene.Do("click FreeGiftExit", "wait 0.5");
		Assert.Equal(ViewNames.MENU, ViewSwitcher.Instance.ActiveView());
		Assert.Equal("IN 59m ", Text("FreeGiftLabel"));
		Assert.False(Active("FreeGiftAura"));
		TestScene.Do("click FreeGiftButton", "wait 0.5");
		Assert.Equal(ViewNames.MENU, ViewSwitcher.Instance.ActiveView());

		TestScene.Build(data);
		TestScene.Do("wait 0.1");
		Assert.Equal(1, (int)Gifts.Instance.giftIndex);
		Assert.Equal("IN 59m ", Text("FreeGiftLabel"));
		Assert.InRange(Gifts.Instance.giftTime, DateTime.Now, DateTime.Now.AddHours(1));
		// The prior culture is restored only after the rebuilt scene has read the saved gift time.
		System.Globalization.CultureInfo.CurrentCulture = culture;
		Assert.Equal(50, Coins);
		Assert.Empty(Debug.errors);
	}

	// Leaves the gift view, makes the next gift due now and opens it; the plate is up when this returns.
	static void NextGift(bool adReady) {
		// The ad readiness and a giftTime one second in the past are both set before
		// FreeGiftButton is clicked, so the opened gift is due and sees the chosen readiness; the
		// 3.5 s wait lets the plate and its payment finish.
		TestScene.Do("click FreeGiftExit", "wait 0.5");
		Ads.Instance.incentAvailable = adReady;
		Gifts.Instance.giftTime = DateTime.Now.AddSeconds(-1);
		TestScene.Do("click FreeGiftButton", "wait 3.5");
	}

	/// <summary>
	/// The first gift never offers doubling, even with an ad ready. The second gift pays 100 (from
	/// 50 to 150) with a 1h 59m wait, and DoubleGift adds another 100, showing 200; calling
	/// DoubleGiftPrize again pays nothing. The third and fourth gifts add 300 between them, from
	/// 250 to 550.
	/// </summary>
	[Fact]
	public void FromTheSecondGiftAnAdOffersToDoubleThePrizeOnce() {
		TestScene.Build();
		Ads.Instance.incentAvailable = true;
		TestScene.Do("wait 0.1", "click FreeGiftButton", "wait 3.5");
		Assert.False(Active("DoubleGift"));
		NextGift(true);
		Assert.Equal(150, Coins);
		Assert.Equal("1h 59m ", Text("NextFreeGiftTime"));
		TestScene.Do("click DoubleGift", "wait 1");
		Assert.Equal(250, Coins);
		Assert.Equal("200", Text("GiftAmount"));
		Assert.False(Active("DoubleGift"));
		Gifts.Instance.DoubleGiftPrize();
		Assert.Equal(250, Coins);

		// The next offer is shown whole again; an offer left unused goes once no ad is ready.
		NextGift(true);
		Assert.Equal(Vector3.one, GameObject.Find("DoubleGift").transform.localScale);
		NextGift(false);
		Assert.False(Active("DoubleGift"));
		Assert.Equal(550, Coins);
		Assert.Empty(Debug.errors);
	}
}
