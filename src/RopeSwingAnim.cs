using UnityEngine;
using DG.Tweening;

public class RopeSwingAnim : MonoBehaviour
{
   public float angle;
   public float swingTime;

   public float currentIntensity;
   public float lastUsedIntensity;
   public float swingingDir;
   public bool alwaysMaxSwing;
   public SoundClip ropeSound;
   public float soundMaxDistance = 7f;


   public void ChangeIntensityInput(float newIntensity)
   {
      currentIntensity = newIntensity;
   }

   public void StartSwing(float newAngle, float newSwingTime, float startDir)
   {
      transform.DOKill();
      // Only the magnitude is kept; the side to swing toward comes from the sign of startDir.
      angle = Mathf.Abs(newAngle);
      swingTime = newSwingTime;
      swingingDir = Mathf.Sign(startDir);
      currentIntensity = alwaysMaxSwing ? 1 : 0;
      lastUsedIntensity = alwaysMaxSwing ? 1 : 0;
      // Starts half-way out on the startDir side, and MakeAnim flips the direction before its
      // first tween, so the first swing heads away from it.
      transform.localRotation = Quaternion.Euler(new Vector3(0, 0, angle * 0.5f * swingingDir));
      MakeAnim();
   }

   public void StopSwinging()
   {
      transform.DOKill();
   }
   
   private void MakeAnim()
   {
      swingingDir *= -1;
      
      // Averages the player input with the previous intensity turned toward the new side. Example:
      // input 1, last 0.5, heading positive gives (1 + 0.5) / 2 = 0.75.
      lastUsedIntensity = (currentIntensity + swingingDir * Mathf.Abs(lastUsedIntensity)) * 0.5f;

      if (Mathf.Sign(lastUsedIntensity) != Mathf.Sign(swingingDir))
      {
	      lastUsedIntensity *= 0.5f;
      }
      
      float targetAngle = angle * swingingDir;

      if (!alwaysMaxSwing)
      {
	      // Scales the swing to between 25% and 100% of angle, so a rope without input still
	      // moves.
	      targetAngle *= Mathf.Abs(lastUsedIntensity) * 0.75f + 0.25f;
      }
      
      transform.DOLocalRotate(new Vector3(0, 0, targetAngle), swingTime)
	      .SetEase(Ease.InOutSine).OnComplete(() =>
	      {
		      // Each finished half-swing starts the next, so the loop runs until DOKill is called.
		      MakeAnim();
	      });

      if (ropeSound != null)
      {
	      Sounds.Instance.PlayFollowing(ropeSound, transform, false, soundMaxDistance);
      }
   }
}
