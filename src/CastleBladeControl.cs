using UnityEngine;

// Controls when to start castle blade animation
public class CastleBladeControl : MonoBehaviour
{
	//! Reference to the animation script
    public RopeSwingAnim bladeAnim; 
	//! Trigger starting the animation when the player get close enough to this transform
    public Transform referencePoint; 
	//! Keep track if we started the animation
    private bool started = false;

    void OnEnable()
    {
        // Resets to the 15-degree start pose because pooled chunks are re-enabled with whatever
        // rotation they had.
        transform.rotation = Quaternion.Euler(0, 0, 15);
        bladeAnim.StopSwinging();
        started = false;
    }

    void Update()
    {
		//have we went close enough to trigger
        if (PlayerControl.Instance.HeroInRange(referencePoint, GetActivationDistance()) && ! started)
        {
			started = true;
            bladeAnim.StartSwing(
                bladeAnim.angle,
                bladeAnim.swingTime,
                1f);
        }
    }
	
	private float GetActivationDistance(){
		// TV uses a shorter trigger distance, 7.5 units versus 18.
		return TVDetect.Instance.isTV ? 7.5f : 18f;
	}
}
