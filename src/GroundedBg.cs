/*
 * Checks a pooled decoration's footing on each enable by casting rays down from evenly spaced
 * points between the begin and end markers. It goes back to the pool on a miss, on ground tagged
 * as a moving platform, or on a height step above 0.05. Otherwise it snaps to the ground height
 * and is mirrored half of the time.
 */
using UnityEngine;
using GameObjectExtensions;

public class GroundedBg : MonoBehaviour {
	public string hitLayerName;
	int mask;
	public Transform begin;
	public Transform end;
	float rayDistance;
	int rays;

	float raySpacing = 2;

	// Use this for initialization
	void Awake ( ) {
		mask = LayerMask.GetMask(hitLayerName);
		float distance = end.position.x - begin.position.x;
		// Example: markers 8 apart give 2 + 4 = 6 rays, spaced 1.6 apart.
		rays = 2 + Mathf.RoundToInt(distance / raySpacing);
		rayDistance = distance / (rays -1);
	}
	
	void OnEnable()
	{
		float lastY = 0;

		for (int i = 0; i < rays; i ++) {
			Vector2 start = (Vector2) begin.position + Vector2.right * i * rayDistance;
			RaycastHit2D result = Physics2D.Raycast(start, Vector2.down, int.MaxValue, mask);

			// Moving platforms are rejected so the decoration is not left standing where the
			// ground moves away.
			if (result.collider == null || result.collider.gameObject.tag == "moving platform")
			{
				gameObject.PutBack();
				return;
			}

			if (i == 0)
			{
				lastY = result.point.y;
			}

			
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
        
		transform.localScale = Vector3.one;
	}

	// Update is called once per frame
	void Update () {
	
	}
}
