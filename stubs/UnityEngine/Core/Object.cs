// Stand-in for the engine's Object, GameObject, Component, Behaviour, MonoBehaviour and ScriptableObject:
// a scene of game objects whose behaviours get the engine's lifecycle messages from Engine's frame loop.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		static int nextId;
		readonly int id = ++nextId;
		internal bool destroyed;
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }
		public int GetInstanceID() => id;
		public override string ToString() => name + " (" + GetType().Name + ")";

		static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Dead(o);
		public override bool Equals(object o) => o is Object u ? this == u : o == null && destroyed;
		public override int GetHashCode() => id;

		public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original, null);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Engine.Clone(original, parent);
		/// <summary>
		/// worldPositionStays is ignored in this stub, so this overload acts like the one without
		/// it. In Unity, false keeps the original's local position, rotation and scale under the
		/// new parent.
		/// </summary>
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Engine.Clone(original, parent);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			T t = (T)Engine.Clone(original, null, true, position, rotation);
			return t;
		}
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
			(T)Engine.Clone(original, parent, true, position, rotation);
		public static void Destroy(Object obj, float t = 0) { if (obj) Engine.ScheduleDestroy(obj, t); }
		public static void DestroyImmediate(Object obj) { if (obj) Engine.DestroyNow(obj); }
		/// <summary>
		/// This does nothing in this stub, while in Unity it keeps the object alive when a new
		/// scene is loaded.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj) { }
		public static T FindObjectOfType<T>() where T : Object => Engine.Find(typeof(T)).Cast<T>().FirstOrDefault();
		public static T[] FindObjectsOfType<T>() where T : Object => Engine.Find(typeof(T)).Cast<T>().ToArray();
		public static Object FindObjectOfType(Type t) => Engine.Find(t).FirstOrDefault();
		public static Object[] FindObjectsOfType(Type t) => Engine.Find(t).ToArray();
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool isAsset;
		public int layer;
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public GameObject gameObject => this;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] types) {
			this.name = name;
			Engine.objects.Add(this);
			bool rect = types.Contains(typeof(RectTransform));
			transform = (Transform)AddComponentInternal(rect ? typeof(RectTransform) : typeof(Transform));
			foreach (var t in types) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
		}

		public bool activeSelf => activeSelfFlag;
		public bool activeInHierarchy {
			get {
				for (Transform t = transform; t != null; t = t.parent) if (!t.gameObject.activeSelfFlag) return false;
				return InScene;
			}
		}
		internal bool InScene {
			get { Transform t = transform; while (t.parent != null) t = t.parent; return !t.gameObject.isAsset && !destroyed; }
		}

		public void SetActive(bool value) {
			if (activeSelfFlag == value) return;
			bool was = activeInHierarchy;
			activeSelfFlag = value;
			if (!was && activeInHierarchy) Engine.Activate(this);
			else if (was && !activeInHierarchy) Engine.Deactivate(this);
		}

		internal Component AddComponentInternal(Type t) {
			var c = (Component)Activator.CreateInstance(t, true);
			c.AttachTo(this);
			components.Add(c);
			return c;
		}
		public Component AddComponent(Type t) {
			if (typeof(Transform).IsAssignableFrom(t)) return transform;
			var c = AddComponentInternal(t);
			if (c is Behaviour b && activeInHierarchy) Engine.Wake(b);
			return c;
		}
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		internal IEnumerable<Component> Live(Type t) => components.Where(c => !c.destroyed && t.IsInstanceOfType(c));
		public Component GetComponent(Type t) => Live(t).FirstOrDefault();
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public T[] GetComponents<T>() => Live(typeof(T)).Cast<T>().ToArray();
		public Component[] GetComponents(Type t) => Live(t).ToArray();
		public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
			var list = new List<T>();
			Collect(transform, typeof(T), includeInactive, list);
			return list.ToArray();
		}
		static void Collect<T>(Transform t, Type type, bool inactive, List<T> list) {
			if (!inactive && !t.gameObject.activeSelfFlag) return;
			list.AddRange(t.gameObject.Live(type).Cast<T>());
			foreach (var child in t.children) Collect(child, type, inactive, list);
		}
		public T GetComponentInParent<T>() {
			for (Transform t = transform; t != null; t = t.parent) {
				var c = t.gameObject.GetComponent(typeof(T));
				if (c != null) return (T)(object)c;
			}
			return default(T);
		}
		/// <summary>
		/// includeInactive is ignored here, so every ancestor's components are gathered whatever
		/// their active state. Unity leaves out inactive objects unless it is true.
		/// </summary>
		public T[] GetComponentsInParent<T>(bool includeInactive = false) {
			var list = new List<T>();
			for (Transform t = transform; t != null; t = t.parent) list.AddRange(t.gameObject.Live(typeof(T)).Cast<T>());
			return list.ToArray();
		}
		public bool CompareTag(string t) => tag == t;

		public void SendMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			bool any = false;
			foreach (var b in components.OfType<MonoBehaviour>().ToArray())
				if (!b.destroyed) any |= Engine.Call(b, method, value);
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + method + " has no receiver!");
		}
		public void SendMessage(string method, SendMessageOptions options) => SendMessage(method, null, options);
		/// <summary>
		/// options is ignored here, so nothing is logged when no behaviour receives the message,
		/// unlike Unity with RequireReceiver.
		/// </summary>
		public void BroadcastMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			foreach (var b in GetComponentsInChildren<MonoBehaviour>()) Engine.Call(b, method, value);
		}

		/// <summary>
		/// Only an exact name matches in this stub, while Unity's Find also accepts a
		/// slash-separated path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
		/// <summary>
		/// A tag that is not defined simply finds nothing here, whereas Unity throws for a tag not
		/// defined in the project.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
	}

	public class Component : Object {
		GameObject owner;
		internal virtual void AttachTo(GameObject go) { owner = go; }
		public GameObject gameObject => owner;
		public Transform transform => owner.transform;
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public Component GetComponent(Type t) => owner.GetComponent(t);
		public T GetComponent<T>() => owner.GetComponent<T>();
		public T[] GetComponents<T>() => owner.GetComponents<T>();
		public Component[] GetComponents(Type t) => owner.GetComponents(t);
		public T GetComponentInChildren<T>(bool includeInactive = false) => owner.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => owner.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() => owner.GetComponentInParent<T>();
		public T[] GetComponentsInParent<T>(bool includeInactive = false) => owner.GetComponentsInParent<T>(includeInactive);
		public bool CompareTag(string t) => owner.tag == t;
		public void SendMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => owner.SendMessage(method, value, options);
		public void BroadcastMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => owner.BroadcastMessage(method, value, options);
	}

	public class Behaviour : Component {
		internal bool enabledFlag = true, awoken, started, enableCalled;
		public bool enabled {
			get { return enabledFlag; }
			set {
				if (enabledFlag == value) return;
				enabledFlag = value;
				if (!gameObject.activeInHierarchy) return;
				if (value) Engine.Wake(this); else Engine.Sleep(this);
			}
		}
		public bool isActiveAndEnabled => enabledFlag && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour {
		public void Invoke(string method, float time) => Engine.invokes.Add(new Engine.Invocation { target = this, method = method, at = Time.time + time, repeat = -1 });
		public void InvokeRepeating(string method, float time, float repeatRate) =>
			Engine.invokes.Add(new Engine.Invocation { target = this, method = method, at = Time.time + time, repeat = repeatRate });
		public void CancelInvoke() => Engine.invokes.RemoveAll(i => i.target == (object)this);
		public void CancelInvoke(string method) => Engine.invokes.RemoveAll(i => i.target == (object)this && i.method == method);
		public bool IsInvoking(string method) => Engine.invokes.Any(i => i.target == (object)this && i.method == method);
		public bool IsInvoking() => Engine.invokes.Any(i => i.target == (object)this);
		public static void print(object message) => Debug.Log(message);
	}

	public class ScriptableObject : Object {
		public static T CreateInstance<T>() where T : ScriptableObject {
			var o = (T)Activator.CreateInstance(typeof(T), true);
			o.name = typeof(T).Name;
			Engine.Call(o, "Awake", null);
			Engine.Call(o, "OnEnable", null);
			return o;
		}
	}
}
