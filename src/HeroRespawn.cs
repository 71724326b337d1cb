using UnityEngine;

public class HeroRespawn : MonoBehaviour
{
    // The point in which the Hero will be 'respawned'

	public Transform respawnPoint;

	void OnEnable()
	{
        // Directly set the Hero's position to the point
		gameObject.transform.position = respawnPoint.position;
	}
}
