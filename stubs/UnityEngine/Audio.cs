// Stand-in for the engine's audio: sources that play a clip for its length of game time, and a mixer
// that keeps its exposed values. Nothing is heard.
using System.Collections.Generic;

namespace UnityEngine {
	public class AudioClip : Object {
		public float length { get; set; }
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		bool playing;
		float startedAt;

		// Playing from Play until the clip's length of game time has passed (for ever when looping).
		public bool isPlaying => playing && clip != null && (loop || Time.time - startedAt < clip.length);

		public void Play() { playing = clip != null; startedAt = Time.time; }
		public void Stop() => playing = false;
	}
}

namespace UnityEngine.Audio {
	public class AudioMixer : Object {
		readonly Dictionary<string, float> values = new Dictionary<string, float>();
		public bool SetFloat(string name, float value) { values[name] = value; return true; }
		public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
	}
}
