/*
 * Drives a PhysicsObject at a set horizontal speed and lets it jump for a short time after it was
 * last grounded.
 */
using UnityEngine;

public class PlayerMover : MonoBehaviour
{
    public PhysicsObject toMove;

    public Vector2 currentVelocity;

    public float lastGroundedTime;
    public float maxLastGroundedTime = 0.1f;
    public float currentSpeed;

    void OnEnable()
    {
    }

    public void Jump(float withForce)
    {
        if(IsInGroundedTreshold())
        {            
            this.toMove.velocity.y = withForce;
            this.toMove.targetVelocity.x = currentSpeed;
        }
    }

    public bool IsInGroundedTreshold()
    {
        // With maxLastGroundedTime at 0.1, a jump 0.08 s after the last grounded physics step
        // still succeeds, while one at 0.1 s fails.
        return (Time.time - lastGroundedTime) < maxLastGroundedTime;
    }

    public bool IsGrounded()
    {
        return this.toMove.isGrounded;
    }

    void FixedUpdate()
    {
        if(this.toMove.isGrounded)
        {
            lastGroundedTime = Time.time;
            // While grounded, the horizontal target is reset to currentSpeed on every physics
            // step.
            toMove.targetVelocity.x = currentSpeed;
        }
    }
}
