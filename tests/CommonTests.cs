/*
 * Checks the test scene's groundwork: frames advance Time.time without reseeding Pseudorandom,
 * ObjectPool copies a registered prefab and takes copies back, and prefs survive a Build over the
 * returned data but not a plain Build.
 */
using UnityEngine;
using Xunit;

public class CommonTests {
	[Fact]
	public void StartBuildsTheSceneAndRunsFrames() {
		TestScene.Build();
		int seed = Pseudorandom.Instance.currentRandomSeed;
		TestScene.Do("wait 1");
		Assert.True(Time.time >= 1f);
		Assert.Same(Pseudorandom.Instance, UnityEngine.Object.FindObjectOfType<Pseudorandom>());
		Assert.Equal(seed, Pseudorandom.Instance.currentRandomSeed);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void ObjectPoolHandsOutCopiesAndTakesThemBack() {
		TestScene.Build();
		var prefab = new GameObject("Crate");
		prefab.AddComponent<BoxCollider2D>().size = new Vector2(2, 3);
		Resources.Register("Test/Crate", prefab);

		var first = ObjectPool.Instance.GetObject("Test/Crate");
		first.SetActive(true);
		// Requested while first is active, the second call yields a separate copy; once first is
		// put back (deactivated and reparented under the pool) and second is active, first is
		// handed out again.
		var second = ObjectPool.Instance.GetObject("Test/Crate");
		Assert.NotSame(first, second);
		Assert.NotSame(prefab, first);
		Assert.Equal(new Vector2(2, 3), first.GetComponent<BoxCollider2D>().size);
		Assert.Equal("Test/Crate", first.GetComponent<PrefabLink>().prefabPath);

		first.PutBack();
		Assert.False(first.activeSelf);
		Assert.Same(ObjectPool.Instance.transform, first.transform.parent);
		second.SetActive(true);
		Assert.Same(first, ObjectPool.Instance.GetObject("Test/Crate"));
	}

	[Fact]
	public void PrefsAreReadBackByANewScene() {
		string data = TestScene.Build();
		SlideboyPrefs.coins = 321;
		TestScene.Build(data);
		Assert.Equal(321, SlideboyPrefs.coins);
		TestScene.Build();
		Assert.Equal(0, SlideboyPrefs.coins);
	}
}
