/*
 * Level chunk that lays out a row of unstable platforms with gaps between them until it covers
 * headsUpGeneration units, adding a coin above each platform and decorations over the longer ones.
 * Every piece comes from the object pool, is parented to the chunk and is tracked so that TearDown
 * can return it. generatedUpTo is the running x cursor that each new platform starts at and then
 * advances.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

public class UnstablePlatformsChunk : AbstractChunk
{
	[Header("Params")]
	[Range(0, 10)] public float minLength;
	[Range(0, 10)] public float maxLength;
	[Range(0, 10)] public float minRift;
	[Range(0, 10)] public float maxRift;
	[Range(-10, 10)] public float minHeight;
	[Range(-10, 10)] public float maxHeight;
	[Range(0, 20)] public float headsUpGeneration;
	[Range(0, 5)] public float minMeltTime;
	[Range(0, 5)] public float maxMeltTime;
	
	/// <summary>
	/// Local x where the next platform starts.
	/// </summary>
	public float generatedUpTo;
	public string platformPrefab;
	public string decoPrefab;
	public string coinPrefab;
	public int madePlatforms;
	public List<UnstablePlatform> platforms;
	public List<GameObject> decos;

	public override void Build(int chunkIndex)
	{
		// The first chunk starts at zero; later chunks start with a random gap after the previous
		// one.
		generatedUpTo = chunkIndex == 0 ? 0 : UnityEngine.Random.Range(minRift, maxRift);
		madePlatforms = 0;
		while(headsUpGeneration > generatedUpTo) GeneratePlatform();
	}

	public override float BottomPosition()
	{
		// One unit below the lowest allowed height, measured from the end marker's y.
		return end.position.y + minHeight - 1;
	}

	public override void TearDown()
	{
		// Coins are kept in decos too, so this returns them as well.
		foreach (var p in platforms) p.gameObject.PutBack();
		platforms.Clear();
		foreach (var v in decos) v.PutBack();
		decos.Clear();
		gameObject.PutBack();
	}
	
	void Awake()
	{
		platforms = new List<UnstablePlatform>();
	}

	void GeneratePlatform()
	{
		madePlatforms++;
		float rift = UnityEngine.Random.Range(minRift, maxRift);
		// The lower bound is at least 0.7 of the gap; e.g. rift 3 and minLength 1 give a minimum
		// of 2.1.
		float length = UnityEngine.Random.Range(Mathf.Max(minLength, rift * 0.7f), maxLength);
		float height = UnityEngine.Random.Range(minHeight, maxHeight);
		
		if (madePlatforms == 1) {
			length *= 1.75f;
		} 
		// Equals 1 / sqrt(n); e.g. with min 1 and max 3, platform 1 melts in 3 s and platform 4 in
		// 2 s, tending to minMeltTime.
		float multiplyBy = Mathf.Sqrt(madePlatforms) / madePlatforms;
		float meltTime = (maxMeltTime - minMeltTime) * multiplyBy + minMeltTime;
		
		var platformObj = ObjectPool.Instance.GetObject(platformPrefab);
		platformObj.transform.SetParent(transform);
		var platform = platformObj.GetComponent<UnstablePlatform>();
		platformObj.SetActive(true);
		// Build places the platform and returns its real length, a whole number of blocks.
		length = platform.Build((int)length, height, generatedUpTo, meltTime);
		// The chunk's begin marker takes the first platform's height at local x 0.
		if (platforms.Count == 0) {
			begin.localPosition = new Vector3(0, height, 0);
		}
		platforms.Add(platform);
		
		// Decorations go only where the platform plus its gap exceeds 2.4, centred one unit above
		// the platform.
		if (length + rift > 2.4f) {
			AddDeco(length * 0.5f, height + 1);
		}
		// The coin sits 1.5 to 2.5 units above the platform's centre.
		float coinHeight = height + UnityEngine.Random.value + 1.5f;
		AddCoin(length * 0.5f, coinHeight);
		
		// Advanced only after the deco and coin are placed, since both use the platform's start as
		// their x origin.
		generatedUpTo += rift + length;
		if (generatedUpTo >= headsUpGeneration) {
			// Set when the loop is about to stop, after the last platform's trailing gap and at
			// that platform's height.
			end.localPosition = new Vector3(generatedUpTo, height, 0);
		}
	}
	
	void AddDeco(float x, float h)
	{
		var decoObj = ObjectPool.Instance.GetObject(decoPrefab);
		decoObj.transform.SetParent(transform);
		decoObj.SetActive(true);
		Vector3 local = new Vector3(generatedUpTo + x, h, 0);
		// The offset is added to the object's local position after parenting rather than replacing
		// it.
		decoObj.transform.localPosition = decoObj.transform.localPosition + local;
		decos.Add(decoObj);
	}

	void AddCoin(float x, float h)
	{
		var coinObj = ObjectPool.Instance.GetObject(coinPrefab);
		coinObj.transform.SetParent(transform);
		coinObj.SetActive(true);
		coinObj.transform.localPosition = new Vector3(generatedUpTo + x, h, 0);
		// Coins go into decos so TearDown returns them with the decorations.
		decos.Add(coinObj);
	}

}
