/*
 * Each frame moves the on-screen joystick handle toward the touch handler's value, eased while the
 * pointer is down and snapped there otherwise.
 */
using UnityEngine;

public class PlayerControlHandleMover : MonoBehaviour
{
    public float maxChangeSpeed;
    public float minChangeSpeed;
    public float maxX;
    public InputStates inputState;
    public PlayerControlTouchHandler touchHandler;
    public RectTransform handledRect;

    public void Update()
    {
        Vector2 pos = handledRect.anchoredPosition;

        float value = (touchHandler.currentValue * (PlayerControl.Instance.invertControls ? -1 : 1));
        float currentX = pos.x / maxX;
        // Easing speed grows with the distance between target and current normalized position and
        // has minChangeSpeed as its floor; for example, value 1, currentX 0.5 and maxChangeSpeed 4
        // give 2.
        float diff = Mathf.Abs((value - currentX) * maxChangeSpeed);
        if(diff < minChangeSpeed)
        {
            diff = minChangeSpeed;
        }

        inputState = touchHandler.currentState;
        float target = inputState == InputStates.DOWN ? 
            Mathf.Lerp(pos.x, value * maxX, Time.deltaTime * diff) :
            value * maxX;

        pos.x = target;
        handledRect.anchoredPosition = pos;
    }
}
