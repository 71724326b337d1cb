// Stand-in for the engine's camera and screen: an orthographic view centred on the camera's transform.
using System;

namespace UnityEngine {
	public class Camera : Behaviour {
		public float orthographicSize = 5;
		public float aspect = 16f / 9f;

		// The first active camera tagged MainCamera, else the first active camera.
		public static Camera main {
			get {
				var all = Array.FindAll(FindObjectsOfType<Camera>(), c => c.enabled);
				return Array.Find(all, c => c.tag == "MainCamera") ?? (all.Length > 0 ? all[0] : null);
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 p) {
			Vector3 at = transform.position;
			return new Vector3(at.x + (p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect,
				at.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, at.z + p.z);
		}
	}

	public static class Screen {
		public static int width = 1920, height = 1080;
	}

	public static class RectTransformUtility {
		// Screen point to the rect's local plane: pixels are world units without a camera (overlay canvas).
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint) {
			Vector3 world = cam == null ? new Vector3(screenPoint.x, screenPoint.y, 0) : cam.ScreenToWorldPoint(screenPoint);
			world.z = rect.position.z;
			localPoint = rect.InverseTransformPoint(world);
			return true;
		}
	}
}
