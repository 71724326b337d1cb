/*
 * Once the hero is within activationDistance, starts the normal rocks at once and, on levels above
 * 8, the alternate rocks after delay seconds.
 */
using UnityEngine;

public class LavaRockTriple : MonoBehaviour
{
	public LavaRock[] normal;
	public LavaRock[] altRocks;

	private bool started;

	public float activationDistance;

	public float delay;

	void OnEnable()
	{
		// Lets the trigger fire again on each enable.
		started = false;
	}

	void Update()
	{
		if (started)
			return;

		if(SingletonBehaviour<PlayerControl>.Instance.HeroInRange(transform, activationDistance))
		{
			started = true;
			DoSequence ();

			if (SingletonBehaviour<Levels>.Instance.currentLevel > 8)
				Invoke ("DoSequenceAlt", delay);
		}
	}

	void DoSequence()
	{
		for (int i = 0; i < normal.Length; i++) {
			LavaRock lr = normal [i];

			lr.DoSequence ();
		}
	}

	void DoSequenceAlt()
	{
		for (int i = 0; i < altRocks.Length; i++) {
			LavaRock lr = altRocks [i];

			lr.DoSequence ();
		}
	}
}
