// The scene as the engine would load it: each area adds its objects (blank art), then the first frame runs.
using UnityEngine;

public static class Scene {
	public static void Build() {
		Engine.Reset();
		Debug.errors.Clear();
		ApplicationIsQuitting.isQuit = false;
		CommonScene.Build();
		ViewsScene.Build();
		HeroesScene.Build();
		PlayerScene.Build();
		LevelsScene.Build();
		EnemiesScene.Build();
		ResultsScene.Build();
		MoviesScene.Build();
		ChestsScene.Build();
		SavesScene.Build();
		Engine.Frame();
	}

	// A new object under parent (or at the root), active, with the given components.
	public static GameObject Add(string name, Transform parent, params System.Type[] types) {
		var go = new GameObject(name, types);
		if (parent != null) go.transform.SetParent(parent, false);
		return go;
	}

	// A button that the host reaches with `click NAME`.
	public static GameObject Button(string name, Transform parent, UnityEngine.Events.UnityAction onClick) {
		var go = Add(name, parent, typeof(UnityEngine.UI.Button));
		go.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(onClick);
		return go;
	}
}
