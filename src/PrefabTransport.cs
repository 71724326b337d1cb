/*
 * Records which pooled prefabs sit under a loader object and rebuilds them on load.
 * PrefabCollection holds parallel lists in which name i pairs with active flag i.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class PrefabCollection {
    public List<string> prefabNames;
    public List<bool> prefabActives;

    public PrefabCollection() {
        prefabNames = new List<string>();
        prefabActives = new List<bool>();
    }

    public void Clear() {
        prefabNames.Clear(); prefabActives.Clear();
    }
}

[System.Serializable]
public class PersistencePrefabLoader : MonoBehaviour, ISavable {
    public PrefabCollection prefabNames;

    public string DumpSavable() {
        prefabNames.Clear();
        // Only direct children carrying a PrefabLink are recorded; grandchildren are not.
        foreach (Transform child in gameObject.transform) {
            PrefabLink link = child.GetComponent<PrefabLink>();
            if (link == null) continue;
            prefabNames.prefabNames.Add(link.prefabPath);
            prefabNames.prefabActives.Add(link.gameObject.activeSelf);
        }
        return JsonUtility.ToJson(prefabNames);
    }

    public void FeedSavable(string saveData) {
        prefabNames = JsonUtility.FromJson<PrefabCollection>(saveData);
        // PutBackChildren runs before any pooled instance is parented here.
        gameObject.PutBackChildren();
        for (int i = 0; i < prefabNames.prefabNames.Count; i++) {
            string prefabName = prefabNames.prefabNames[i];
            // prefabActives needs at least as many entries as prefabNames, or this index fails.
            bool isActive = prefabNames.prefabActives[i];
            GameObject prefabInstance = SingletonBehaviour<ObjectPool>.Instance.GetObject(prefabName);
            prefabInstance.transform.SetParent(transform);
            prefabInstance.SetActive(isActive);
        }
    }

    /// <summary>
    /// Always zero; this index is not part of the saved data.
    /// </summary>
    public int GetComponentIndex() { return 0; }

    private void Awake() {
        // Created here so DumpSavable can clear it before any load.
        prefabNames = new PrefabCollection();
    }
}
