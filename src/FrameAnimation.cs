using UnityEngine;

/// <summary>
/// A looping run of sprites, one full cycle every animationTime seconds. Each object keeps its
/// own copy, so objects can play it out of step.
/// </summary>
public class FrameAnimation : MonoBehaviour
{
	public Sprite[] frames;
	public float animationTime = 1f;

	float startTime;

	/// <summary>
	/// Starts the cycle again, already delay seconds into it.
	/// </summary>
	public void RestartAnimation (float delay) {
		startTime = Time.time - delay;
	}

	public Sprite CurrentFrame () {
		// Without frames there is nothing to show.
		if (frames == null || frames.Length == 0) {
			return null;
		}
		float phase = (Time.time - startTime) % animationTime / animationTime;
		return frames [(int)(phase * frames.Length) % frames.Length];
	}
}
