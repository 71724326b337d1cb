/*
 * Fades level music and ambient sound in and out on two AudioSources, using DOTween volume tweens.
 */
using UnityEngine;
using DG.Tweening;

public class Music : SingletonBehaviour<Music> {
    public AudioSource music;
    public AudioSource ambient;

	public AudioClip menuMusic;

   	public  void StartMusic() {

		Play(music, SingletonBehaviour<Chunks>.Instance.currentLevel.music);

		// A level with no ambient clip fades out any ambient sound that is still playing.
		if (SingletonBehaviour<Chunks>.Instance.currentLevel.ambient != null) {
			Play (ambient, SingletonBehaviour<Chunks>.Instance.currentLevel.ambient);
		} else {
			Stop(ambient);
		}

	}

	public void StopMusic() {
		
		Stop(music);

		Stop (ambient);
	}

	public void PlayRunventure() {
		Play(music, menuMusic);
	}


    void Stop(AudioSource src) {


		// Killing earlier tweens first stops a pending fade's OnComplete from stopping a track
		// that has just been restarted.
		src.DOKill();
     	src.DOFade(0, 1).OnComplete( () => { src.Stop(); } );
    }

	void Play(AudioSource onSrc, AudioClip musicFile) {

		onSrc.DOKill();

		if (onSrc == null)
			return; //This happens when music not initialized

		// A source already playing the same clip keeps playing without restarting. Its volume
		// still drops to 0 and fades up to 0.4 over 0.3 seconds.
		if (musicFile != onSrc.clip) {
			onSrc.clip = musicFile;
		}

		if (!onSrc.isPlaying) {
			onSrc.Play ();
		}

		onSrc.volume = 0;
		onSrc.DOFade (0.4f, 0.3f);
	}
}
