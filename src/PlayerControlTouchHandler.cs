/*
 * Virtual joystick that maps the pointer's x position within rectTransform to a value from -1 to 1
 * and exposes it to PlayerControl. Pointer down and drag set the DOWN state and recompute the
 * value; a release after DOWN zeroes it and requests a jump. TransformRemoteToInput is a separate
 * path that sets the value directly and requests a jump when a touch ends or the joystick B button
 * is pressed. After BlockAndZero, these input methods ignore calls until Unblock.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PlayerControlTouchHandler : AbstractPlayerControlTouchHandler, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    [Header("State")]
    public InputStates currentState;

    [Range(-1,1)]
    public float currentValue;

    [Header("Links")]
    public RectTransform rectTransform;
    public RectTransform handleRect;
    public CanvasGroup canvasGroup;
    public float maxX = 80f;

    bool blocked;

    public override float GetCurrentValue()
    {
        return currentValue;
    }

    protected virtual void OnEnable()
    {
        this.blocked = false;
        this.currentState = InputStates.UP;
        Vector2 pos = handleRect.anchoredPosition;
        pos.x = 0;
        handleRect.anchoredPosition = pos;
        // Each enable registers this handler again, replacing the one registered before; SetInput
        // with x at 0 then resets the value to 0.
        PlayerControl.Instance.RegisterTouchHandler(this);
        SetInput(pos);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if(blocked){return;}
        
        currentState = InputStates.DOWN;
        TransformIntoInput(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if(blocked){return;}

        currentState = InputStates.DOWN;
        TransformIntoInput(eventData);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if(blocked){return;}

        // Only a release that follows a press triggers a jump, so an up event after BlockAndZero
        // has reset the state does nothing.
        if(currentState == InputStates.DOWN)
        {
            currentState = InputStates.UP;
            currentValue = 0;
            PlayerControl.Instance.ShouldJump();
        }
    }

    public void TransformRemoteToInput(float val)
    {
        if(blocked){return;}

        if(Input.touches.Length > 0)
        {
            for(int i = 0; i < Input.touches.Length; i++)
            {
                Touch t = Input.GetTouch(i);

                // At most one jump is requested per call, even if several touches end in the same
                // frame.
                if(t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
                {
                    PlayerControl.Instance.ShouldJump();
                    break;
                }
            }
        }
        else if(Input.GetButtonDown("Apple Joystick B"))
        {
            PlayerControl.Instance.ShouldJump();
        }

        currentValue = Mathf.Clamp(val, -1, 1);
    }

    public void BlockAndZero()
    {
        blocked = true;
        currentState = InputStates.UP;
		currentValue = 0;
    }

    public void Unblock()
    {
        blocked = false;
    }

    private void TransformIntoInput(PointerEventData eventData)
    {
        Vector2 localCursor = new Vector2();
        // A point that cannot be mapped into the rectangle's plane leaves the previous value
        // unchanged.
        if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, eventData.position, eventData.pressEventCamera, out localCursor))
        {
            return;
        }

        SetInput(localCursor);
    }

    private void SetInput(Vector2 localCursor)
    {
        if (localCursor.x < -1f * maxX)
        {
            localCursor.x = -maxX;
        }
        if (localCursor.x > 1f * maxX)
        {
            localCursor.x = maxX;
        }

        // With maxX at 80, a cursor at x 40 gives 0.5, and x 120 is clamped to 80 and gives 1; the
        // sign flips when controls are inverted.
        this.currentValue = (localCursor.x / maxX) * (PlayerControl.Instance.invertControls ? -1 : 1);
    }
}
