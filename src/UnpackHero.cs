using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;

public class UnpackHero : SingletonBehaviour<UnpackHero>
{
    // This stores the amount of coins that a Hero will cost
	public ObscuredInt unpackCost;

    // The 'unpackedHero' used to communicate with other aspects of the game
	public HeroData unpackedHero;

    // The command that will do things when a Hero has been previously unpacked
	public Command heroUnpackCommand;

    // Check if player can even afford an unpack, rule out if not
	public int CanUnpack()
	{
		// This returns the int from Coins.CanPay unchanged, so its sign and meaning are those of
		// Coins.
		return Coins.Instance.CanPay (unpackCost);
	}

    // Make sure there is a Hero to unpack to reveal
	public bool HasLockedHeroes()
	{
		return GetLockedHeroes ().Any ();
	}

    // The actual unpacking of a Hero
	public void Unpack()
	{
		// Pay gates the whole unlock. If it fails, nothing is flagged or unlocked.
		if (Coins.Instance.Pay (unpackCost))
        {
			// This flag is set before UnlockRandom, so it is true even when no locked hero
			// qualifies and the coins are still spent.
			SlideboyPrefs.unpackedHero = true;
			UnlockRandom ();
		}
	}

    // This will be the complicated aspect of the unpacking
	void UnlockRandom()
	{
        // Get the list of locked Heros first
		List<HeroData> lockedHeroes = GetLockedHeroes ();

        // If none, Abort
		if (!lockedHeroes.Any ())
			return;

        // Shuffle the locked Heroes by a random value and take the first one
		unpackedHero = lockedHeroes.OrderBy (hero => Random.value).First ();

        // Unlock that Hero
		unpackedHero.Unlock ();

        // Highlight the Hero in the menu (to draw attention when select it)
		HeroSelect.Instance.SetHighlighted (unpackedHero, true);

        // Execute the command after the whole unpacking has been done and there is 'unpackedHero' for the Commands to use
		heroUnpackCommand.Execute ();
	}

    // The method to get a list of Heroes that are not unlocked
	List<HeroData> GetLockedHeroes()
	{
		// A hero must be locked and also pass the lottery tier rule for the current unlock count.
		// An empty result means nothing can be won.
		return Heroes.Instance.heroes.Where (hero => hero.IsLocked () && UnpackedHeroesLotteryRule (hero)).ToList ();
	}

    // Limit which Heroes can be won based on how many Heroes are already unlocked
	bool UnpackedHeroesLotteryRule(HeroData h)
	{
		// The tier depends on the unlock count at call time. It is recomputed for every hero
		// checked.
		int unlocks = Heroes.Instance.GetUnlockedHeroesCount ();
		// With 0 to 4 unlocked, only heroes with offset 0 to 2 can be won. Each band of four more
		// unlocks raises the cap by one, and past 16 every locked hero qualifies.
		if (unlocks <= 4) {
			return h.levelFlavorOffset < 3 && !h.LikeUnlocks ();
		} else if (unlocks <= 8) {
			return h.levelFlavorOffset < 4 && !h.LikeUnlocks ();
		} else if (unlocks <= 12) {
			return h.levelFlavorOffset < 5 && !h.LikeUnlocks ();
		} else if (unlocks <= 16) {
			return h.levelFlavorOffset < 6 && !h.LikeUnlocks ();
		} else {
			return true;
		}
	}
}
