/*
 * Singleton that turns the registered touch handler's horizontal value into directional input for
 * the registered Player on each physics step. RegisterMover and RegisterTouchHandler must both
 * have been called before FixedUpdate does anything, and it also returns early while the player or
 * the handler is inactive. Each step it first records the furthest grounded x position in Levels.
 * Then, unless a movie controls the hero, it either uses up a pending jump flag set by ShouldJump
 * or applies dead-zone and quicksand scaling to the axis value.
 */
using UnityEngine;

public class PlayerControl : SingletonBehaviour<PlayerControl>
{
	public Player playerMover;
    public Controller2D playerController;
    public AbstractPlayerControlTouchHandler touchHandler;

    public CanvasGroup inputCanvasGroup;
    public GameObject trajectory;

    public float maxJump;
    public float maxSpeed;
    public float maxJumpSpeed;
    public float currentJump;
    public float currentJumpSpeed;
    public float currentSpeed;
    public float accelerationTime;

    public float magnitude;
    public float dampedMagnitude;
    public bool shouldJump;

    public float quicksandAmount;

    public bool invertControls;

    [Range(0,1)]
    public float deadZone;

    public bool inputEnabled
    {
        get
        {
            return inputCanvasGroup.interactable;
        }
        set
        {
            inputCanvasGroup.interactable = value;
        }
    }

    public bool trajectoryEnabled
    {
        get
        {
            return trajectory.activeSelf;
        }
        set
        {
            trajectory.SetActive(value);
        }
    }

    public void RegisterMover(Player mover, Controller2D controller)
    {
        this.playerMover = mover;
        this.playerController = controller;
        this.dampedMagnitude = 0f;
        this.inputEnabled = true;
    }

    public void RegisterTouchHandler(AbstractPlayerControlTouchHandler handler)
    {
        this.touchHandler = handler;
        this.dampedMagnitude = 0f;
    }

    public bool HeroInRange(Transform ofTransform, float range)
    {
        return Vector3.Distance(ofTransform.position, playerMover.transform.position) < range;
    }

    public void DisableHero()
    {
        this.playerMover.gameObject.SetActive(false);
    }

    public void ShouldJump()
    {
        shouldJump = true;
    }

    public Transform GetPlayerTransform()
    {
        if(playerMover == null)
        {
            return null;
        }

        return playerMover.transform;
    }

    public float GetCurrentPlayerSpeed()
    {
        return playerMover.velocity.magnitude;
    }

    public bool IsPlayerGrounded()
    {
        // A movie-controlled hero counts as grounded, so distance tracking keeps working during
        // scripted motion even when the controller reports no ground below.
        return playerController.collisions.below || SingletonBehaviour<HeroMovieControl>.Instance.controlledByMovie;
    }

    public void Quicksand(float amount)
    {
        this.quicksandAmount = amount;
    }

    void FixedUpdate()
    {
        if(playerMover == null || !playerMover.gameObject.activeSelf){return;}

        if(touchHandler == null || touchHandler.gameObject.activeSelf == false)
        {
            return;
        }

        // Only grounded positions raise the record, so ground passed over mid-jump counts only
        // after the player lands beyond it.
        if(playerMover.transform.position.x > Levels.Instance.metersRanInThisLevel && IsPlayerGrounded())
        {
            Levels.Instance.SetMetersRanInThisLevel(playerMover.transform.position.x);
        }

        if(SingletonBehaviour<HeroMovieControl>.Instance.controlledByMovie)
        {
            return;
        }

        // A jump uses up the whole step: no new directional input is set on that step, and the
        // flag is cleared so the jump fires once.
        if(shouldJump)
        {
            playerMover.OnJumpInputDown(false);
			shouldJump = false;
        }
        else
        {
            CalculateInputAxis();
        }
    }

    void CalculateInputAxis()
    {
        magnitude = InsertDeadzone(touchHandler.GetCurrentValue());
        
        if(quicksandAmount > 0)
        {
            // Quicksand scales the input down; with amount 0.5 and full input 1, magnitude becomes
            // 1 * 0.6 * 0.5 = 0.3, and an amount of 1 removes horizontal input entirely.
            magnitude = magnitude * 0.6f * (1 - quicksandAmount);
        }

        playerMover.SetDirectionalInput(new Vector2(magnitude, 0f));
    }

    float InsertDeadzone(float currentValue)
    {
        // The bounds are inclusive; with deadZone 0.1, an input of 0.1 becomes 0 while 0.11 passes
        // through unchanged, with no rescaling.
        if(currentValue <= deadZone && currentValue >= -deadZone)
        {
            currentValue = 0f;
        }

        return currentValue;
    }
}
