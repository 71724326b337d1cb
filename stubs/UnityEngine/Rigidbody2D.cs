// Stand-in for the engine's 2D rigid body: a position on the transform, a velocity moved by Physics2D.Step,
// and box sweeps of its colliders.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum RigidbodyType2D { Dynamic, Kinematic, Static }

	public class Rigidbody2D : Component {
		public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
		public Vector2 velocity;
		public float gravityScale = 1;

		public Vector2 position {
			get { return transform.position; }
			set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
		}

		// Sweeps each of the body's colliders along direction; one hit per collider met (the nearest),
		// nearest first. Returns how many went into results.
		public int Cast(Vector2 direction, ContactFilter2D filter, RaycastHit2D[] results, float distance) {
			var all = Physics2D.Live();
			var mine = Array.FindAll(all, c => c.attachedRigidbody == this);
			var hits = new List<RaycastHit2D>();
			foreach (var other in all) {
				if (other.attachedRigidbody == this || other.isTrigger && !filter.useTriggers) continue;
				if (filter.useLayerMask && (filter.layerMask & (1 << other.gameObject.layer)) == 0) continue;
				var best = new RaycastHit2D();
				foreach (var c in mine) {
					Bounds b = c.bounds;
					var hit = Physics2D.Sweep(b.center, b.extents, direction, distance, other);
					if (hit.collider != null && (best.collider == null || hit.distance < best.distance)) best = hit;
				}
				if (best.collider != null) hits.Add(best);
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			int n = Math.Min(hits.Count, results.Length);
			hits.CopyTo(0, results, 0, n);
			return n;
		}
	}
}
