using UnityEngine;

/// <summary>
/// The game's own log call; it goes to the engine log.
/// </summary>
public static class CDebug
{
	public static void Log (string message) {
		Debug.Log (message);
	}
}
