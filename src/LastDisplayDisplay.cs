using UnityEngine;
public class LastDisplayDisplay : MonoBehaviour
{
	/// <summary>
	/// Makes sure the marker is lifted only once per enable.
	/// </summary>
	bool reeNable = false;

	void OnEnable ()
	{
        reeNable = false;
    }

    void LateUpdate ()
	{
        if (reeNable)
			return;

        // Once the hero comes within 7 units, the marker is set 1.5 above the hero's height.
        if (PlayerControl.Instance.HeroInRange (transform, 7f))
		{
            reeNable = true;
			transform.position = new Vector3 (transform.position.x,
			                                   PlayerControl.Instance.GetPlayerTransform ().position.y + 1.5f
			                                   , transform.position.z);
        }
    }
}
