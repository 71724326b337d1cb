/// <summary>
/// Whether an input is up or down: UP is 0, DOWN is 1.
/// </summary>
public enum InputStates
{
	UP,
	DOWN
}
