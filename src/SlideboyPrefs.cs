/*
 * Static properties over PlayerPrefs, each under a key spelled as its own name; nothing is cached,
 * so every get reads the store and every set writes it, and a key never written reads as 0 or
 * false.
 */
using UnityEngine;

/// <summary>
/// The player's saved numbers and flags; every read and write goes straight to PlayerPrefs.
/// </summary>
public static class SlideboyPrefs
{
	/// <summary>
	/// A compound update such as coins += 5 is a get then a set: stored 10 is read and 15 is
	/// written.
	/// </summary>
	public static int coins {
		get { return PlayerPrefs.GetInt ("coins", 0); }
		set { PlayerPrefs.SetInt ("coins", value); }
	}

	public static int best {
		get { return PlayerPrefs.GetInt ("best", 0); }
		set { PlayerPrefs.SetInt ("best", value); }
	}

	public static int last {
		get { return PlayerPrefs.GetInt ("last", 0); }
		set { PlayerPrefs.SetInt ("last", value); }
	}

	/// <summary>
	/// Changing any key string here makes the value saved under the old key read as the default 0.
	/// </summary>
	public static int lastHero {
		get { return PlayerPrefs.GetInt ("lastHero", 0); }
		set { PlayerPrefs.SetInt ("lastHero", value); }
	}

	public static int topLevel {
		get { return PlayerPrefs.GetInt ("topLevel", 0); }
		set { PlayerPrefs.SetInt ("topLevel", value); }
	}

	public static int totalMeters {
		get { return PlayerPrefs.GetInt ("totalMeters", 0); }
		set { PlayerPrefs.SetInt ("totalMeters", value); }
	}

	public static int timesPlayed {
		get { return PlayerPrefs.GetInt ("timesPlayed", 0); }
		set { PlayerPrefs.SetInt ("timesPlayed", value); }
	}

	/// <summary>
	/// Bools are kept as ints: true writes 1, false writes 0, and any stored value other than 1
	/// reads false.
	/// </summary>
	public static bool passedTutorialLevel {
		get { return PlayerPrefs.GetInt ("passedTutorialLevel", 0) == 1; }
		set { PlayerPrefs.SetInt ("passedTutorialLevel", value ? 1 : 0); }
	}

	public static bool unpackedHero {
		get { return PlayerPrefs.GetInt ("unpackedHero", 0) == 1; }
		set { PlayerPrefs.SetInt ("unpackedHero", value ? 1 : 0); }
	}

	/// <summary>
	/// The tutorial counters are plain ints with the same default of 0 until first written.
	/// </summary>
	public static int tutorialsShownJumping {
		get { return PlayerPrefs.GetInt ("tutorialsShownJumping", 0); }
		set { PlayerPrefs.SetInt ("tutorialsShownJumping", value); }
	}

	public static int tutorialsShownWalking {
		get { return PlayerPrefs.GetInt ("tutorialsShownWalking", 0); }
		set { PlayerPrefs.SetInt ("tutorialsShownWalking", value); }
	}

	public static int tutorialsShownWallJumping {
		get { return PlayerPrefs.GetInt ("tutorialsShownWallJumping", 0); }
		set { PlayerPrefs.SetInt ("tutorialsShownWallJumping", value); }
	}

	public static int tutorialsShownSliding {
		get { return PlayerPrefs.GetInt ("tutorialsShownSliding", 0); }
		set { PlayerPrefs.SetInt ("tutorialsShownSliding", value); }
	}

	public static int tutorialsShownEnemyKill {
		get { return PlayerPrefs.GetInt ("tutorialsShownEnemyKill", 0); }
		set { PlayerPrefs.SetInt ("tutorialsShownEnemyKill", value); }
	}
}
