// Stand-in for the engine's 2D colliders: axis-aligned world boxes (rotation ignored) used by Physics2D.
using System;

namespace UnityEngine {
	public class Collider2D : Behaviour {
		public bool isTrigger;
		public Vector2 offset;

		internal virtual Vector2 LocalSize => Vector2.zero;

		public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();

		// The world box: offset and size scaled by the object's world scale, around its position.
		public Bounds bounds {
			get {
				Vector3 s = transform.lossyScale, p = transform.position;
				var centre = new Vector3(p.x + offset.x * s.x, p.y + offset.y * s.y, p.z);
				return new Bounds(centre, new Vector3(LocalSize.x * Math.Abs(s.x), LocalSize.y * Math.Abs(s.y), 0));
			}
		}

		// Whether this box meets (overlaps or touches) any other live collider on those layers.
		public bool IsTouchingLayers(int layerMask = -1) {
			if (!isActiveAndEnabled) return false;
			Bounds mine = bounds;
			foreach (var c in Physics2D.Live())
				if (c != this && (layerMask & (1 << c.gameObject.layer)) != 0 && Physics2D.Overlap(mine, c.bounds, 1e-4f)) return true;
			return false;
		}
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = Vector2.one;
		internal override Vector2 LocalSize => size;
	}
}
