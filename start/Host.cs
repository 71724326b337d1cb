// The host's part of the engine: typed actions turned into the calls the engine would make.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host {
	// Runs one action line; false once the line says quit.
	public static bool Do(string line) {
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return true;
		switch (w[0]) {
			case "wait": Engine.Run(Number(w[1])); break;
			case "show": Console.Write(Show()); break;
			case "click": Pointer<IPointerClickHandler>(w[1], 0.5f, h => h.OnPointerClick); break;
			case "down":
				Pointer<IPointerDownHandler>(w[1], Number(w[2]), h => h.OnPointerDown);
				Pointer<IBeginDragHandler>(w[1], Number(w[2]), h => h.OnBeginDrag);
				break;
			case "drag": Pointer<IDragHandler>(w[1], Number(w[2]), h => h.OnDrag); break;
			case "up":
				Pointer<IPointerUpHandler>(w[1], -1, h => h.OnPointerUp);
				Pointer<IEndDragHandler>(w[1], -1, h => h.OnEndDrag);
				break;
			case "key": Input.PressButton(w[1]); Engine.Frame(); break;
			case "focus":
				Engine.Broadcast("OnApplicationFocus", w[1] == "on");
				Engine.Broadcast("OnApplicationPause", w[1] != "on");
				break;
			case "quit":
				if (!ApplicationIsQuitting.isQuit) Application.Quit();
				return false;
			default: Console.WriteLine("unknown action: " + line); break;
		}
		return true;
	}

	static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	// The active object of that name; the host's pointer lands on it at x (0..1 across it).
	public static GameObject Find(string name) {
		var go = GameObject.Find(name);
		if (go == null) Console.WriteLine("no active object named " + name);
		return go;
	}

	static Vector2 lastPointer;

	// Pointer events at x across the object (x < 0: where the pointer last was), in screen (world) units.
	static void Pointer<T>(string name, float x, Func<T, Action<PointerEventData>> handler) {
		var go = Find(name);
		if (go == null) return;
		var rect = go.transform as RectTransform;
		Vector3 local = rect == null ? Vector3.zero : new Vector3(rect.rect.xMin + x * rect.rect.width, rect.rect.center.y);
		Vector2 position = x < 0 ? lastPointer : (Vector2)go.transform.TransformPoint(local);
		var data = new PointerEventData { position = position, delta = position - lastPointer };
		foreach (var h in go.GetComponents<T>()) handler(h)(data);
		lastPointer = position;
	}

	// What the screen shows: every active Text.
	public static string Show() {
		var s = new System.Text.StringBuilder();
		s.AppendLine("view " + ViewSwitcher.Instance.ActiveView());
		s.AppendLine("coins " + (int)Coins.Instance.coinsTotal);
		s.AppendLine("hero " + Heroes.Instance.current.GetName());
		foreach (var t in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.enabled))
			s.AppendLine("text " + t.name + ": " + t.text);
		return s.ToString();
	}
}
