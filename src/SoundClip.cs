using UnityEngine;

/// <summary>
/// A sound as Sounds plays it: one of its clips picked at random, at its volume, looping or once.
/// </summary>
[CreateAssetMenu(fileName = "New Sound Clip", menuName = "Sound Clip")]
public class SoundClip : ScriptableObject
{
	public AudioClip[] clips;
	[Range(0, 1)]
	public float volume = 1;
	public bool loop;

	public AudioClip Pick()
	{
		if (clips == null || clips.Length == 0)
			return null;

		return clips [Random.Range (0, clips.Length)];
	}
}
