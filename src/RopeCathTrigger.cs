/*
 * On a player collision, attaches the player to this rope unless the rope is already caught, the
 * player already holds a rope, or this was the player's last rope.
 */
using UnityEngine;

public class RopeCathTrigger : MonoBehaviour 
{
	public RopeSwingControl control;
	private Player playerBuffer;

	private void OnCollisionEnter2D(Collision2D coll)
	{
		if (coll.gameObject.tag == "Player")
		{
			// The Player component is looked up on the first hit and reused after that.
			if (playerBuffer == null)
				playerBuffer = coll.gameObject.GetComponent<Player>();

			if (control.catched == true || playerBuffer.gotRope == true || playerBuffer.lastRopeGot == control)
				return;

			playerBuffer.lastRopeGot = control;

			control.SetCatchPoint(gameObject, coll.contacts[0].point, playerBuffer);
			playerBuffer.CatchRope(control);
		}
	}


}
