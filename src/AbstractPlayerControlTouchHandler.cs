using UnityEngine;

/// <summary>
/// An input source for PlayerControl: the steering value, -1 (full left) to 1 (full right).
/// </summary>
public abstract class AbstractPlayerControlTouchHandler : MonoBehaviour
{
	public abstract float GetCurrentValue();
}
