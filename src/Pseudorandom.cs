using UnityEngine;

/// <summary>
/// The seeded random numbers that build levels. Chunks reseeds it per level from
/// currentRandomSeed, so a level's layout repeats within a run.
/// </summary>
public class Pseudorandom : SingletonBehaviour<Pseudorandom>
{
	// The run's seed, drawn once when the game starts.
	public int currentRandomSeed;

	System.Random random;

	protected override void Awake () {
		base.Awake ();
		currentRandomSeed = Random.Range (0, int.MaxValue);
		random = new System.Random (currentRandomSeed);
	}

	public void SeedForLevel (int seed) {
		random = new System.Random (seed);
	}

	/// <summary>
	/// In [0, 1).
	/// </summary>
	public float Value () {
		if (random == null) {
			random = new System.Random (currentRandomSeed);
		}
		// 24 bits fit a float exactly, so the result never rounds up to 1.
		return random.Next (1 << 24) / (float)(1 << 24);
	}

	/// <summary>
	/// From min up to but not including maxExclusive.
	/// </summary>
	public int Range (int min, int maxExclusive) {
		// Multiplied in double so the product never rounds up to the excluded end.
		return min + (int)(Value () * (double)(maxExclusive - min));
	}

	public float Range (float min, float max) {
		return min + (max - min) * Value ();
	}
}
