/*
 * Singleton that holds the coin totals and the coins active in the scene, with the totals stored
 * in anti-cheat obscured types. A session starts with StartCoins, clears coins between levels with
 * NextLevelCoins and ends with EndCoins, which saves the total. Coin views add and remove
 * themselves through Register and Unregister as they are enabled and disabled. Travel paths for
 * bonus coins are read once in Awake from this object's grandchildren.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;

public class Coins : SingletonBehaviour<Coins> 
{
	[Header("State")]
	public ObscuredBool coinsEnabled;
	public ObscuredInt coinsTotal;
	public ObscuredInt coinsInSession;
	public ObscuredInt coinsFromIngameAchievements;
	/// <summary>
	/// Grows with each Register, so it counts every coin enabled this session, bonus coins
	/// included.
	/// </summary>
	public ObscuredInt coinsPossibleInSession;
	
	public List<CoinView> activeCoins;
	/// <summary>
	/// One list per child of this object, holding that child's children's local positions in order.
	/// </summary>
	public List<List<Vector3>> coinPaths;
	
	/// <summary>
	/// Adds to the total and session count but does not save; the total is saved by AddCoins, Pay
	/// or EndCoins.
	/// </summary>
	public void Collect(CoinView c, int amount = 1)
	{
		coinsTotal += amount;
		coinsInSession += amount;
		
		if (c != null) c.Disappear();
	}
	
	public void AddCoins(int amount, bool from_ingame_achievement = false)
	{
		if (from_ingame_achievement) coinsFromIngameAchievements += amount;
		coinsTotal += amount;
		SaveCoins();
	}
	
	/// <summary>
	/// Returns the balance left after paying; e.g. total 50 and amount 70 gives -20, which Pay
	/// treats as unaffordable, leaving the total unchanged.
	/// </summary>
	public int CanPay(int amount)
	{
		return coinsTotal - amount;
	}
	
	public bool Pay(int amount)
	{
		if (CanPay(amount) < 0) return false;
		
		coinsTotal -= amount;
		SaveCoins();
		return true;
	}

    public void StartCoins(bool fromContinue = false)
	{
		// A continued run keeps the coins already earned in the session.
		if (!fromContinue) {
			coinsFromIngameAchievements = 0;
			coinsInSession = 0;
		}
		
		coinsPossibleInSession = 0;
		activeCoins.Clear();
		coinsEnabled = true;
	}
	
	public void NextLevelCoins()
	{
		// Disappear keeps the coins active until their delayed Disable, so the list is not changed
		// during this loop; it is emptied at once afterwards.
		foreach (var c in activeCoins) c.Disappear();
		activeCoins.Clear();
	}

	public void EndCoins()
	{
		// If putting a coin back disables it, its OnDisable unregisters it mid-loop; walking from
		// the end keeps the indices still to visit valid.
		for (int i = activeCoins.Count - 1; i >= 0; i--) {
			activeCoins[i].gameObject.PutBack();
		}
		coinsEnabled = false;
		SaveCoins();
	}
	
	public void Register(CoinView coin)
	{
		activeCoins.Add(coin);
		coinsPossibleInSession++;
	}
	
	public void Unregister(CoinView coin)
	{
		activeCoins.Remove(coin);
	}
	
	public void SaveCoins()
	{
		SlideboyPrefs.coins = coinsTotal;
	}
	
	public List<Vector3> GetCoinPath()
	{
		// Sorting on random keys picks one path at random; First throws when there are no paths.
		return coinPaths.OrderBy(p => UnityEngine.Random.value).First();
	}

	protected override void Awake()
	{
		base.Awake();
		coinsTotal = SlideboyPrefs.coins;
		coinsInSession = 0;
		coinsFromIngameAchievements = 0;
		activeCoins = new List<CoinView>();
		
		// Runs after base.Awake, and only once, so paths edited at runtime are not re-read.
		coinPaths = Children(transform).Select(t => { return 
			Children(t).Select(tt => tt.localPosition).ToList();
		}).ToList();
	}
	
	List<Transform> Children(Transform ofTransform)
	{
		List<Transform> ret = new List<Transform>();
		foreach (Transform t in ofTransform) ret.Add(t);
		return ret;
	}

	void Start()
	{
		// A positive cheat value replaces the loaded total; it is not saved until the next save
		// call.
		if (Cheats.Instance.giveCoins > 0) coinsTotal = Cheats.Instance.giveCoins;
	}
}
