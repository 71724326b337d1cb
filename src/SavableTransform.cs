/*
 * Saves only the world position as Vector3 JSON; rotation and scale are not kept.
 */
using UnityEngine;

public class SavableTransform : MonoBehaviour, ISavable {
    public int componentIndex;

    public string DumpSavable() {
        // A position of (1, 2, 0) becomes {"x":1.0,"y":2.0,"z":0.0}.
        return JsonUtility.ToJson(transform.position);
    }

    public void FeedSavable(string saveData) {
        transform.position = JsonUtility.FromJson<Vector3>(saveData);
    }

    public int GetComponentIndex() {
        return componentIndex;
    }
}
