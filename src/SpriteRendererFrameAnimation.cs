using UnityEngine;

/// <summary>
/// Shows the current frame of frameAnimation on a SpriteRenderer; the animation can be swapped
/// at any time.
/// </summary>
public class SpriteRendererFrameAnimation : MonoBehaviour
{
	public SpriteRenderer spriteRenderer;
	public FrameAnimation frameAnimation;

	void Update () {
		spriteRenderer.sprite = frameAnimation.CurrentFrame ();
	}
}
