/*
 * Turns on either the spike or the plain variant in each slot, with spike odds that rise with the
 * chunk index.
 */
using UnityEngine;

public class SlopesDownChunk : AbstractChunk
{	
	public GameObject[] noSpikes;
	public GameObject[] spikes;

	public override void Build(int chunkIndex)
	{
		// Index 0 gives no spikes and index 1 gives 0.5; each spike halves the odds for later
		// slots.
		float spikesProbability = chunkIndex * 0.5f;

		for (int i = 0; i < noSpikes.Length; i++) 
		{
			bool spawnSpikeUnit = Random.value < spikesProbability;

			if (spawnSpikeUnit) 
			{
				spikes [i].SetActive (true);
				noSpikes [i].SetActive (false);

				spikesProbability = spikesProbability * 0.5f;
			} 
			else 
			{
				noSpikes [i].SetActive (true);
				spikes [i].SetActive (false);
			}
		}
	}

	public override void TearDown()
	{
		base.gameObject.PutBack ();
	}

	public override float BottomPosition()
	{
		return 0;
	}
}
