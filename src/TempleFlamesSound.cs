/*
 * Plays one sound while the player is within distance and the level isn't finished, and stops it
 * otherwise; soundObject holds the playing instance so the sound starts only once.
 */
using UnityEngine;

public class TempleFlamesSound : MonoBehaviour
{
	public SoundClip sound;

	public float distance = 7;

	private Transform player;

	private SoundMaker soundObject;

	void OnEnable()
	{
		// The player transform is cached on enable and reused by every Update.
		player = SingletonBehaviour<PlayerControl>.Instance.GetPlayerTransform ();
		StopSound ();
	}

	void OnDisable()
	{
		if (ApplicationIsQuitting.isQuit) return;
		StopSound ();
	}

	void Update()
	{
		if (Vector3.Distance (player.position, transform.position) < distance 
			&& !SingletonBehaviour<Fail>.Instance.isFinished) 
		{
			PlaySound ();
		}
		else
			StopSound ();
	}

	private void PlaySound()
	{
		if (soundObject != null)
			return;

		soundObject = SingletonBehaviour<Sounds>.Instance.Play (sound, transform.position, true);
	}

	private void StopSound()
	{
		if (soundObject == null)
			return;

		soundObject.Deactivate ();
		soundObject = null;
	}
}
