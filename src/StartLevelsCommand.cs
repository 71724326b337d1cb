/// <summary>
/// Names three ways the levels can be started, held as plain enum values.
/// </summary>
public enum StartLevelsCommand
{
	START_LEVELS,
	NEXT_LEVEL,
	LEVEL_TRANSITION
}
