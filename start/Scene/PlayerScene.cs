// The scene's objects for issue 6 (blank art).
using UnityEngine;

public static class PlayerScene {
	public static void Build() {
	}
}
