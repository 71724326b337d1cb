/*
 * Saves and loads object graphs as binary files using BinaryFormatter, with optional timing around
 * each operation. Each operation is bracketed by StartCounting and FinishCounting on the shared
 * BenchmarkCounter, keyed by the operation name fields.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

public class BinaryFormatterDocumentStorage: AbstractDocumentStorage {
	[Tooltip("Measures performance on save / load")]
	public bool benchmark = false;

	public string saveOperationName = "Binary Save";
	public string loadOPerationName = "Binary Load";

	public BinaryFormatterDocumentStorage(bool doBenchmark=false) {
		benchmark = doBenchmark;
	}

	/// <summary>
	/// Creates or overwrites the file at path and serializes the whole graph into it.
	/// </summary>
	public override void SaveDocument<T> (T graph , string path)
	{
		if (benchmark)
			SingletonBehaviour<BenchmarkCounter>.Instance.StartCounting(saveOperationName);
		
		BinaryFormatter formatter = new BinaryFormatter ();
		using FileStream file = File.Create(path);
		formatter.Serialize (file , graph);
		file.Close();
		
		if (benchmark)
			SingletonBehaviour<BenchmarkCounter>.Instance.FinishCounting(saveOperationName);
		
	}

	/// <summary>
	/// Returns null when no file exists at path. Otherwise it deserializes and casts, so a file
	/// holding another type throws on the cast.
	/// </summary>
	public override T LoadDocument<T> (string path)
	{
		if (benchmark)
			SingletonBehaviour<BenchmarkCounter>.Instance.StartCounting(loadOPerationName);
		
		T returnValue = null;
		if (File.Exists (path)) {
			BinaryFormatter formatter = new BinaryFormatter ();
			using FileStream file = File.Open (path, FileMode.Open);
			returnValue = (T)formatter.Deserialize (file);
			file.Close ();
		}
		if (benchmark)
			SingletonBehaviour<BenchmarkCounter>.Instance.FinishCounting(loadOPerationName);
		

		return returnValue;
	}
}
