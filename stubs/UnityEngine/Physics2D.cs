// Stand-in for the engine's 2D physics queries and contact callbacks: axis-aligned boxes, rays and sweeps.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Physics2D {
		public static Vector2 gravity = new Vector2(0, -9.81f);

		class Contact { public Collider2D a, b; public bool trigger; }
		static Dictionary<(int, int), Contact> touching = new Dictionary<(int, int), Contact>();

		// The nearest collider in layerMask hit by the ray (triggers included; a start inside a box hits at 0).
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) {
			var best = new RaycastHit2D();
			foreach (var c in Live()) {
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				var hit = Sweep(origin, Vector2.zero, direction, distance, c);
				if (hit.collider != null && (best.collider == null || hit.distance < best.distance)) best = hit;
			}
			return best;
		}

		/// <summary>
		/// Only enabled BoxCollider2D components take part in queries and contacts, so other
		/// Collider2D shapes are never hit, unlike in Unity.
		/// </summary>
		internal static BoxCollider2D[] Live() => Array.FindAll(Object.FindObjectsOfType<BoxCollider2D>(), c => c.enabled);

		// A box of half size half moving from centre along dir, against collider c's box grown by half.
		internal static RaycastHit2D Sweep(Vector2 centre, Vector2 half, Vector2 dir, float distance, Collider2D c) {
			dir = dir.normalized;
			Bounds b = c.bounds;
			Vector2 lo = (Vector2)b.min - half, hi = (Vector2)b.max + half;
			float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
			Vector2 normal = Vector2.zero;
			for (int axis = 0; axis < 2; axis++) {
				float o = axis == 0 ? centre.x : centre.y, d = axis == 0 ? dir.x : dir.y;
				float l = axis == 0 ? lo.x : lo.y, h = axis == 0 ? hi.x : hi.y;
				if (Math.Abs(d) < 1e-9f) {
					if (o <= l || o >= h) return new RaycastHit2D();
					continue;
				}
				float t1 = (l - o) / d, t2 = (h - o) / d;
				if (Math.Min(t1, t2) > enter) {
					enter = Math.Min(t1, t2);
					normal = axis == 0 ? new Vector2(-Math.Sign(d), 0) : new Vector2(0, -Math.Sign(d));
				}
				exit = Math.Min(exit, Math.Max(t1, t2));
			}
			if (enter > exit || exit <= 0 || enter > distance) return new RaycastHit2D();
			if (enter < 0) { enter = 0; normal = -dir; }
			Vector2 at = centre + dir * enter;
			var point = new Vector2(Mathf.Clamp(at.x, b.min.x, b.max.x), Mathf.Clamp(at.y, b.min.y, b.max.y));
			return new RaycastHit2D { collider = c, distance = enter, normal = normal, point = point };
		}

		internal static bool Overlap(Bounds a, Bounds b, float slack) =>
			a.min.x < b.max.x + slack && b.min.x < a.max.x + slack && a.min.y < b.max.y + slack && b.min.y < a.max.y + slack;

		// Called by the engine loop after FixedUpdate: moves bodies, then sends the contact messages.
		internal static void Step() {
			float dt = Time.deltaTime;
			// Bodies move by velocity alone with no collision response, so overlapping bodies pass
			// through each other and only get contact messages, unlike Unity's solver.
			foreach (var body in Object.FindObjectsOfType<Rigidbody2D>()) {
				if (body.bodyType == RigidbodyType2D.Static) continue;
				if (body.bodyType == RigidbodyType2D.Dynamic) body.velocity += gravity * body.gravityScale * dt;
				body.position += body.velocity * dt;
			}
			var all = Live();
			var bodies = Array.ConvertAll(all, c => c.attachedRigidbody);
			var boxes = Array.ConvertAll(all, c => c.bounds);
			var now = new Dictionary<(int, int), Contact>();
			for (int i = 0; i < all.Length; i++) {
				if (bodies[i] == null) continue;
				for (int j = 0; j < all.Length; j++) {
					if (bodies[j] == bodies[i] || bodies[j] != null && j < i || !Overlap(boxes[i], boxes[j], 0)) continue;
					int x = all[i].GetInstanceID(), y = all[j].GetInstanceID();
					var key = (Math.Min(x, y), Math.Max(x, y));
					now[key] = touching.TryGetValue(key, out var old) ? old
						: new Contact { a = all[i], b = all[j], trigger = all[i].isTrigger || all[j].isTrigger };
				}
			}
			var before = touching;
			touching = now;
			foreach (var p in now) Send(p.Value, before.ContainsKey(p.Key) ? "Stay" : "Enter");
			foreach (var p in before) if (!now.ContainsKey(p.Key)) Send(p.Value, "Exit");
			foreach (var particles in Object.FindObjectsOfType<ParticleSystem>()) particles.Collide(all);
		}

		static void Send(Contact c, string phase) {
			SendTo(c.a, c.b, c, phase);
			SendTo(c.b, c.a, c, phase);
		}

		// To the collider's object and, when the body sits elsewhere, to the body's object too.
		static void SendTo(Collider2D self, Collider2D other, Contact c, string phase) {
			if (!self || !self.gameObject.activeInHierarchy || !other && phase != "Exit") return;
			object arg = c.trigger ? (object)other : new Collision2D(other, self);
			string name = (c.trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
			self.gameObject.SendMessage(name, arg, SendMessageOptions.DontRequireReceiver);
			var body = self.attachedRigidbody;
			if (body != null && body.gameObject != self.gameObject) body.gameObject.SendMessage(name, arg, SendMessageOptions.DontRequireReceiver);
		}

		internal static void Clear() => touching.Clear();
	}

	public struct RaycastHit2D {
		public Vector2 point, normal;
		public float distance;
		public Collider2D collider;
		public Transform transform => collider != null ? collider.transform : null;
		public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
	}

	public struct ContactFilter2D {
		public bool useTriggers, useLayerMask;
		public LayerMask layerMask;
		public void SetLayerMask(LayerMask mask) { layerMask = mask; useLayerMask = true; }
	}

	public struct ContactPoint2D {
		public Vector2 point;
	}

	// What a collision callback gets: the other collider and where the two boxes meet.
	public class Collision2D {
		public Collider2D collider { get; }
		public GameObject gameObject { get; }
		public ContactPoint2D[] contacts { get; }

		internal Collision2D(Collider2D other, Collider2D self) {
			collider = other;
			gameObject = other ? other.gameObject : null;
			Vector2 point = self ? (Vector2)self.bounds.center : Vector2.zero;
			if (other && self) {
				Bounds a = self.bounds, b = other.bounds;
				point = new Vector2((Math.Max(a.min.x, b.min.x) + Math.Min(a.max.x, b.max.x)) / 2,
					(Math.Max(a.min.y, b.min.y) + Math.Min(a.max.y, b.max.y)) / 2);
			}
			// contacts always holds one point, the centre of the overlap of the two boxes, while
			// Unity can report several contact points.
			contacts = new[] { new ContactPoint2D { point = point } };
		}
	}

	[Serializable]
	public struct LayerMask {
		public int value;
		static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

		public static implicit operator int(LayerMask m) => m.value;
		public static implicit operator LayerMask(int v) => new LayerMask { value = v };

		// Built-in layers keep their numbers; any other name gets the next free layer on first use.
		public static int NameToLayer(string name) {
			if (string.IsNullOrEmpty(name)) return -1;
			int i = names.IndexOf(name);
			if (i >= 0) return i;
			if (names.Count >= 32) return -1;
			// Unity returns -1 for a layer name not defined in the project, while this stub
			// registers the name instead.
			names.Add(name);
			return names.Count - 1;
		}

		public static int GetMask(params string[] layerNames) {
			int mask = 0;
			foreach (var n in layerNames) {
				int l = NameToLayer(n);
				if (l >= 0) mask |= 1 << l;
			}
			return mask;
		}
	}
}
