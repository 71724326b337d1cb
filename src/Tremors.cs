using UnityEngine;

/// <summary>
/// Shakes the camera. A tremor is felt less the farther its source is from the camera, the
/// strongest one felt wins, and the shake dies down over time.
/// </summary>
public class Tremors : SingletonBehaviour<Tremors>
{
	//! The camera's transform.
	public Transform shaken;
	//! Sources this far from the camera or farther are not felt.
	public float range = 15f;
	//! Strength lost per second.
	public float fade = 20f;
	//! Shake offset in world units per unit of strength.
	public float amplitude = 0.02f;

	public float strength;

	Vector3 offset;

	public void GiveTremors(float power, Transform source)
	{
		float distance = Vector2.Distance(source.position, shaken.position);
		// Example: power 10 at half the range is felt as 5.
		float felt = power * (1f - distance / range);
		if (felt > strength)
			strength = felt;
	}

	/// <summary>
	/// The shake is taken off before the frame's updates and put back on after the camera has
	/// followed its target, so it never adds up.
	/// </summary>
	void Update()
	{
		shaken.position -= offset;
		offset = Vector3.zero;
	}

	void LateUpdate()
	{
		strength = Mathf.MoveTowards(strength, 0f, fade * Time.deltaTime);
		offset = Random.insideUnitCircle * strength * amplitude;
		shaken.position += offset;
	}
}
