// Stand-in for the engine's input: buttons the host presses for one frame, and touches the host sets.
using System.Collections.Generic;

namespace UnityEngine {
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public TouchPhase phase;
	}

	public static class Input {
		static readonly HashSet<string> pressed = new HashSet<string>();
		public static Touch[] touches = new Touch[0];
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];

		// The host's `key NAME`: GetButtonDown(name) is true during the next frame.
		public static void PressButton(string name) => pressed.Add(name);
		public static bool GetButtonDown(string name) => pressed.Contains(name);

		internal static void EndFrame() => pressed.Clear();
		internal static void Clear() { pressed.Clear(); touches = new Touch[0]; }
	}
}
