/*
 * Fails the run with deathMethod when the player touches this object, by trigger or by solid
 * collision, unless invulnerable or moved by a movie.
 */
using UnityEngine;

public class DeathTrigger : MonoBehaviour {

	public EndGameMethods deathMethod;

	void OnTriggerEnter2D(Collider2D other) {
		if(other.tag == "Player" && !SingletonBehaviour<Cheats>.Instance.invulnerability && !SingletonBehaviour<HeroMovieControl>.Instance.controlledByMovie) {
			SingletonBehaviour<Fail>.Instance.HasFailed(deathMethod);
		}
	}

	void OnCollisionEnter2D(Collision2D coll) {
		// Runs the same checks as the trigger path, using the collider from the collision.
		Collider2D other = coll.collider;

		if(other.tag == "Player" && !SingletonBehaviour<Cheats>.Instance.invulnerability && !SingletonBehaviour<HeroMovieControl>.Instance.controlledByMovie) {
			SingletonBehaviour<Fail>.Instance.HasFailed(deathMethod);
		}
	}
}
