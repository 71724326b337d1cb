/// <summary>
/// The four helicopter moves, matching HelicopterEnabler's Land, TakeOff, Descend and GoUp.
/// </summary>
public enum HelicopterActionNames
{
	LAND,
	TAKEOFF,
	DESCEND,
	UP
}
