using UnityEngine;

public class HeroSpineAnimationControl : MonoBehaviour
{
    // The script that details the collisions on the Hero and how it will react to objects
	public Controller2D playerController;

    // The script for the Hero's movements
	public Player playerMover;

    // The control on animations on the script based on an Addon called 'Spine', hence, spineAnimator
	public HeroSpineAnimator spineAnimator;

	bool lastGrounded;
	int lastDirection;

	void Update ()
	{
        // Get the state whether the Player is grounded
		bool isGrounded = SingletonBehaviour<PlayerControl>.Instance.IsPlayerGrounded ();

        // Play a footstep sound when landing
		if (!lastGrounded && isGrounded)
			Sounds.Instance.Play (Chunks.Instance.currentLevel.footstep, transform.position + Vector3.down * 0.35f);

		// Landing is detected only on the frame the state goes from airborne to grounded.
		lastGrounded = isGrounded;

        // Set the direction to play animation for going left or right
		if (lastDirection != playerController.collisions.faceDir) {
			// The direction is sent to the animator only when it changes.
			lastDirection = playerController.collisions.faceDir;
			spineAnimator.SetDirection (lastDirection);
		}

        // Animation for wallsliding
		if (playerMover.wallSliding)
			spineAnimator.WallClimb ();

        // Animation for rope grabbing
		if (playerMover.gotRope) {
			// Wall sliding does not return, so a rope or later state can override it in the same
			// frame.
			spineAnimator.Swing ();
			return;
		}

        // Animation for max sliding down on slopes
		if (playerController.collisions.slidingDownMaxSlope)
        {
			spineAnimator.SkewSlide ();
			return;
		}

        // Animation for idling
		if (playerController.collisions.below && Mathf.Abs (playerMover.velocity.magnitude) < 0.1f)
        {
			spineAnimator.Idle ();
			return;
		}

        // Animation for jumping
		if (playerController.collisions.moveAmountOld.y > 0 && !playerController.collisions.below)
        {
			float fullJumpTime = 0.267f;
			// Example: timeToJumpApex 0.3 with full input gives 0.6, so a scale of 0.267/0.6 ≈
			// 0.445 adds a somersault. With zero input this divides by zero, giving infinity and
			// no somersault.
			float animationTime = playerMover.timeToJumpApex * 2 * Mathf.Abs (playerMover.directionalInput.x);
			spineAnimator.Jump (fullJumpTime / animationTime);
			return;
		}

        // Running on ground animation
		if (playerMover.velocity.magnitude > 0 && playerController.collisions.below)
		{
			float dirInput = playerMover.directionalInput.x;
			float dirInputSign = Mathf.Sign (playerMover.directionalInput.x);
			float heroMoveSign = Mathf.Sign (playerController.collisions.moveAmountOld.x);
            
            // Check for sign difference, what it means is like whether you hold left or right on the D-Pad then let go then move
            // it back into the initial direction thus you get a velocity of ZERO for a slight moment, THUS sign difference

			if ((dirInput == 0 || dirInputSign != heroMoveSign) && Mathf.Abs(playerMover.velocity.x) > 1)
            {
					// This covers reversing or releasing input while still moving faster than 1
					// unit per second horizontally.
					spineAnimator.SlowingDown (0.3f);
					return;
			}
            // Run speed follows the Hero's velocity
			spineAnimator.Run (Mathf.Abs (playerMover.velocity.magnitude / playerMover.moveSpeed));
			return;
		}
	}

	void OnDisable()
	{
		if (ApplicationIsQuitting.isQuit) return;
		// On disable the hero falls back to idle, unless the application is quitting.
		spineAnimator.Idle ();
	}
}
