/*
 * Fails the run when this particle system's collisions with the player reach particlesNeeded,
 * unless invulnerability is on.
 */
using UnityEngine;
using System.Collections.Generic;

public class DeathParticleCollision : MonoBehaviour {

	public ParticleSystem particles;
	public int particlesNeeded;
	public EndGameMethods endMethod;

	public List<ParticleCollisionEvent> collisions;

	private void Awake() {
		// Made once and refilled by every GetCollisionEvents call.
		collisions = new List<ParticleCollisionEvent>();
	}

	void OnParticleCollision(GameObject other) {
		if(other.tag == "Player" && !SingletonBehaviour<Cheats>.Instance.invulnerability) {
			int hits = particles.GetCollisionEvents(other, collisions);
			if(hits >= particlesNeeded) {
				SingletonBehaviour<Fail>.Instance.HasFailed(endMethod);
			}
		}
	}
}
