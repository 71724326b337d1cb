/*
 * Ends the level when the player enters: it previews achievements and plays the end movie.
 */
using UnityEngine;

public class LevelTrigger : MonoBehaviour {

	public Collider2D coll;

	private void OnEnable() {
		coll.enabled = true;
	}

	void OnTriggerEnter2D(Collider2D other) {
		if(other.tag == "Player") {
			// Disabled so the trigger fires once; OnEnable re-arms it.
			coll.enabled = false;
			SingletonBehaviour<AchievementsInGameUpdate>.Instance.PreviewAchievements();
			SingletonBehaviour<Movies>.Instance.PlayEndLevelMovie();
		}
	}
}
