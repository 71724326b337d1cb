/*
 * Keeps one description string per save slot, rebuilt from Persistence on Start and after each
 * save or delete.
 */
using UnityEngine;
using System.Collections.Generic;

public class PersistenceSavesList : SingletonBehaviour<PersistenceSavesList> {
    [Header("Params")]
    public int maxSaves;
    public int currentSave;

    [Header("Data")]
    public List<string> saves;

    public void ReloadSaves() {
        saves.Clear();
        // With maxSaves 3 this yields three entries, such as "1. NO GAME SAVED".
        for (int i = 0; i < maxSaves; i++) {
            string saveDescription = SingletonBehaviour<Persistence>.Instance.GetGameDescription(i);
            saves.Add(saveDescription);
        }
    }

    private void Start() {
        saves = new List<string>();
        ReloadSaves();
    }
}
