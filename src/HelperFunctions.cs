using UnityEngine;

public static class HelperFunctions
{
	/// <summary>
	/// The world size an orthographic camera sees: x is the width, y the height.
	/// </summary>
	public static Vector2 GetCameraSize (Camera camera) {
		float height = camera.orthographicSize * 2f;
		return new Vector2 (height * camera.aspect, height);
	}
}
