// The common singletons every scene holds.
using UnityEngine;

public static class CommonScene {
	/// <summary>
	/// Creates the Common root with one object each for ObjectPool, TVDetect, Pseudorandom,
	/// ApplicationIsQuitting and Cheats, so singleton lookups such as
	/// SingletonBehaviour&lt;ObjectPool&gt;.Instance find them.
	/// </summary>
	public static void Build() {
		var root = Scene.Add("Common", null);
		Scene.Add("ObjectPool", root.transform, typeof(ObjectPool));
		Scene.Add("TVDetect", root.transform, typeof(TVDetect));
		Scene.Add("Pseudorandom", root.transform, typeof(Pseudorandom));
		Scene.Add("ApplicationIsQuitting", root.transform, typeof(ApplicationIsQuitting));
		Scene.Add("Cheats", root.transform, typeof(Cheats));
	}
}
