// The scene's objects for issue 7 (blank art).
using UnityEngine;

public static class LevelsScene {
	public static void Build() {
	}
}
