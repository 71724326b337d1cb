/*
 * Spawns a splash where a player or entity hits this collider, at the first contact's x and 0.1
 * below this object's y.
 */
using UnityEngine;

public class LiquidSplashTrigger : MonoBehaviour {

	private void OnCollisionEnter2D(Collision2D coll) {
		if(coll.collider.tag != "Player" && coll.collider.tag != "Entity") return;

		Vector3 pos = (Vector3) coll.contacts[0].point;
		pos.y = transform.position.y - 0.1f;

		SpawnSplash(pos);
	}

	void SpawnSplash(Vector2 atPosition) {
		SingletonBehaviour<SpecialEffects>.Instance.AddSplash(atPosition);
	}
}
