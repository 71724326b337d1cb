using UnityEngine;

/// <summary>
/// Follows the target through a focus box with horizontal look-ahead, clamps x to CamControl
/// bounds, and zooms out with player speed up to maxCamSize.
/// </summary>
public class CameraFollow : MonoBehaviour
{
	public Camera cam;
	public float scaleFactor;
	public float maxCamSize;
	/** The size of the rectangle, in term of world space units that the target
	can move around without the camera moving to follow the Target. */
	public Vector2 focusAreaSize;

	private FocusArea focusArea;

    public float maxRange = int.MaxValue;


    public void SetMaxRange(float range)
    {
        this.maxRange = range;
    }

	//! The camera's vertical offset from where the target is.
	public float verticalOffset;
	//! The camera's horizontal offset from where the target is.
	public float lookAheadDstX;
	/** The camera's magnitude of movement can greatly be affected by this value.
		This is in seconds and essentially determines the speed of the camera.
	*/
	public float lookSmoothTimeX;
	/** The camera's movement in the y axis to get to the target
		can greatly be affected by this value. */
	public float verticalSmoothTime;
	/** The player that the camera follows. */

	public Controller2D target;
	public Player player;
	/** Current magnitude of movement. */
	float currentLookAheadX;
	/** Target magnitude of movement for this frame. */
	float targetLookAheadX;
	/** -1: left, 1: right. The direction of the target's movement from the previous frame. */
	float lookAheadDirX;
	/** Current speed. */
	float smoothLookVelocityX;
	float smoothVelocityY;
	float initScale;
	float currentScaleFactor;
	float smoothScaleFactor;

	//! Keep track if the camera has stopped following the target.
	bool lookAheadStopped;

	void Start() {
        // The focus area is built from the collider bounds at start, so the target needs a
        // Collider2D when Start runs.
        focusArea = new FocusArea (target.GetComponent<Collider2D>().bounds, focusAreaSize);
		// The starting orthographic size is the base that all later zoom levels are scaled from.
		initScale = cam.orthographicSize;
	}

	void LateUpdate() {
		// While the target is inactive the camera holds its last position and zoom.
		if(!target.gameObject.activeSelf)
			return;
		focusArea.Update (target.GetComponent<Collider2D>().bounds);
		Vector2 focusPosition = focusArea.centre + Vector2.up * verticalOffset;

		// Look-ahead direction only changes when the focus box actually shifts horizontally, so a
		// standing target keeps the last direction.
		if (focusArea.velocity.x != 0) {
			lookAheadDirX = Mathf.Sign (focusArea.velocity.x);
			if (focusArea.velocity.x != 0)
			{
				lookAheadStopped = false;
				targetLookAheadX = lookAheadDirX * lookAheadDstX;
			}
			else
			{
				if (!lookAheadStopped)
				{
					lookAheadStopped = true;
					targetLookAheadX = currentLookAheadX + (lookAheadDirX * lookAheadDstX - currentLookAheadX) / 4f;
				}
			}
		}

		// Look-ahead eases toward its target over lookSmoothTimeX instead of jumping when
		// direction flips.
		currentLookAheadX = Mathf.SmoothDamp (currentLookAheadX, targetLookAheadX, ref smoothLookVelocityX, lookSmoothTimeX);

		// Vertical smoothing starts from the camera's own y, so it lags behind the focus box
		// rather than tracking it exactly.
		focusPosition.y = Mathf.SmoothDamp (transform.position.y, focusPosition.y, ref smoothVelocityY, verticalSmoothTime);
		focusPosition += Vector2.right * currentLookAheadX;

		Vector3 newCamPos = focusPosition;
		// z is fixed at -10 so the camera stays in front of the 2D scene.
		newCamPos.z = -10;
		// Only x is clamped; y follows the focus area freely.
		newCamPos.x = CamControl.Instance.Restrict(newCamPos.x);
		transform.position = newCamPos;
		float inSpeed = player.velocity.magnitude;
		// Zoom fraction grows linearly with speed: with scaleFactor 0.3 and speed 6 the fraction
		// is 0.3, giving a size 1.3 times the start size.
		float newFrac = inSpeed / 6f * scaleFactor;

		// The upper bound keeps the final size at or below maxCamSize, e.g. base 5 and max 7.5
		// allow a fraction up to 0.5.
		newFrac = Mathf.Clamp(newFrac, 0f, maxCamSize / initScale - 1f);
		// Zoom changes settle over about half a second so speed spikes don't make the view jump.
		currentScaleFactor = Mathf.SmoothDamp(currentScaleFactor, newFrac, ref smoothScaleFactor, 0.5f);
		float newScale = initScale * (currentScaleFactor + 1f);
		cam.orthographicSize = newScale;
	}

	//! For debugging.
	void OnDrawGizmos() {
	}

	//! Represents the area where the camera will follow the target it desires to follow.
	struct FocusArea {

		public Vector2 centre;
		public Vector2 velocity;
		float left, right;
		float top, bottom;

		/// <summary>
		/// The box is centred horizontally on the target but sits on the target's feet vertically,
		/// extending size.y upward.
		/// </summary>
		public FocusArea(Bounds targetBounds, Vector2 size) {
			left = targetBounds.center.x - size.x / 2;
			right = targetBounds.center.x + size.x / 2;
			bottom = targetBounds.min.y;
			top = targetBounds.min.y + size.y;

			velocity = Vector2.zero;
			centre = new Vector2( (left+right)/2, (top+bottom)/2);
		}

		/// <summary>
		/// The box only moves by as much as the target pokes out of it; velocity records that shift
		/// for this frame and is zero while the target stays inside.
		/// </summary>
		public void Update(Bounds targetBounds) {
			float shiftX = 0;
			if (targetBounds.min.x < left) {
				shiftX = targetBounds.min.x - left;
			} else if (targetBounds.max.x > right) {
				shiftX = targetBounds.max.x - right;
			}
			left += shiftX;
			right += shiftX;

			float shiftY = 0;
			if (targetBounds.min.y < bottom) {
				shiftY = targetBounds.min.y - bottom;
			} else if (targetBounds.max.y > top) {
				shiftY = targetBounds.max.y - top;
			}
			top += shiftY;
			bottom += shiftY;
			centre = new Vector2( (left+right)/2, (top+bottom)/2);
			velocity = new Vector2(shiftX, shiftY);
		}
	}




}
