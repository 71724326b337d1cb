/*
 * Spawns fireflies around the Chunks camera at random intervals through a chain of
 * self-rescheduling Invoke calls. The chain restarts on enable and is cancelled on disable.
 */
using UnityEngine;
using DG.Tweening;
using GameObjectExtensions;

public class FireFlySpawner : MonoBehaviour
{
	public float minSpawnInt;
	public float maxSpawnInt;

	public float minSpawnX;
	public float maxSpawnX;

	public float minSpawnY;
	public float maxSpawnY;
	// Use this for initialization
	void OnEnable()
	{
		// Clearing first keeps a re-enable from running two spawn chains at once.
		CancelInvoke();

		Invoke("SpawnFirefly", GetSpawnTime());
	}

	void SpawnFirefly()
	{
		var x = Random.Range(GetSpawnX(true), GetSpawnX(false)) + Chunks.Instance.camera.position.x;
		var y = Random.Range(minSpawnY, maxSpawnY) + Chunks.Instance.camera.position.y;
		SingletonBehaviour<SpecialEffects>.Instance.AddFireFly(Vector3.right * x + Vector3.up * y);
		Invoke("SpawnFirefly", GetSpawnTime());
	}

	void OnDisable()
	{
        if (ApplicationIsQuitting.isQuit)
            return;
            
		CancelInvoke();
	}

	float GetSpawnTime()
	{
		return Random.Range(minSpawnInt, maxSpawnInt);
	}
	
	
	/// <summary>
	/// The horizontal range is symmetric, ±maxSpawnX, and doubles on TV.
	/// </summary>
	float GetSpawnX(bool min)
	{
		var dir = min ? -1f : 1;
		return (SingletonBehaviour<TVDetect>.Instance.isTV ? maxSpawnX * 2f : maxSpawnX) * dir;
	}

}
