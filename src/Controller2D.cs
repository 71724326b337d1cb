using UnityEngine;

/// <summary>
/// Moves its object by the asked amount, stopping at the colliders of collisionMask that rays cast
/// from the edges of its box meet, and remembers which sides touched.
/// </summary>
[RequireComponent(typeof(BoxCollider2D))]
public class Controller2D : MonoBehaviour
{
	// The rays start this far inside the box, so a box resting on the ground still finds it.
	const float skinWidth = .015f;
	const float dstBetweenRays = .25f;

	public LayerMask collisionMask;
	public float maxSlopeAngle = 80;

	public CollisionInfo collisions;

	BoxCollider2D boxCollider;
	int horizontalRayCount;
	int verticalRayCount;
	float horizontalRaySpacing;
	float verticalRaySpacing;
	Vector2 bottomLeft, bottomRight, topLeft;

	void Awake()
	{
		boxCollider = GetComponent<BoxCollider2D>();
		collisions.faceDir = 1;
	}

	/// <summary>
	/// Moves by moveAmount as far as the colliders allow; standingOnPlatform counts the object as
	/// grounded whatever the rays found. The steering input is not needed against solid boxes.
	/// </summary>
	public void Move(Vector2 moveAmount, Vector2 input, bool standingOnPlatform)
	{
		UpdateRaycastOrigins();
		collisions.Reset();
		collisions.moveAmountOld = moveAmount;

		// Facing only changes with a horizontal move, so a standing object keeps its last side.
		if (moveAmount.x != 0)
			collisions.faceDir = (int)Mathf.Sign(moveAmount.x);

		HorizontalCollisions(ref moveAmount);
		if (moveAmount.y != 0)
			VerticalCollisions(ref moveAmount);

		transform.Translate(moveAmount);

		if (standingOnPlatform)
			collisions.below = true;
	}

	void HorizontalCollisions(ref Vector2 moveAmount)
	{
		float directionX = collisions.faceDir;
		// Even without a horizontal move, a short ray on the facing side keeps a touched wall known.
		float rayLength = Mathf.Max(Mathf.Abs(moveAmount.x), skinWidth) + skinWidth;

		for (int i = 0; i < horizontalRayCount; i++)
		{
			Vector2 rayOrigin = directionX == -1 ? bottomLeft : bottomRight;
			rayOrigin += Vector2.up * (horizontalRaySpacing * i);
			RaycastHit2D hit = Physics2D.Raycast(rayOrigin, Vector2.right * directionX, rayLength, collisionMask);

			// A ray starting inside a collider (one moving through us) does not stop the move.
			if (!hit || hit.distance == 0)
				continue;

			moveAmount.x = Mathf.Min(Mathf.Abs(moveAmount.x), hit.distance - skinWidth) * directionX;
			rayLength = hit.distance;
			collisions.left = directionX == -1;
			collisions.right = directionX == 1;
		}
	}

	void VerticalCollisions(ref Vector2 moveAmount)
	{
		float directionY = Mathf.Sign(moveAmount.y);
		float rayLength = Mathf.Abs(moveAmount.y) + skinWidth;

		for (int i = 0; i < verticalRayCount; i++)
		{
			// The rays are cast from where the horizontal move has already taken the box.
			Vector2 rayOrigin = directionY == -1 ? bottomLeft : topLeft;
			rayOrigin += Vector2.right * (verticalRaySpacing * i + moveAmount.x);
			RaycastHit2D hit = Physics2D.Raycast(rayOrigin, Vector2.up * directionY, rayLength, collisionMask);

			if (!hit || hit.distance == 0)
				continue;

			moveAmount.y = (hit.distance - skinWidth) * directionY;
			rayLength = hit.distance;
			collisions.below = directionY == -1;
			collisions.above = directionY == 1;
			// Ground steeper than maxSlopeAngle cannot be stood on: the mover slides down it.
			if (directionY == -1)
				collisions.slidingDownMaxSlope = Vector3.Angle(hit.normal, Vector3.up) > maxSlopeAngle;
		}
	}

	void UpdateRaycastOrigins()
	{
		Bounds bounds = boxCollider.bounds;
		float width = bounds.size.x - skinWidth * 2, height = bounds.size.y - skinWidth * 2;
		bottomLeft = new Vector2(bounds.min.x + skinWidth, bounds.min.y + skinWidth);
		bottomRight = new Vector2(bounds.max.x - skinWidth, bounds.min.y + skinWidth);
		topLeft = new Vector2(bounds.min.x + skinWidth, bounds.max.y - skinWidth);

		horizontalRayCount = Mathf.Max(2, Mathf.RoundToInt(height / dstBetweenRays));
		verticalRayCount = Mathf.Max(2, Mathf.RoundToInt(width / dstBetweenRays));
		horizontalRaySpacing = height / (horizontalRayCount - 1);
		verticalRaySpacing = width / (verticalRayCount - 1);
	}

	public struct CollisionInfo
	{
		public bool above, below;
		public bool left, right;
		public bool slidingDownMaxSlope;
		public Vector2 moveAmountOld;
		public int faceDir;

		public void Reset()
		{
			above = below = false;
			left = right = false;
			slidingDownMaxSlope = false;
		}
	}
}
