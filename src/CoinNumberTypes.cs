/// <summary>
/// Picks a coin count: this game's, the total, or before this game.
/// </summary>
public enum CoinNumberTypes
{
	THIS_GAME,
	TOTAL,
	TOTAL_BEFORE_THIS_GAME
}
