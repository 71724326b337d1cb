/*
 * Pools prefab instances, keyed by prefab path. GetObject reuses an inactive instance parented
 * under the pool, or creates and links a new one. PutBack in the extension methods returns an
 * instance by reparenting it here and deactivating it. The dictionary is created in Awake, so
 * GetObject needs Awake to have run.
 */
using UnityEngine;
using System.Collections.Generic;
using BlueBits;
using System.Text;
using System;

public class ObjectPool : SingletonBehaviour<ObjectPool> {
	public bool printPoolStatusAtEnd = false;
	Dictionary<string , ObjectCollection> dictionary;
	/// <summary>
	/// The returned object stays inactive and under the pool. Until the caller activates or
	/// reparents it, the next call can return the same object.
	/// </summary>
	public GameObject GetObject(string prefabPath) {
		ObjectCollection collection = null;
		bool existed = dictionary.TryGetValue(prefabPath , out collection);
		if (!existed) {
			collection = new ObjectCollection ();
			dictionary [prefabPath] = collection;
		}
		GameObject go = collection.GetInactiveGameObject (gameObject.transform);
		if (go == null) {
					go = CreateObject (prefabPath);
					// New instances join the collection at once, so the status count includes
					// objects currently in use.
					collection.AddGameObject (go);
		}
		return go;
	}
	
	public void PutBackObject(GameObject pooled){
		pooled.transform.SetParent (gameObject.transform);
	}
	
	GameObject CreateObject(string prefabPath) {
		GameObject g = gameObject.LoadPrefab (prefabPath);
		g.LinkPrefab (prefabPath);
		return g;
	}

	void OnDisable() {
		if (printPoolStatusAtEnd)
			PrintPoolStatus ();
	}
	
	/// <summary>
	/// Logs how many instances exist for each prefab path, and the total across all paths.
	/// </summary>
	void PrintPoolStatus() {
		StringBuilder s = new StringBuilder ();
		s.AppendLine ("Object Pool Status :");
		int totalObjCount = 0;
		foreach (var objs in dictionary) {
			int count = objs.Value.GetObjectCount();
			s.AppendLine (" PREFAB: " +objs.Key + " COUNT: " + count);
			totalObjCount +=count;
		}
		s.AppendLine (" TOTAL: "+totalObjCount);
		CDebug.Log (s.ToString ());
	}
	
	protected override void Awake () {
		base.Awake ();
		dictionary = new Dictionary<string, ObjectCollection>();
	}
}
