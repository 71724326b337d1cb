global using GameObjectExtensions;
using UnityEngine;

// ObjectPool and PrefabLink call these without a using of their own, hence the global using above.
namespace GameObjectExtensions
{
	public static class GameObjectExtensionMethods
	{
		/// <summary>
		/// Instantiates the prefab registered under path as an inactive child of parent.
		/// </summary>
		public static GameObject LoadPrefab (this GameObject parent, string path) {
			GameObject prefab = Resources.Load<GameObject> (path);
			GameObject go = Object.Instantiate (prefab, parent.transform);
			go.SetActive (false);
			return go;
		}

		/// <summary>
		/// The object's path from its root, e.g. "Pool/Coin(Clone)".
		/// </summary>
		public static string PrintHierarchy (this GameObject me) {
			string path = me.name;
			for (Transform t = me.transform.parent; t != null; t = t.parent) {
				path = t.name + "/" + path;
			}
			return path;
		}
	}
}
