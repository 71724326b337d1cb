/// <summary>
/// Hero difficulty labels; as ints they count from 0 in declared order.
/// </summary>
public enum HeroDifficulty
{
	BANAL,
	BRUTAL,
	EASY,
	NORMAL,
	HARD
}
