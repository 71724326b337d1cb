/// <summary>
/// The look of a level; cast to an index from 0 to pick flavoured art.
/// </summary>
public enum LevelFlavor
{
	JUNGLE,
	TEMPLE,
	MOUNTAIN,
	CASTLE,
	TOMB
}
