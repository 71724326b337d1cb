/*
 * Base for components that save themselves as JSON of their own serialized fields; T is the
 * derived type.
 */
using UnityEngine;

[System.Serializable]
public abstract class SavableBehaviour<T> : MonoBehaviour, ISavable where T : SavableBehaviour<T> {
    public bool savedIsEnabled;
    public int componentIndex;

    public string DumpSavable() {
        // enabled is not a serialized field, so it is copied into savedIsEnabled to travel in the
        // JSON.
        savedIsEnabled = this.enabled;
        return JsonUtility.ToJson(this);
    }

    public virtual void FeedSavable(string saveData) {
        JsonUtility.FromJsonOverwrite(saveData, this);
        this.enabled = savedIsEnabled;
    }

    public int GetComponentIndex() {
        return componentIndex;
    }
}
