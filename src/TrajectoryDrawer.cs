using UnityEngine;
using System.Collections.Generic;

public class TrajectoryDrawer : MonoBehaviour
{
    // List for the dotted arc
	public List<TrajectoryPoint> points;

    // Script that details movements of the Hero in a 'player friendly way' (how the mechanics, y'know)
	public Player player;

    // Collisions check of the Hero
	public Controller2D controller;

    // The amount of time a single dot takes to move its position back at start
	public float animTime;

    // Movement of the animation
	float animMoment;

    // Offset added to every point of the trajectory
	public Vector3 trajectoryDisplacement;


	void Update ()
	{
        // Without horizontal input only keep drawing while jumping and not on a rope
		if (player.directionalInput.x == 0f)
        {
			// With no horizontal input, points persist only mid-jump off a rope.
			if (!(player.jumping && !player.gotRope))
            {
				ClearPoints (0);
				return;
			}
		}

        // Full jump time (up and down)
		float fullJumpTime = player.timeToJumpApex * 2;

        // If grounded THEN we can finally draw the trajectory
		if (controller.collisions.below)
        {
            // Adjust timing so when the Hero jumps diagonally the trajectory is consistent

			float trajectoryTime = player.timeToJumpApex * 2 * Mathf.Abs (player.directionalInput.x);
			DrawOnGroundTrajectory (trajectoryTime, fullJumpTime);
        }
        else
        {
			if (player.gotRope)
            {
				// Do same timing consistency on grabbing rope

				float trajectoryTime = player.timeToJumpApex * 2 * Mathf.Abs (player.directionalInput.x);
				DrawOnGroundTrajectory (trajectoryTime, fullJumpTime);
				return;
			}
			if (player.wallSliding)
            {
					// Pushing into the wall draws nothing, because only jumps away from the wall
					// get an arc.
					if (Mathf.Sign (player.directionalInput.x) == controller.collisions.faceDir)
                {
						ClearPoints (0);
						return;
					}
				// Do same timing consistency on wall grabbing, but this is for wall jumps 

				float trajectoryTime = player.timeToJumpApex * 2 * Mathf.Abs (player.directionalInput.x);
				DrawWallSlidingTrajectory (trajectoryTime, fullJumpTime);
				return;
			}
            // Don't draw if not jumping
			if (!player.jumping)
            {
				ClearPoints (0);
				return;
			}
		}
	}

	void DrawWallSlidingTrajectory(float trajectoryTime, float maxTrajectoryTime)
    {
        // Loop the animation moment back to the start
		if (animMoment > animTime)
        {
			animMoment -= animTime;
		}
        // Advance the animation moment
		animMoment += Time.deltaTime;
		float dirInput = player.directionalInput.x;
		// Wall jump launch speeds are scaled by input magnitude, to match the ground arc's timing.
		float upCoef = player.wallJumpOff.y *  Mathf.Abs (dirInput);
		float sideCoef = player.wallJumpOff.x * dirInput;
		DrawTrajectory (trajectoryTime, upCoef, sideCoef, maxTrajectoryTime);
	}

	void DrawOnGroundTrajectory(float trajectoryTime, float maxTrajectoryTime)
    {
        // Loop the animation moment back to the start
		if (animMoment > animTime)
        {
			animMoment -= animTime;
		}
        // Advance the animation moment
		animMoment += Time.deltaTime;
		float dirInput = player.directionalInput.x;

        // Y - upward speed
		float upCoef = player.maxJumpVelocity *  Mathf.Abs (dirInput);

        // X - sideways speed
		float sideCoef = player.jumpMoveSpeed * dirInput;

		DrawTrajectory (trajectoryTime, upCoef, sideCoef, maxTrajectoryTime);
	}

	void DrawTrajectory(float trajectoryTime, float jumpSpeed, float playerSpeed, float maxTrajectoryTime)
    {
        // Split the trajectory time evenly across the points
		float timePerPoint = trajectoryTime / points.Count;

		for (int i = 0; i < points.Count; i++)
        {
            // Time of this point, shifted by the animation moment

			float pointTime = timePerPoint * (i + 1) + animMoment / animTime * timePerPoint;

            // Get Y

			float trajectoryPointY = GetTrajectoryY (pointTime, jumpSpeed);

            // Only draw points above the starting height

			if (trajectoryPointY > 0)
            {
                // Point position relative to the Hero plus the displacement
				Vector3 trajectoryPoint = player.transform.position + new Vector3 (GetTrajectoryX (pointTime, playerSpeed), GetTrajectoryY (pointTime, jumpSpeed)) + trajectoryDisplacement;
				
                // Set the point's fade and lifetime
				points [i].SetDisappear (pointTime, maxTrajectoryTime);
                
                // Set point position
				points [i].transform.position = trajectoryPoint;
                
                // Don't forget to activate it
				points [i].gameObject.SetActive (true);
			} else
            {
                // Otherwise hide that point
				points [i].gameObject.SetActive (false);
			}
		}
	}

	void ClearPointsOnPlayer()
	{
		for (int i = 0; i < points.Count; i++)
        {
			float dst = Vector3.Distance (points [i].transform.position, player.transform.position);
			if (dst < 0.3f)
            {
				if (points [i].gameObject.activeSelf)
                {
					points [i].gameObject.SetActive (false);
				}
			}
		}
	}

	float GetTrajectoryY(float time, float jumpSpeed)
	{
        // Height at the given time: 0.5 * g * t^2 + v * t
		return 0.5f * Mathf.Pow (time, 2f) * player.gravity + jumpSpeed * time;
	}

	float GetTrajectoryX(float time, float playerSpeed)
	{
		return time * playerSpeed;
	}

    // Hide the points from the given index on
	void ClearPoints( int fromIndex )
	{
		for (int i = fromIndex; i < points.Count; i++)
        {
			points [i].gameObject.SetActive (false);
		}
	}
}
