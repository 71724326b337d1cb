/*
 * Fails the game when crushing is set and the player enters the trigger within 1 unit horizontally
 * of this object.
 */
using UnityEngine;

public class PillarCrush : MonoBehaviour 
{
	public bool crushing;

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (crushing == false) return;

		float dif = Mathf.Abs(transform.position.x - other.transform.position.x);
		
		if (other.tag == "Player" && dif < 1f)
            Fail.Instance.HasFailed(EndGameMethods.NORMAL_DEAD);
	}
}
