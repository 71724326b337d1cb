/*
 * Holds a level's settings as an asset and hands out its chunks in a generated order. GetChunk
 * keeps chunk indexes in generatedChunkIndexes. It clears them when index 0 is requested, and
 * appends a shuffled pass over every chunk when the requested position is past the end. The
 * private helpers build index lists by chunk difficulty and choose a difficulty sequence for a
 * hero difficulty, falling back to the banal sequence.
 */
using UnityEngine;
using System.Collections.Generic; 
using System.Linq;

[CreateAssetMenu(fileName = "New Level Description", menuName = "Level Description")]
public class LevelDescription : ScriptableObject
{
	public ChunkDescription first, last, tutorial;
	public ChunkDescription[] chunks;

	public ChunkDifficulties[] levelSequenceBanal;
	public ChunkDifficulties[] levelSequenceEasy;
	public ChunkDifficulties[] levelSequenceNormal;
	public ChunkDifficulties[] levelSequenceHard;

	public LevelFlavor flavor;

	public Color groundColor;
	public Color wateryColor;

	public Vector3 respawnPointLocation;

	public string backgroundName;

	public Sprite splashParticle;
	public Sprite quickStartImage;
	public Sprite quickStartImageTwo;
	public Sprite quickStartImageThree;
	public Sprite tryAgainIcon;

	public string[] groundBgs;

	public string ingroundDecoName;
	public string ingroundDecoNameNoRotate;

	public bool slipperyFloor;
	public string enemyName;
	public string portalName;

	public AudioClip music;
	public AudioClip ambient;
	public SoundClip footstep;

	public List<int> generatedChunkIndexes;

	public ChunkDescription GetChunk(int chunkIndex)
	{
		// Index 0 starts a new run and discards the earlier order.
		if (chunkIndex == 0)
			ClearChunkIndexes ();

		// Each extension appends one full permutation: with 3 chunks, asking for index 3 after 0
		// to 2 appends another order such as 2, 0, 1.
		if (generatedChunkIndexes.Count <= chunkIndex)
		{
            //add new segments to the list
            var withIndex = chunks.Select((c, index) =>
            {
                return index;
            });

            // OrderBy takes one Pseudorandom value per element as its key, so the shuffle follows
            // that generator's state.
            var randomOrder = withIndex.OrderBy((d) =>
            {
                return SingletonBehaviour<Pseudorandom>.Instance.Value();
            });

            foreach (var index in randomOrder)
                generatedChunkIndexes.Add(index);
		} 
		
		return chunks[generatedChunkIndexes[chunkIndex]];
	}

	private void ClearChunkIndexes()
	{
		generatedChunkIndexes = new List<int> ();
	}

	private void AddChunkIndexes(ChunkDifficulties[] withDifficulties)
	{
		for (int i = 0; i < withDifficulties.Count (); i++) 
		{
			AddChunksIndexesByDifficulty (withDifficulties [i]);
		}
	}

	private void AddChunksIndexesByDifficulty(ChunkDifficulties difficulty)
	{
		switch (difficulty) 
		{
		case ChunkDifficulties.ALL_EASY:
			// Appends every easy chunk index in shuffled order.
			generatedChunkIndexes.AddRange (GetChunkIndexesBySpecificDifficulty (ChunkDifficulties.EASY)
				.OrderBy(item=>SingletonBehaviour<Pseudorandom>.Instance.Value()));
			break;
		case ChunkDifficulties.ALL_HARD:
			generatedChunkIndexes.AddRange (GetChunkIndexesBySpecificDifficulty (ChunkDifficulties.HARDER)
				.OrderBy(item=>SingletonBehaviour<Pseudorandom>.Instance.Value()));
			break;
		case ChunkDifficulties.EASY:
			// Appends the first easy index in array order that differs from the last appended one;
			// First needs at least one such index.
			generatedChunkIndexes.Add (GetChunkIndexesBySpecificDifficulty (ChunkDifficulties.EASY).
				Where(i=> { 
				if(generatedChunkIndexes.Count() == 0)
					return true;
				else
					return generatedChunkIndexes[generatedChunkIndexes.Count() - 1] != i;
				}).
				First());
			break;
		case ChunkDifficulties.HARDER:
			generatedChunkIndexes.Add (GetChunkIndexesBySpecificDifficulty (ChunkDifficulties.HARDER).
				Where(i=> { 
					if(generatedChunkIndexes.Count() == 0)
						return true;
					else
						return generatedChunkIndexes[generatedChunkIndexes.Count() - 1] != i;
				}).
				First());
			break;
		case ChunkDifficulties.RANDOM:
			// Shuffles all chunks and keeps the first one whose index differs from the last
			// appended index, so the same index is not appended twice in a row.
			generatedChunkIndexes.Add (chunks.OrderBy (item => SingletonBehaviour<Pseudorandom>.Instance.Value ())
				.Select (c => chunks.ToList().IndexOf(c))
				.Where (i=> { 
					if(generatedChunkIndexes.Count() == 0)
						return true;
					else
						return generatedChunkIndexes[generatedChunkIndexes.Count() - 1] != i;
				}).
				First());
			break;
		}
	}

	private IEnumerable<int> GetChunkIndexesBySpecificDifficulty(ChunkDifficulties withDiff)
	{
		// IndexOf returns a chunk's first position, so a chunk listed twice maps to its earlier
		// index.
		return chunks.Where(c => c.difficulty == withDiff).Select(c => chunks.ToList().IndexOf(c));
	}

	private ChunkDifficulties[] LevelSequenceForDifficulty(HeroDifficulty forDifficulty)
	{
		// The requested difficulty goes through Levels.GetDifficulty first, and the mapped value
		// picks the array.
		forDifficulty = SingletonBehaviour<Levels>.Instance.GetDifficulty (forDifficulty);

		switch (forDifficulty) 
		{
		case HeroDifficulty.BANAL:
			return ReturnWithFallback( levelSequenceBanal);
		
		case HeroDifficulty.EASY : 
			return ReturnWithFallback( levelSequenceEasy);
		
		case HeroDifficulty.NORMAL: 
			return ReturnWithFallback( levelSequenceNormal);
		
		case HeroDifficulty.HARD :
			return ReturnWithFallback( levelSequenceHard);
		
		default:
			return levelSequenceBanal;
		}
	}

	private ChunkDifficulties[] ReturnWithFallback(ChunkDifficulties[] levelSeq)
	{
		// An empty sequence falls back to the banal one.
		if (levelSeq.Length == 0)
			return levelSequenceBanal;
		else
			return levelSeq;
	}

	public string GetRandomGroundBgPrefabName()
	{
		// Integer Random.Range excludes its upper bound, giving 0 to Length minus 1; groundBgs
		// needs at least one entry.
		return groundBgs[Random.Range(0, groundBgs.Length)];
	}

	private ChunkDescription GetRandom()
	{
		return chunks[SingletonBehaviour<Pseudorandom>.Instance.Range(0, chunks.Length)];
	}
}
