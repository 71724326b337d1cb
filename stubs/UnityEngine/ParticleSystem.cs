// Stand-in for the engine's particle system: remembers whether it plays; no particles are simulated.
using System.Collections.Generic;

namespace UnityEngine {
	public class ParticleSystem : Component {
		bool playing;
		public bool isPlaying => playing;
		public bool isEmitting => playing;
		public void Play() => playing = true;
		public void Stop() => playing = false;

		// No particles exist, so none have collided with anything.
		public int GetCollisionEvents(GameObject other, List<ParticleCollisionEvent> events) {
			events.Clear();
			return 0;
		}
	}

	public struct ParticleCollisionEvent {
	}
}
