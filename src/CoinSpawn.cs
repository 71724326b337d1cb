using UnityEngine;

public class CoinSpawn : MonoBehaviour {
	
	[Range(0, 1)] public float probability;
	public float locationVariation;
	public GameObject coin;
	
	void OnEnable()
	{
		// A coin taken or ended went back to the pool; it shows again on this spawn.
		coin.transform.SetParent(transform);
		coin.transform.localPosition = Vector3.zero;
		// Uses UnityEngine.Random, not Pseudorandom, so it does not advance that sequence.
		coin.SetActive(Coins.Instance.coinsEnabled && UnityEngine.Random.value < probability);
	}
}
