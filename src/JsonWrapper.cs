using System;
using UnityEngine;

/// <summary>
/// A string array in a form JsonUtility can write and read (it cannot take a bare array).
/// </summary>
[Serializable]
public class JsonWrapper
{
	public string[] values;

	// For JsonUtility, which builds the object before filling its fields.
	JsonWrapper () {
	}

	public JsonWrapper (string[] values) {
		this.values = values;
	}

	public string Serialized () {
		return JsonUtility.ToJson (this);
	}

	public static JsonWrapper FromJson (string json) {
		return JsonUtility.FromJson<JsonWrapper> (json);
	}
}
