// Stand-in for the engine's renderers and their assets (sprites, materials, text meshes, trails):
// plain data holders, nothing is drawn.
namespace UnityEngine {
	public class Renderer : Component {
		public bool enabled = true;
		public int sortingOrder;
		public string sortingLayerName = "Default";
		public Material material;
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX;
		public Vector2 size = Vector2.one;
	}

	public class TrailRenderer : Renderer {
		public float time = 5;
	}

	public class Sprite : Object {
		public Bounds bounds;
	}

	public class Material : Object {
	}

	public class TextMesh : Component {
		public string text = "";
		public Color color = Color.white;
	}

	public static class Gizmos {
		public static void DrawIcon(Vector3 center, string name) { }
	}
}
