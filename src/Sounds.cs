using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays SoundClips through pooled SoundMakers and hands the maker back, so a looping sound can be
/// stopped with Deactivate.
/// </summary>
public class Sounds : SingletonBehaviour<Sounds>
{
	public SoundClip regularCoin;
	public SoundClip specialCoin;
	public SoundClip blockBreak;
	public SoundClip helicopter;

	// Where a spatial sound of Play fades out completely.
	public float maxDistance = 15;

	List<SoundMaker> makers = new List<SoundMaker> ();

	public SoundMaker Play(SoundClip clip, Vector3 position, bool spatial = false)
	{
		return Make (clip, position, null, spatial, maxDistance);
	}

	public SoundMaker PlayFollowing(SoundClip clip, Transform target, bool spatial, float distance)
	{
		return Make (clip, target.position, target, spatial, distance);
	}

	public SoundMaker PlayUI(SoundClip clip)
	{
		return Make (clip, transform.position, null, false, maxDistance);
	}

	public SoundMaker PlayRegularCoin()
	{
		return PlayUI (regularCoin);
	}

	public SoundMaker PlaySpecialCoin()
	{
		return PlayUI (specialCoin);
	}

	public SoundMaker PlayBlockSound(GameObject block)
	{
		return Play (blockBreak, block.transform.position, true);
	}

	public SoundMaker PlayHelicopter()
	{
		return PlayUI (helicopter);
	}

	SoundMaker Make(SoundClip clip, Vector3 position, Transform target, bool spatial, float distance)
	{
		// A missing sound still hands back a maker, which frees itself on its next Update.
		SoundMaker maker = makers.Find (m => !m.gameObject.activeSelf);
		if (maker == null) {
			GameObject go = new GameObject ("SoundMaker");
			go.transform.SetParent (transform, false);
			maker = go.AddComponent<SoundMaker> ();
			maker.source = go.AddComponent<AudioSource> ();
			makers.Add (maker);
		}

		maker.gameObject.SetActive (true);
		if (clip != null) {
			maker.Play (clip, position, target, spatial, distance);
		} else {
			maker.source.clip = null;
		}
		return maker;
	}
}
