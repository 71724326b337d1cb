// Stand-in for the engine's player loop: the host (start/ or a test) builds objects, then calls Frame().
// A frame: pending Awake/OnEnable/Start, FixedUpdate, 2D physics and its callbacks, Update, Invoke,
// tweens, LateUpdate, then delayed Destroy. One fixed step of 1/60 s a frame, scaled by Time.timeScale.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public const float Step = 1f / 60f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		// False while the host builds the scene: Awake and OnEnable wait for the first frame, as on scene load.
		internal static bool running;
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal class Invocation { public MonoBehaviour target; public string method; public float at, repeat; }

		// Forgets the whole scene and all engine state; the next objects start a new scene.
		public static void Reset() {
			foreach (var g in objects) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
			objects.Clear(); invokes.Clear(); doomed.Clear();
			running = false;
			Time.Reset();
			Physics2D.Clear();
			DG.Tweening.TweenEngine.Clear();
			Input.Clear();
			PlayerPrefs.Unload();
			Resources.Clear();
		}

		// Runs frames for the given game seconds at the fixed step (at least one frame).
		public static void Run(float seconds) {
			int n = Math.Max(1, (int)Math.Round(seconds / Step));
			for (int i = 0; i < n; i++) Frame();
		}

		public static void Frame() {
			Time.Advance(Step);
			running = true;
			WakePending();
			if (Time.timeScale > 0) {
				Broadcast("FixedUpdate");
				Physics2D.Step();
			}
			Broadcast("Update");
			RunInvokes();
			DG.Tweening.TweenEngine.Step(Time.deltaTime, Time.unscaledDeltaTime);
			Broadcast("LateUpdate");
			Input.EndFrame();
			RunDestroys();
		}

		// Sends a message with no argument to every active, enabled behaviour (e.g. host events).
		public static void Broadcast(string message, object arg = null) {
			foreach (var b in Behaviours().ToArray()) {
				if (!b.destroyed && b.isActiveAndEnabled) {
					if (message != "Start" && !b.started && HasMethod(b.GetType(), "Start")) continue;
					Call(b, message, arg);
				}
			}
		}

		static IEnumerable<MonoBehaviour> Behaviours() =>
			objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>());

		// Awake/OnEnable for objects built while no frame ran, then Start for each new enabled behaviour.
		static void WakePending() {
			foreach (var g in objects.ToArray())
				if (!g.destroyed && g.activeInHierarchy) foreach (var b in g.components.OfType<Behaviour>().ToArray()) Wake(b);
			foreach (var b in Behaviours().ToArray()) {
				if (b.destroyed || b.started || !b.isActiveAndEnabled) continue;
				b.started = true;
				Call(b, "Start", null);
			}
		}

		internal static void Activate(GameObject go) {
			if (!running) return;
			foreach (var b in go.GetComponentsInChildren<Behaviour>()) Wake(b);
		}

		internal static void Deactivate(GameObject go) {
			foreach (var b in go.GetComponentsInChildren<Behaviour>(true)) Sleep(b);
		}

		internal static void Wake(Behaviour b) {
			if (!running || b.destroyed || !b.gameObject.activeInHierarchy) return;
			if (!b.awoken) { b.awoken = true; Call(b, "Awake", null); }
			if (b.enabledFlag && !b.enableCalled && !b.destroyed && b.gameObject.activeInHierarchy) {
				b.enableCalled = true;
				Call(b, "OnEnable", null);
			}
		}

		internal static void Sleep(Behaviour b) {
			if (!b.enableCalled) return;
			b.enableCalled = false;
			Call(b, "OnDisable", null);
		}

		static void RunInvokes() {
			foreach (var i in invokes.Where(i => i.at <= Time.time).ToArray()) {
				if (i.target.destroyed) { invokes.Remove(i); continue; }
				if (i.repeat > 0) i.at += i.repeat; else invokes.Remove(i);
				Call(i.target, i.method, null);
			}
		}

		internal static void ScheduleDestroy(Object obj, float t) => doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));

		static void RunDestroys() {
			foreach (var d in doomed.Where(d => d.Value <= Time.time).ToArray()) {
				doomed.Remove(d);
				if (d.Key) DestroyNow(d.Key);
			}
		}

		internal static void DestroyNow(Object obj) {
			if (obj is Component c && !(obj is Transform)) {
				if (c is Behaviour b) { Sleep(b); if (b.awoken) Call(b, "OnDestroy", null); }
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				invokes.RemoveAll(i => i.target == (object)c);
				return;
			}
			var go = obj as GameObject ?? (obj as Transform)?.gameObject;
			if (go == null) { obj.destroyed = true; return; }
			if (go.activeInHierarchy) Deactivate(go);
			foreach (var t in go.GetComponentsInChildren<Transform>(true)) {
				foreach (var b in t.gameObject.components.OfType<Behaviour>())
					if (b.awoken) Call(b, "OnDestroy", null);
				foreach (var comp in t.gameObject.components) comp.destroyed = true;
				invokes.RemoveAll(i => i.target.gameObject == t.gameObject);
				t.gameObject.destroyed = true;
				objects.Remove(t.gameObject);
			}
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
		}

		internal static IEnumerable<Object> Find(Type t) {
			if (typeof(GameObject) == t) return objects.Where(g => g.activeInHierarchy).ToArray();
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.Live(t)).ToArray();
		}

		// The message method of that name, declared on the type or a base, preferring the wanted arity.
		static MethodInfo Method(Type t, string name, bool withArg) {
			if (methods.TryGetValue((t, name + withArg), out var m)) return m;
			for (Type s = t; s != null && m == null; s = s.BaseType) {
				var all = s.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethod).ToArray();
				m = all.FirstOrDefault(x => x.GetParameters().Length == (withArg ? 1 : 0)) ?? all.FirstOrDefault();
			}
			return methods[(t, name + withArg)] = m;
		}
		static bool HasMethod(Type t, string name) => Method(t, name, false) != null;

		// Calls a message method by name (any visibility); an exception is logged and the frame goes on.
		internal static bool Call(object target, string name, object arg) {
			var m = Method(target.GetType(), name, arg != null);
			if (m == null) return false;
			try {
				var ps = m.GetParameters();
				m.Invoke(target, ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) });
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
			}
			return true;
		}

		// Instantiate: copies the object (a game object with its components and children); references into the
		// copied hierarchy are pointed at the copies.
		internal static Object Clone(Object original, Transform parent, bool place = false, Vector3 pos = default, Quaternion rot = default) {
			if (original is ScriptableObject so) {
				var copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
				var m = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
				CopyFields(so, copy, m);
				copy.name = so.name + "(Clone)";
				return copy;
			}
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject clone = CloneObjects(src, map);
			clone.name = src.name + "(Clone)";
			foreach (var pair in map.ToArray())
				if (pair.Key is Component c) CopyFields(c, pair.Value, map);
			if (place) { clone.transform.localPosition = pos; clone.transform.localRotation = rot; }
			if (parent != null) {
				bool active = clone.activeSelfFlag;
				clone.activeSelfFlag = false;
				clone.transform.SetParent(parent, false);
				if (place) { clone.transform.position = pos; clone.transform.rotation = rot; }
				clone.activeSelfFlag = active;
			}
			if (clone.activeInHierarchy) Activate(clone);
			return original is GameObject ? clone : (Object)map[original];
		}

		static GameObject CloneObjects(GameObject src, Dictionary<object, object> map) {
			var g = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			g.activeSelfFlag = src.activeSelfFlag;
			g.layer = src.layer; g.tag = src.tag;
			map[src] = g;
			map[src.transform] = g.transform;
			foreach (var c in src.components) {
				if (c is Transform) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.AttachTo(g);
				g.components.Add(copy);
				map[c] = copy;
			}
			foreach (var child in src.transform.children) {
				var cg = CloneObjects(child.gameObject, map);
				cg.transform.parentTransform = g.transform;
				g.transform.children.Add(cg.transform);
			}
			return g;
		}

		static readonly FieldInfo[] noFields = new FieldInfo[0];
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
		static readonly Assembly stubs = typeof(Engine).Assembly;

		// The fields a copy takes: every field of a stand-in type (they hold the engine's own state), the
		// serialized ones (public or [SerializeField], not [NonSerialized]) of game types.
		static FieldInfo[] Fields(Type t) {
			if (fieldCache.TryGetValue(t, out var f)) return f;
			var list = new List<FieldInfo>();
			for (Type s = t; s != null && s != typeof(Object) && s != typeof(object); s = s.BaseType) {
				if (s == typeof(Component) || s == typeof(Behaviour) || s == typeof(MonoBehaviour) || s == typeof(Transform)) continue;
				foreach (var fi in s.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (fi.IsNotSerialized) continue;
					if (s.Assembly == stubs || fi.IsPublic || fi.IsDefined(typeof(SerializeField)) || !typeof(Component).IsAssignableFrom(t)) list.Add(fi);
				}
			}
			return fieldCache[t] = list.ToArray();
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map) {
			foreach (var f in Fields(from.GetType())) {
				object v = f.GetValue(from);
				// What is not serialized (e.g. an event's listeners) keeps the copy's own new value.
				if (v != null && !v.GetType().IsSerializable && !(v is Object) && !(v is System.Collections.IList) && f.GetValue(to) != null) continue;
				f.SetValue(to, Copy(v, map));
			}
			if (from is Behaviour b) ((Behaviour)to).enabledFlag = b.enabledFlag;
			if (from is Transform t) {
				var tt = (Transform)to;
				tt.localPosition = t.localPosition; tt.localRotation = t.localRotation; tt.localScale = t.localScale;
			}
		}

		static object Copy(object v, Dictionary<object, object> map) {
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum || v is Delegate) return v;
			if (v is Object o) return map.TryGetValue(o, out var mapped) ? mapped : v;
			if (v.GetType().IsValueType) return v;
			if (map.TryGetValue(v, out var done)) return done;
			if (v is Array a) {
				var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				map[v] = na;
				for (int i = 0; i < a.Length; i++) na.SetValue(Copy(a.GetValue(i), map), i);
				return na;
			}
			if (v is System.Collections.IList l && v.GetType().IsGenericType) {
				var nl = (System.Collections.IList)Activator.CreateInstance(v.GetType());
				map[v] = nl;
				foreach (var e in l) nl.Add(Copy(e, map));
				return nl;
			}
			if (!v.GetType().IsSerializable) return v;
			var copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(v.GetType());
			map[v] = copy;
			CopyFields(v, copy, map);
			return copy;
		}
	}
}
