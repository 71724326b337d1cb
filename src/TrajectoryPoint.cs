using UnityEngine;

public class TrajectoryPoint : MonoBehaviour
{
    // The time left until the point disappears
	float disappearCounter;

	SpriteRenderer sprite;

	void Awake()
	{
		sprite = GetComponent<SpriteRenderer>();
	}

    // Get alpha based on given time and max time so we can calculate ratio and multiply it with max alpha so it's smooth
	public void SetDisappear(float inTime, float maxTime)
	{
		disappearCounter = inTime;
		// Alpha rises with time along the arc. Example: inTime 0.1 and maxTime 0.6 give 0.25 +
		// 0.75 × 0.5 = 0.625.
		float alpha = 0.25f + 0.75f * ((inTime + 0.2f) / maxTime);
		Color drawColor = Color.white.Transparent (alpha);
		sprite.color = drawColor;
	}
	
	void Update ()
	{
		disappearCounter -= Time.deltaTime;
		// A point hides itself after its own time unless SetDisappear refreshes it each frame.
		if (disappearCounter <= 0f)
        {
			gameObject.SetActive (false);
		}
	}
}
