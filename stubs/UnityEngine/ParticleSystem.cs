// Stand-in for the engine's particle system: no particles are drawn; while it plays, its particles fill a box at
// its position the size of its scale, and each physics step one of them hits each collider in that box.
using System.Collections.Generic;

namespace UnityEngine {
	public class ParticleSystem : Component {
		bool playing;
		public bool isPlaying => playing;
		public bool isEmitting => playing;
		public void Play() => playing = true;
		public void Stop() => playing = false;

		readonly Dictionary<GameObject, int> hits = new Dictionary<GameObject, int>();

		// The particles that hit the other object in the last physics step.
		public int GetCollisionEvents(GameObject other, List<ParticleCollisionEvent> events) {
			events.Clear();
			hits.TryGetValue(other, out int n);
			for (int i = 0; i < n; i++) events.Add(new ParticleCollisionEvent());
			return n;
		}

		// Called by Physics2D.Step: sends OnParticleCollision(other) to this object for each object hit.
		internal void Collide(BoxCollider2D[] colliders) {
			hits.Clear();
			if (!playing || !gameObject.activeInHierarchy) return;
			var box = new Bounds(transform.position, transform.lossyScale);
			foreach (var c in colliders)
				if (c.gameObject != gameObject && Physics2D.Overlap(box, c.bounds, 0))
					hits[c.gameObject] = hits.TryGetValue(c.gameObject, out int n) ? n + 1 : 1;
			foreach (var other in new List<GameObject>(hits.Keys))
				gameObject.SendMessage("OnParticleCollision", other, SendMessageOptions.DontRequireReceiver);
		}
	}

	public struct ParticleCollisionEvent {
	}
}
