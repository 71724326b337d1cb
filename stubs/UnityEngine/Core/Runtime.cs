// Stand-in for the engine's Time, Debug, Application, PlayerPrefs, Resources and editor attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float fixedDeltaTime = Engine.Step;
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		/// <summary>
		/// This is the sum of the steps the frame loop has advanced, not wall-clock time as in
		/// Unity.
		/// </summary>
		public static float realtimeSinceStartup => unscaledTime;
		public static int frameCount { get; private set; }
		internal static void Advance(float step) {
			unscaledDeltaTime = step;
			deltaTime = step * timeScale;
			time += deltaTime;
			unscaledTime += step;
			frameCount++;
		}
		internal static void Reset() { timeScale = 1; deltaTime = unscaledDeltaTime = time = unscaledTime = 0; frameCount = 0; }
	}

	public static class Debug {
		// Errors and exceptions logged since the scene was built (the host and tests read it).
		public static readonly List<string> errors = new List<string>();
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
		public static void LogError(object message) { errors.Add("" + message); Console.WriteLine("Error: " + message); }
		public static void LogException(Exception e) { errors.Add(e.ToString()); Console.WriteLine("Exception: " + e); }
		/// <summary>
		/// This draws nothing in this stub, while Unity draws the ray or line in the editor's Scene
		/// view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color)) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color)) { }
	}

	public static class Application {
		// GAME_DATA_DIR when set, else a folder under the user's home.
		public static string persistentDataPath {
			get {
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".runner-game");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}
		public static bool isEditor => false;
		public static bool isPlaying => true;
		public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
		/// <summary>
		/// This only broadcasts OnApplicationQuit and nothing exits, whereas Unity shuts the player
		/// down.
		/// </summary>
		public static void Quit() => Engine.Broadcast("OnApplicationQuit");
	}

	// Values kept in PlayerPrefs.json under persistentDataPath, written on every change.
	public static class PlayerPrefs {
		class Store { public Dictionary<string, int> ints { get; set; } = new(); public Dictionary<string, float> floats { get; set; } = new(); public Dictionary<string, string> strings { get; set; } = new(); }
		static Store store;
		static string loadedFrom;
		static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
		static Store Data {
			get {
				string path = FilePath;
				if (store == null || loadedFrom != path) {
					store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
					loadedFrom = path;
				}
				return store;
			}
		}
		internal static void Unload() { store = null; }
		public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
		public static int GetInt(string key, int def = 0) => Data.ints.TryGetValue(key, out var v) ? v : def;
		public static float GetFloat(string key, float def = 0) => Data.floats.TryGetValue(key, out var v) ? v : def;
		public static string GetString(string key, string def = "") => Data.strings.TryGetValue(key, out var v) ? v : def;
		public static void SetInt(string key, int v) { Data.ints[key] = v; Save(); }
		public static void SetFloat(string key, float v) { Data.floats[key] = v; Save(); }
		public static void SetString(string key, string v) { Data.strings[key] = v; Save(); }
		public static bool HasKey(string key) => Data.ints.ContainsKey(key) || Data.floats.ContainsKey(key) || Data.strings.ContainsKey(key);
		public static void DeleteKey(string key) { Data.ints.Remove(key); Data.floats.Remove(key); Data.strings.Remove(key); Save(); }
		public static void DeleteAll() { store = new Store(); loadedFrom = FilePath; Save(); }
	}

	// Assets the host registers under their path names (prefabs are kept out of the scene).
	public static class Resources {
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		public static void Register(string path, Object asset) {
			if (asset is GameObject g) {
				if (g.transform.parent != null) g.transform.SetParent(null, false);
				g.isAsset = true;
			}
			assets[path] = asset;
		}
		public static T Load<T>(string path) where T : Object => assets.TryGetValue(path, out var a) ? a as T : null;
		public static Object Load(string path) => Load<Object>(path);
		internal static void Clear() => assets.Clear();
	}

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
	[AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	/// <summary>
	/// The required type is discarded, so AddComponent never adds it automatically as Unity does.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequireComponent : Attribute { public RequireComponent(Type t) { } }
	[AttributeUsage(AttributeTargets.Class)] public class DisallowMultipleComponent : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public class CreateAssetMenuAttribute : Attribute { public string fileName, menuName; public int order; }
}
