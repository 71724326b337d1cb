/*
 * Kinematic 2D mover: each physics step adds gravity, sets horizontal speed from targetVelocity.x,
 * then moves the body first along the ground and then vertically. Each move is a Rigidbody2D cast
 * that stops short of hits and removes the velocity part pointing into them. Normals steeper than
 * minGroundNormalY count as ground and set isGrounded, and the vertical pass stores the last such
 * normal in groundNormal for the next step's slope direction.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class PhysicsObject : MonoBehaviour 
{
	/// <summary>
	/// Lowest normal y that still counts as ground.
	/// </summary>
	public float minGroundNormalY = 0.65f;
	public float gravityModifier = 1.0f;
	public Rigidbody2D body;
	public Vector2 velocity;
	public bool isGrounded;
	public Vector2 groundNormal;
	
	public Vector2 targetVelocity;
	public LayerMask groundMask;

	/// <summary>
	/// Moves shorter than this skip the cast and go straight to the position update.
	/// </summary>
	protected const float minMoveDistance = 0.001f;
	/// <summary>
	/// Casts reach this far beyond the move, and each stop is pulled back by it, keeping a small
	/// gap from surfaces.
	/// </summary>
	protected const float shellRadius = 0.01f;
	protected ContactFilter2D contactFilter;
	
	/// <summary>
	/// Only the first 16 hits of a cast are kept.
	/// </summary>
	protected RaycastHit2D[] hitBuffer = new RaycastHit2D[16];
	protected List<RaycastHit2D> hitBufferList = new List<RaycastHit2D>(16);
	
	void Awake()
	{
		contactFilter = new ContactFilter2D();
		// Trigger colliders on the ground layers block movement too.
		contactFilter.useTriggers = true;
		contactFilter.SetLayerMask(groundMask);
	}
	
	protected void FixedUpdate ()
	{
		// Reset each step; only a hit during this step's casts sets it again.
		isGrounded = false;
		velocity += gravityModifier * Physics2D.gravity * Time.fixedDeltaTime;
		// Horizontal speed is replaced each step, while vertical speed keeps adding gravity.
		velocity.x = targetVelocity.x;
		
		// Perpendicular to the ground normal; a normal of (0, 1) gives (1, 0), and a sloped normal
		// tilts the horizontal step along the slope.
		var alongGround = new Vector2(groundNormal.y, -groundNormal.x);
		var deltaPosition = velocity * Time.fixedDeltaTime;
		var moveAlongGround = alongGround * deltaPosition.x;
		var moveVertical = Vector2.up * deltaPosition.y;
		Movement(moveAlongGround, false);
		Movement(moveVertical, true);
	}

	void Movement(Vector2 move, bool yMovement)
	{
		float distance = move.magnitude;

		if (distance > minMoveDistance)
		{
			// Number of hits, at most 16, written into the reused buffer.
			int count = body.Cast(move, contactFilter, hitBuffer, distance + shellRadius);
			hitBufferList.Clear();
			for (int i = 0; i < count; i++)
			{
				hitBufferList.Add(hitBuffer[i]);
			}

			hitBufferList.ForEach(hit => {
				var currentNormal = hit.normal;
				if (currentNormal.y > minGroundNormalY) {
					isGrounded = true;
					if (yMovement) {
						groundNormal = currentNormal;
						
						// On the vertical pass, ground hits lose their x part so that landing on a
						// slope does not push the body sideways.
						currentNormal.x = 0;
					}
				}
				
				// A negative dot means velocity points into the surface; subtracting that part
				// along the normal keeps only the sliding part.
				float projection = Vector2.Dot(velocity, currentNormal);
				if (projection < 0) {
					velocity = velocity - projection * currentNormal;
				}
				
				// The move ends at the nearest hit less the shell; e.g. a 0.5 move with a hit at
				// 0.2 travels 0.19.
				float modifiedDistance = hit.distance - shellRadius;
				distance = modifiedDistance < distance ? modifiedDistance : distance;
			});
		}
		
		// Without hits the body moves the full distance; moves at or below minMoveDistance still
		// apply their length.
		body.position = body.position + move.normalized * distance;
	}
}
