/*
 * Abstract base for components that accept horizontal and vertical speed values.
 */
using UnityEngine;

public abstract class PlayerInputReceiver : MonoBehaviour
{
    public abstract void SetHorizontalSpeed(float horizontalSpeed);

    public abstract void SetVerticalSpeed(float verticalSpeed);
}
