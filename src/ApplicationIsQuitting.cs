using UnityEngine;

/// <summary>
/// Tells OnDisable/OnDestroy handlers that the application is shutting down, so they skip work
/// on objects that are being torn down.
/// </summary>
public class ApplicationIsQuitting : MonoBehaviour
{
	public static bool isQuit = false;

	void OnApplicationQuit () {
		isQuit = true;
	}
}
