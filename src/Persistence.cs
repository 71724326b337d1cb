/*
 * Saves, loads and deletes game snapshots in numbered slot files. A snapshot maps each savable
 * behaviour's persistence key to the string that behaviour dumps, gathered from every
 * savableObjects hierarchy, inactive children included. Loading feeds prefab loaders first, so the
 * children they rebuild are found when the remaining savables are fed. Saving and deleting refresh
 * PersistenceSavesList, whose descriptions reread each slot through GetGameDescription.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class Persistence : SingletonBehaviour<Persistence> {
    [Header("Links")]
    public MakeObjects makeObjectsLink;
    public GameObject[] savableObjects;

    [Header("Inspection")]
    public List<string> saveDataKeys;
    public List<string> saveDataVals;

    private AbstractDocumentStorage docStorage;

    public void SaveGame(int position) {
        // Positions at or above maxSaves are ignored.
        if (position >= SingletonBehaviour<PersistenceSavesList>.Instance.maxSaves) return;
        Dictionary<string, string> gameState = GetGameStateFromGame();
        string fileName = GetFileName(position);
        docStorage.SaveDocument(gameState, fileName);
        // Refreshes the slot descriptions so the list shows the new entity count.
        SingletonBehaviour<PersistenceSavesList>.Instance.ReloadSaves();
    }

    public void LoadGame(int position) {
        if (position >= SingletonBehaviour<PersistenceSavesList>.Instance.maxSaves) return;
        string fileName = GetFileName(position);
        Dictionary<string, string> gameState = docStorage.LoadDocument<Dictionary<string, string>>(fileName);
        // A null document is treated as an empty slot and leaves the scene untouched.
        if(gameState == null) return;
        SetGameStateForGame(gameState);
    }

    public void DeleteGame(int position) {
        if (position >= SingletonBehaviour<PersistenceSavesList>.Instance.maxSaves) return;
        string fileName = GetFileName(position);
        if (File.Exists(fileName)) File.Delete(fileName);
        SingletonBehaviour<PersistenceSavesList>.Instance.ReloadSaves();
    }

    public string GetGameDescription(int position) {
        Dictionary<string, string> gameState = GetGameStateFromFile(position);
        // Labels are one-based: slot 0 holding five entries reads "1. ENTITIES: 5".
        if (gameState == null) return (position + 1) + ". NO GAME SAVED";
        else return (position + 1) + ". ENTITIES: " + gameState.Count();
    }

    protected override void Awake() {
        base.Awake();
        // Saving, loading and descriptions all go through this storage, so they need Awake to have
        // run first.
        docStorage = new BinaryFormatterDocumentStorage(false);
    }

    private Dictionary<string, string> GetGameStateFromFile(int position) {
        string fileName = GetFileName(position);
        Dictionary<string, string> gameState = docStorage.LoadDocument<Dictionary<string, string>>(fileName);
        return gameState;
    }

    private Dictionary<string, string> GetGameStateFromGame() {
        // Prefab loaders are included here; ToDictionary throws if two behaviours yield the same
        // key.
        return GetSavableBehaviours(true).ToDictionary(
            BehaviourGetPersistenceKey.GetPersistenceKey,
            behaviour => ((ISavable)behaviour).DumpSavable());
    }

    private void SetGameStateForGame(Dictionary<string, string> gameState) {
        GetPrefabLoaders().ToList().ForEach(loader => { FeedSavableComponent(loader, gameState); });
        // This query runs only after the loaders finish, so it also picks up savables on freshly
        // spawned prefab children.
        GetSavableBehaviours(false).ToList().ForEach(behaviour => FeedSavableComponent(behaviour, gameState));
    }

    private IEnumerable<PersistencePrefabLoader> GetPrefabLoaders() {
        return savableObjects.SelectMany(go => go.GetComponentsInChildren<PersistencePrefabLoader>(true));
    }

    /// <summary>
    /// Passing true to GetComponentsInChildren includes inactive objects, so disabled savables are
    /// still saved and fed.
    /// </summary>
    private IEnumerable<Behaviour> GetSavableBehaviours(bool includePrefabLoaders = false) {
        return savableObjects
            .SelectMany(go => go.GetComponentsInChildren<Behaviour>(true))
            .Where(behaviour => behaviour is ISavable)
            .Where(behaviour => includePrefabLoaders || !(behaviour is PersistencePrefabLoader));
    }

    private void FeedSavableComponent(Behaviour component, Dictionary<string, string> gameState) {
        string persistenceKey = BehaviourGetPersistenceKey.GetPersistenceKey(component);
        string saveData = string.Empty;
        bool valuePresent = gameState.TryGetValue(persistenceKey, out saveData);
        // Behaviours without an entry in the state keep their current values.
        if(valuePresent) { ((ISavable)component).FeedSavable(saveData); }
    }

    private string GetFileName(int forPosition) {
        // Position 2 gives persistentDataPath + "/persistence2.sav".
        return Application.persistentDataPath + "/persistence" + forPosition + ".sav";
    }

    private void PutGameStateToInspector(Dictionary<string, string> gameState) {
        // Copies the state into two parallel lists, key i matching value i, for viewing in the
        // inspector.
        saveDataKeys = new List<string>();
        saveDataVals = new List<string>();
        gameState.ToList().ForEach(kvp => { saveDataKeys.Add(kvp.Key); saveDataVals.Add(kvp.Value); });
    }
}
