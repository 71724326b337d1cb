/// <summary>
/// The ways a game can end: NORMAL_DEAD or DROWN.
/// </summary>
public enum EndGameMethods
{
	NORMAL_DEAD,
	DROWN
}
