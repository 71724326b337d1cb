/// <summary>
/// Sideways direction; as ints LEFT is -1 and RIGHT is 1, a sign.
/// </summary>
public enum Direction
{
	LEFT = -1,
	RIGHT = 1
}
