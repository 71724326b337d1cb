// The start: builds the scene as the engine would load it, then plays the typed host actions from standard input.
using System;

public static class Program {
	public static void Main() {
		Scene.Build();
		string line;
		while ((line = Console.ReadLine()) != null)
			if (!Host.Do(line)) break;
		Host.Do("quit");
	}
}
