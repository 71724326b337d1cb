// NONE leaves the element as it is.
public enum MovieRoutineAction
{
	NONE,
	START,
	STOP
}
