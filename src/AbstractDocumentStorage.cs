/*
 * Abstract contract for saving and loading object graphs at file paths.
 */
using UnityEngine;

public abstract class AbstractDocumentStorage {


	public abstract void SaveDocument<T>(T graph, string path) where T : class;

	public abstract T LoadDocument<T>(string path) where T : class;


}
