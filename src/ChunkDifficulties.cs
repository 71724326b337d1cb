/// <summary>
/// How hard a chunk is, and the steps of a level's difficulty sequence: one easy or harder chunk,
/// all easy or all hard chunks shuffled, or any chunk.
/// </summary>
public enum ChunkDifficulties
{
	EASY,
	HARDER,
	ALL_EASY,
	ALL_HARD,
	RANDOM
}
