/*
 * Saves and restores a linked SpriteRenderer's color as a hex string.
 */
using UnityEngine;

public class SavableSpriteRenderer : MonoBehaviour, ISavable {
    public SpriteRenderer toSave;
    public int componentIndex;

    public string DumpSavable() {
        // Color32 holds each channel as a byte from 0 to 255, so finer float precision is lost.
        return ((Color32)toSave.color).ColorToHex();
    }

    public void FeedSavable(string saveData) {
        toSave.color = saveData.HexToColor();
    }

    public int GetComponentIndex() {
        return componentIndex;
    }
}
