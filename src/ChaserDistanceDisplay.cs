/*
 * Fills a UI image with the chaser's distance fraction, either directly when delay is zero or
 * smoothed over delay seconds, updating only while the player is grounded.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChaserDistanceDisplay : MonoBehaviour
{
    public float delay;
    public Image fill;
    public float fillVelocity;
	
	// Update is called once per frame
	void Update () {
        if(delay != 0)
        {
		    if(PlayerControl.Instance.IsPlayerGrounded())
		    {
			    fill.fillAmount = Mathf.SmoothDamp(fill.fillAmount, Chaser.Instance.ChaserBarFrac(), ref fillVelocity, delay);
			}
        }
        else
        {
            fill.fillAmount = Chaser.Instance.ChaserBarFrac();
        }
	}
}
