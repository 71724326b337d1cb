/*
 * Plays and stops the gift screen's confetti particles.
 */
using UnityEngine;

public class FreeGiftConfetti : MonoBehaviour
{
  public ParticleSystem particles;
  public Camera attachedCamera;

  public void Play()
  {
    // The position is half a unit in front of the camera and one orthographic size up, so a size
    // of 5 places it at the view's top edge.
    transform.position = attachedCamera.transform.position + Vector3.forward * 0.5f + Vector3.up * attachedCamera.orthographicSize;
    particles.Play();
  }

  public void Stop()
  {
    particles.Stop();
  }
}
