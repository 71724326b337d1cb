/*
 * Shows the save popup once per enable when an object tagged Player enters.
 */
using UnityEngine;

public class SavedLevelTrigger : MonoBehaviour
{
	public bool entered;

	private void OnEnable()
	{
		entered = false;
	}
	
	private void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Player" && !entered)
		{
			SavedLevel.Instance.ShowSavePopup();
			entered = true;
		}
	}
}
