/*
 * Lifts the object once to 1.5 above the hero's height the first time HeroInRange reports the hero
 * within range 7. Enabling the object again resets this.
 */
using UnityEngine;
public class LastDisplayDisplay : MonoBehaviour
{
	bool lifted = false;

	void OnEnable ()
	{
        lifted = false;
    }

    void LateUpdate ()
	{
        if (lifted)
			return;

        if (PlayerControl.Instance.HeroInRange (transform, 7f))
		{
            lifted = true;
			transform.position = new Vector3 (transform.position.x,
			                                   PlayerControl.Instance.GetPlayerTransform ().position.y + 1.5f
			                                   , transform.position.z);
        }
    }
}
