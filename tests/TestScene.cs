// Each test builds the start's scene on a data folder of its own; tests run one at a time (one engine).
using System;
using System.IO;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class TestScene {
	// A new scene on a new data folder, or on the given one to see what an earlier scene saved.
	public static string Build(string dataDir = null) {
		dataDir ??= Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
		// The same random numbers in every run, so a level's layout does not vary between runs.
		UnityEngine.Random.InitState(7);
		Scene.Build();
		return dataDir;
	}

	// The player picks the first hero (the tutorial's) and plays, from the menu: the run starts.
	public static void StartRun() {
		Do("wait 0.1", "click EnterHeroSelect", "wait 0.5", "click HeroButton", "wait 0.1");
		Xunit.Assert.Equal(ViewNames.PLATFORMER, ViewSwitcher.Instance.ActiveView());
	}

	public static void Do(params string[] lines) {
		foreach (var line in lines) Host.Do(line);
	}
}
