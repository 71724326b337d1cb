// The scene's objects for issue 11 (blank art).
using UnityEngine;

public static class ChestsScene {
	public static void Build() {
	}
}
