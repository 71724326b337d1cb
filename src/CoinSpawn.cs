using UnityEngine;

public class CoinSpawn : MonoBehaviour {
	
	[Range(0, 1)] public float probability;
	public float locationVariation;
	public GameObject coin;
	
	void OnEnable()
	{
		// Uses UnityEngine.Random, not Pseudorandom, so it does not advance that sequence.
		coin.SetActive(Coins.Instance.coinsEnabled && UnityEngine.Random.value < probability);
	}
}
