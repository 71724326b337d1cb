using UnityEngine;
using System.Collections.Generic;
using System.Diagnostics;

/// <summary>
/// Measures named operations: FinishCounting logs the time since StartCounting of the same name.
/// </summary>
public class BenchmarkCounter : SingletonBehaviour<BenchmarkCounter> {
	Dictionary<string, Stopwatch> counters = new Dictionary<string, Stopwatch>();

	public void StartCounting(string operationName) {
		counters[operationName] = Stopwatch.StartNew();
	}

	public void FinishCounting(string operationName) {
		Stopwatch counter;
		if (!counters.TryGetValue(operationName, out counter)) return;
		counters.Remove(operationName);
		UnityEngine.Debug.Log(operationName + ": " + counter.Elapsed.TotalMilliseconds + " ms");
	}
}
