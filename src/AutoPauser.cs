/*
 * Opens the pause view when the application loses focus, if pausing is allowed.
 */
using UnityEngine;

public class AutoPauser : MonoBehaviour
{
	public PauseView pauseView;
	void OnApplicationFocus(bool hasFocus)
	{
		// Skips the call when the pause view is already showing.
		if (!hasFocus&& SingletonBehaviour<Movies>.Instance.showingPause && !pauseView.gameObject.activeSelf ){
			pauseView.Pause ();
		}
	}
}
