using UnityEngine;

/// <summary>
/// The key a savable component is saved under: its root's name and its sibling index at each level below
/// (names are left out: a pooled copy re-spawned on load is named apart from a placed one), then its type
/// and component index.
/// </summary>
public static class BehaviourGetPersistenceKey {
	public static string GetPersistenceKey(Behaviour behaviour) {
		string path = string.Empty;
		for (Transform t = behaviour.transform; t.parent != null; t = t.parent) {
			path = "/" + t.GetSiblingIndex() + path;
		}
		return behaviour.transform.root.name + path + ":" + behaviour.GetType().Name + "#" + ((ISavable)behaviour).GetComponentIndex();
	}
}
