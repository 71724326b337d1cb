using UnityEngine;

public class HeroFallKill : MonoBehaviour
{
    // The script that contains collision checks
	public Controller2D hero;

    // The script that represents the player playing the game (Base for both Hero and Kid)
	public Player player;

    // The time when the Hero last grounded on something or has a collision
	public float lastGroundedTime;

    // The amount of time it takes to detect that the Hero is falling
	public float fallDetectTime;

	void OnEnable()
	{
		// Enabling resets the timer, so time spent disabled, as in cutscenes, never counts as
		// falling.
		lastGroundedTime = Time.time;
	}

	void Update()
	{
        // Update when touching the ground / touching a wall on the left or right / grabbing a rope
		if (hero.collisions.below || hero.collisions.left || hero.collisions.right || player.gotRope)
        {
			// Walls and ropes count as grounded here, so sliding or swinging never triggers the
			// kill.
			lastGroundedTime = Time.time;
		}

        // If the difference in time is greater than the bare minimum detect time then it's a fall
		if (Time.time - lastGroundedTime > fallDetectTime)
        {
			Debug.Log ("fall kill");
			// This runs every frame while over the limit, so HasFailed may be called repeatedly
			// until this component is disabled.
			Fail.Instance.HasFailed (EndGameMethods.NORMAL_DEAD);
		}
	}
}
