/// <summary>
/// The stages of an icicle: hanging still, shaking once the player is near, and falling.
/// </summary>
public enum IcycleStates
{
	STATIC,
	SHAKING,
	FALLING
}
