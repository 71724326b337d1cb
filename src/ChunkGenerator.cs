/*
 * Hands out pooled chunk instances by prefab name: a random pick, the next name in round-robin
 * order, or the fixed start and end chunks. Callers place, parent and activate them.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only responuisible for making and deleting objects for chunks
/// </summary>
public class ChunkGenerator : SingletonBehaviour<ChunkGenerator>
{	
	public List<string> chunkNames;
	public string startChunk;
	public string endChunk;

    int nextChunkIndex;

	public Chunk GetRandomChunk()
	{
		return GetChunkWithName (chunkNames [Random.Range (0, chunkNames.Count)]);
	}

    public Chunk GetNextChunk()
    {
        // Wraps to zero after the last name, so with three names successive calls use indexes 0,
        // 1, 2, 0.
        if (nextChunkIndex == chunkNames.Count)
            nextChunkIndex = 0;
        var chunk = GetChunkWithName(chunkNames[nextChunkIndex]);
        nextChunkIndex++;
        return chunk;
    }

	public Chunk GetStartChunk()
	{
		return GetChunkWithName (startChunk);
	}

	public Chunk GetEndChunk ()
	{
		return GetChunkWithName (endChunk);
	}

	Chunk GetChunkWithName (string name)
	{
		GameObject obj = ObjectPool.Instance.GetObject (name);
		Chunk chunk = obj.GetComponent<Chunk> ();
		return chunk;
	}
}
