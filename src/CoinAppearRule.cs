/*
 * Decides on each enable whether a pooled coin shows at this spot and whether it is a special
 * coin. A special coin gets CoinCollected as its callback; when the player takes it, five extra
 * coins spawn and travel along a path picked by Coins.GetCoinPath. The spawner keeps its coin in
 * the coin field across enables and reclaims it only while that coin is still its child.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using System;

public class CoinAppearRule : MonoBehaviour {

	[Range(0, 1)] public float probability;
	[Range(0, 1)] public float seriesProbability;
	public bool dontShowInTutorial;
	public string coinPrefab;
	public GameObject coin;
	
	void OnEnable()
	{
		// Because && short-circuits, Value() is called once when coins are disabled and twice
		// otherwise.
		bool appears = Coins.Instance.coinsEnabled 
			&& Pseudorandom.Instance.Value() < probability;
		bool bonus = Pseudorandom.Instance.Value() < seriesProbability;
		
		// The tutorial check overrides the draw, but the bonus draw has already been taken.
		if (dontShowInTutorial && Levels.Instance.IsLevelTutorial()) appears = false;
		
		// A coin no longer under this spawner went back to the pool and may be another spawner's now.
		if (coin != null && coin.transform.parent != transform) coin = null;
		// One still here from the last enable hides when no coin should appear.
		if (!appears) {
			if (coin != null) coin.SetActive(false);
			return;
		}
		if (coin == null) coin = ObjectPool.Instance.GetObject(coinPrefab);
		coin.transform.SetParent(transform);
		coin.transform.localPosition = Vector3.zero;
		var view = coin.GetComponent<CoinView>();
		
		if (bonus) {
			view.callback = CoinCollected;
			view.SetSpecial(true);
		} else {
			view.callback = null;
			view.SetSpecial(false);
		}
		
		coin.SetActive(true);
	}
	
	/// <summary>
	/// Editor-only marker, so the spawn point is visible in the Scene view.
	/// </summary>
	void OnDrawGizmos() 
	{
		Gizmos.DrawIcon(transform.position, "coin.png");
	}
	
	public void CoinCollected()
	{
		CreateBonusCoins();
	}

	private void CreateBonusCoins()
	{
		List<Vector3> path = Coins.Instance.GetCoinPath();
		
		int coins = 5;
		// Three passes over a path of N points take 1.5 * N seconds in all; e.g. 4 points gives
		// lifetime 6.
		float lifetime = path.Count * 1.5f;
		int segments = 3;
		// Spreads the five start times over a sixth of the lifetime: with lifetime 6 the step is 6
		// / 30 = 0.2, so coins start at 0, 0.2, 0.4, 0.6 and 0.8 seconds.
		float delayBetween = (lifetime / (coins * segments * 2));
		for (int i = 0; i < coins; i++) {
			var coin = ObjectPool.Instance.GetObject(coinPrefab);
			coin.transform.SetParent(transform);
			// Start point of the travel; CoinView.SetTravel adds this local position to every path
			// point.
			coin.transform.localPosition = Vector3.right * 4.0f;
			var cv = coin.GetComponent<CoinView>();
			// segments is passed as the loop count, so each coin runs the path three times, each
			// pass taking lifetime / 3.
			cv.SetTravel(lifetime, segments, path, delayBetween * i);
			cv.SetSpecial(false);
			coin.SetActive(true);
		}
	}
	
}
