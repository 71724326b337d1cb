/*
 * Ends the game with a normal death once the player comes within killDistance of this object,
 * checked every frame.
 */
using UnityEngine;

public class ChaserKill : MonoBehaviour
{
    public float killDistance;
    public Command endGame; 
	
	// Update is called once per frame
	void Update ()
	{
        if (Vector3.Distance(transform.position, PlayerControl.Instance.GetPlayerTransform().position) <= killDistance)
        {
            Fail.Instance.HasFailed(EndGameMethods.NORMAL_DEAD);
        }
	}
}
