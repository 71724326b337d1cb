/*
 * Decides on each enable whether a pooled ground decoration can stay where it was spawned. It
 * casts evenly spaced rays down onto the hit layer. It goes back to the pool if any ray misses or
 * if neighbouring hits differ by more than 0.05. Otherwise it snaps to the ground height and is
 * mirrored half of the time.
 */
using UnityEngine;
using GameObjectExtensions;
using SVGImporter;

public class GroundedBackground : MonoBehaviour {
	public string hitLayerName;
	int mask;

	public Vector2 begin;

	public float width;

	public SVGRenderer renderor;
	
	float rayDistance;
	int rays;

	float raySpacing = 2;

	// Use this for initialization
	void Awake ( ) {
		mask = LayerMask.GetMask(hitLayerName);
		float distance = renderor.vectorGraphics.bounds.size.x;
		// Example: an SVG 10 wide gives 2 + 5 = 7 rays, spaced 10 / 6 ≈ 1.67 apart.
		rays = 2 + Mathf.RoundToInt(distance / raySpacing);
		rayDistance = distance / (rays -1);

		begin = transform.position + Vector3.left * distance * 0.5f;
	}
	
	void OnEnable()
	{
		// Recomputes the start from the current position and the width field, replacing the value
		// set in Awake.
		begin = transform.position +  Vector3.left * width * 0.5f;
		float lastY = 0;

		for (int i = 0; i < rays; i ++) {
			Vector2 start = begin + Vector2.right * i * rayDistance;
			
			RaycastHit2D result = Physics2D.Raycast(start, Vector2.down, int.MaxValue, mask);

			if (result.collider == null)
			{
				gameObject.PutBack(); 
				return;
			}

			if (i == 0)
			{
				lastY = result.point.y;
			}
			
			// Each hit is compared with the previous one, so a gentle slope can pass as long as
			// every step stays within 0.05.
			if (Mathf.Abs(result.point.y - lastY) > 0.05f )
			{
				gameObject.PutBack();
				return;
			}
			lastY = result.point.y;
		}
		
		transform.position = new Vector3(transform.position.x, lastY, transform.position.z);
		if (Random.value > 0.5f)
		{
			transform.localScale = new Vector3(-1, 1, 1);
		}
	}

	void OnDisable()
	{
        if (ApplicationIsQuitting.isQuit)
            return;
            
		// Undoes the random flip so a reused object starts unmirrored.
		transform.localScale = Vector3.one;
	}

	// Update is called once per frame
	void Update () {
		for (int i = 0; i < rays; i ++) {
			Vector2 start = begin + Vector2.right * i * rayDistance;
			
			Debug.DrawRay(start, Vector2.down * 3, Color.red);
		}
	}
}
