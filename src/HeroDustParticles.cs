using UnityEngine;


/*
 * This is the particles coming out from under the Hero while it moves along the ground
 */
public class HeroDustParticles : MonoBehaviour
{
	// The particles being manipulated in this script
	public ParticleSystem particles;

	// The script that contains the collisions check for the Hero
	public Controller2D heroMovement;

	// The state of the particle whether it's activated or not
	bool oldDoParticles;
		
	/// <summary>
	/// Dust plays only while the hero is grounded and the last horizontal move is over 0.05 units.
	/// </summary>
	void Update ()
	{
        // Check if Hero is on the ground and moving left / right pretty fast
		bool doParticles = heroMovement.collisions.below && Mathf.Abs (heroMovement.collisions.moveAmountOld.x) > 0.05f;

		// Play and Stop are called only on a state change, so a playing system is not restarted
		// every frame.
		if (oldDoParticles != doParticles)
        {
			// Set the new state
			oldDoParticles = doParticles;

			// Turn On or Off according to the state given
            if (oldDoParticles)
				particles.Play ();
			else
				particles.Stop ();
		}
	}

	// Stop particles when disabled or dead (Hero)
	void OnDisable()
	{
		// The stop is skipped during shutdown, when the particle system may already be destroyed.
		if (ApplicationIsQuitting.isQuit) return;
		particles.Stop ();
	}
}
