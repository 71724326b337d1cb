using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base for spawners whose enemies live outside the chunk that spawned them; Cleanup puts every
/// such enemy back in the pool before the chunks are torn down.
/// </summary>
public abstract class SpawningEnemiesSpawnerBase : MonoBehaviour
{
	protected static readonly List<GameObject> spawnedEnemies = new List<GameObject>();

	public static void Cleanup()
	{
		foreach (GameObject enemy in spawnedEnemies)
		{
			if (enemy != null)
				enemy.PutBack();
		}
		spawnedEnemies.Clear();
	}
}
