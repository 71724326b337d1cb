/*
 * After delay, plays fumes with a sound for playDuration, then pauses for pauseDuration,
 * repeatedly.
 */
using UnityEngine;

public class TombFume : MonoBehaviour
{
	public ParticleSystem ps;
	public float delay;
	public float playDuration;
	public float pauseDuration;
	public SoundClip sound;

	void OnEnable()
	{
		CancelInvoke ();
		ps.Stop ();

		Invoke ("DelayedInit", delay);
	}

	void DelayedInit()
	{
		InvokeRepeating ("StartFumes", 0, playDuration + pauseDuration);
		// With play 2 and pause 3, fumes start at 0, 5 and 10 and stop at 2, 7 and 12 seconds.
		InvokeRepeating ("StopFumes", playDuration, playDuration + pauseDuration);
	}

	void StopFumes()
	{
		ps.Stop ();
	}

	void StartFumes()
	{
		SingletonBehaviour<Sounds>.Instance.Play (sound, transform.position, true);
		ps.Play ();
	}
}
