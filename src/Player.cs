using UnityEngine;

/// <summary>
/// The hero's movement: runs with the steering input, falls under a gravity worked out from the
/// jump height and the time to its apex, jumps on release (higher and further with more input),
/// slides down walls and jumps off them, and hangs on ropes until it jumps or the rope lets go.
/// </summary>
[RequireComponent(typeof(Controller2D))]
public class Player : MonoBehaviour
{
	public float maxJumpHeight = 3f;
	public float timeToJumpApex = .35f;
	public float moveSpeed = 6f;
	public float jumpMoveSpeed = 7f;
	public float accelerationTimeGrounded = .1f;
	public float accelerationTimeAirborne = .2f;

	// Launch speeds of a wall jump at full input: x away from the wall, y up.
	public Vector2 wallJumpOff = new Vector2(7f, 12f);
	public float wallSlideSpeedMax = 3f;

	[Header("State")]
	public Controller2D controller;
	public Vector2 velocity;
	public float gravity;
	public float maxJumpVelocity;
	public Vector2 directionalInput;
	public bool jumping;
	public bool wallSliding;
	public bool gotRope;
	public RopeSwingControl lastRopeGot;

	RopeSwingControl rope;
	float velocityXSmoothing;

	void Awake()
	{
		controller = GetComponent<Controller2D>();
		// A jump of maxJumpHeight reaching its top after timeToJumpApex: h = g t^2 / 2 and v = g t.
		gravity = -(2 * maxJumpHeight) / Mathf.Pow(timeToJumpApex, 2);
		maxJumpVelocity = Mathf.Abs(gravity) * timeToJumpApex;
	}

	void OnEnable()
	{
		velocity = Vector2.zero;
		directionalInput = Vector2.zero;
		jumping = false;
		wallSliding = false;
		PlayerControl.Instance.RegisterMover(this, controller);
	}

	void OnDisable()
	{
		if (gotRope)
			LeaveRope();
	}

	void Update()
	{
		if (gotRope)
		{
			// Hanging on the rope: the hero goes where the catch point slides, and the input swings it.
			transform.position = rope.catchPoint.position;
			rope.UpdateInput(directionalInput.x);
			return;
		}

		Vector2 oldVelocity = velocity;
		CalculateVelocity();
		HandleWallSliding();

		// Moving by the frame's mean velocity follows the jump's parabola exactly, as the arc shows it.
		controller.Move((oldVelocity + velocity) * 0.5f * Time.deltaTime, directionalInput, false);

		if (controller.collisions.above || controller.collisions.below)
			velocity.y = 0;
		if (controller.collisions.left || controller.collisions.right)
			velocity.x = 0;

		// Landing ends the jump.
		if (controller.collisions.below)
			jumping = false;
	}

	public void SetDirectionalInput(Vector2 input)
	{
		directionalInput = input;
	}

	/// <summary>
	/// Jumps from the ground, a rope or (away from it) a wall; force jumps in the air too, at full
	/// height, as a bounce.
	/// </summary>
	public void OnJumpInputDown(bool force)
	{
		float input = directionalInput.x;

		if (force)
		{
			Jump(maxJumpVelocity, velocity.x);
		}
		else if (gotRope)
		{
			LeaveRope();
			Jump(maxJumpVelocity * Mathf.Abs(input), jumpMoveSpeed * input);
		}
		else if (wallSliding)
		{
			// Only input away from the wall jumps off it.
			if (input != 0 && Mathf.Sign(input) != controller.collisions.faceDir)
				Jump(wallJumpOff.y * Mathf.Abs(input), wallJumpOff.x * input);
		}
		else if (controller.collisions.below)
		{
			Jump(maxJumpVelocity * Mathf.Abs(input), jumpMoveSpeed * input);
		}
	}

	public void CatchRope(RopeSwingControl withRope)
	{
		rope = withRope;
		gotRope = true;
		jumping = false;
		wallSliding = false;
		velocity = Vector2.zero;
	}

	public void LeaveRope()
	{
		gotRope = false;
		velocity = Vector2.zero;
		rope.PlayerLeftRope();
		rope = null;
	}

	void Jump(float up, float side)
	{
		// A release without steering is no jump.
		if (up <= 0)
			return;

		velocity = new Vector2(side, up);
		velocityXSmoothing = 0;
		jumping = true;
		wallSliding = false;
	}

	void CalculateVelocity()
	{
		// A jump keeps its launch speed across; otherwise the speed eases toward the steering.
		if (!jumping)
		{
			float targetVelocityX = directionalInput.x * moveSpeed;
			velocity.x = Mathf.SmoothDamp(velocity.x, targetVelocityX, ref velocityXSmoothing,
				controller.collisions.below ? accelerationTimeGrounded : accelerationTimeAirborne);
		}
		velocity.y += gravity * Time.deltaTime;
	}

	void HandleWallSliding()
	{
		wallSliding = (controller.collisions.left || controller.collisions.right) && !controller.collisions.below && velocity.y < 0;

		if (wallSliding && velocity.y < -wallSlideSpeedMax)
			velocity.y = -wallSlideSpeedMax;
	}
}
