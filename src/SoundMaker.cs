using UnityEngine;

/// <summary>
/// One playing sound of Sounds: an AudioSource that follows its target and, when spatial, fades
/// with the distance to the listener (the main camera). It goes back to the pool when it ends.
/// </summary>
public class SoundMaker : MonoBehaviour
{
	public AudioSource source;

	Transform target;
	bool spatial;
	float maxDistance;
	float volume;

	public void Play(SoundClip clip, Vector3 position, Transform follow, bool isSpatial, float distance)
	{
		transform.position = position;
		target = follow;
		spatial = isSpatial;
		maxDistance = distance;
		volume = clip.volume;
		source.clip = clip.Pick ();
		source.loop = clip.loop;
		UpdateVolume ();
		source.Play ();
	}

	void Update()
	{
		// A finished sound, or one whose target is gone, frees its place in the pool.
		if (!source.isPlaying || (target != null && !target.gameObject.activeInHierarchy)) {
			Deactivate ();
			return;
		}

		if (target != null)
			transform.position = target.position;

		UpdateVolume ();
	}

	void UpdateVolume()
	{
		Camera listener = Camera.main;
		if (!spatial || listener == null) {
			source.volume = volume;
			return;
		}

		Vector2 offset = transform.position - listener.transform.position;
		source.volume = volume * Mathf.Clamp01 (1 - offset.magnitude / maxDistance);
	}

	public void Deactivate()
	{
		source.Stop ();
		target = null;
		gameObject.SetActive (false);
	}
}
