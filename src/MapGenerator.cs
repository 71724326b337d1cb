/*
 * Lays chunks end to end in a container. It starts with the start chunk at the container's
 * position, fills with random chunks, and ends with the end chunk. Each chunk is parented and
 * activated.
 */
using UnityEngine;

/// <summary>
/// Creates a map from chunks. Keeps track of created chunks.
/// </summary>
public class MapGenerator : SingletonBehaviour<MapGenerator>
{
	public int totalChunks;

	public void MakeMap(Transform container, int numberOfChunks)
	{
		Chunk lastChunk = null;
		for (int i = 0; i < numberOfChunks; i++)
		{
			if (lastChunk == null)
			{
				Chunk chunk = ChunkGenerator.Instance.GetStartChunk ();
				chunk.transform.position = container.position;
				lastChunk = chunk;
			}
			else
			{
				// With one chunk, only the start chunk is made. With two, the start chunk is
				// followed by the end chunk.
				Chunk nextChunk =  i == numberOfChunks - 1 ?
					ChunkGenerator.Instance.GetEndChunk ()
					:
					ChunkGenerator.Instance.GetRandomChunk ();
				nextChunk.PlaceAfterChunk (lastChunk);
				lastChunk = nextChunk;
			}
			lastChunk.transform.SetParent (container);
			lastChunk.gameObject.SetActive (true);
			totalChunks++;
		}
	}
}
