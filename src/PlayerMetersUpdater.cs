/*
 * Each frame, raises the level's recorded distance to the player's x position when that position
 * is past the record and the player is grounded.
 */
using UnityEngine;

public class PlayerMetersUpdater : MonoBehaviour
{
    public Player playerMover;
	public PlayerControl playerControl;

    void Update()
    {
        if (playerMover.transform.position.x > Levels.Instance.metersRanInThisLevel && playerControl.IsPlayerGrounded())
        {
            Levels.Instance.SetMetersRanInThisLevel(playerMover.transform.position.x);
        }
    }
}
