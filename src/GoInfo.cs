/*
 * Schedules the go sign to show after a delay and hide two seconds later, first cancelling pending
 * invokes.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoInfo : MonoBehaviour
{
	public HurryUpperWarningPart go;
	public bool  isShowing;

	public void  ShowGo (float delay)
	{
		isShowing = true;
		CancelInvoke ();
		Invoke ("ShowGo", delay);
		Invoke ("HideGo", 2f + delay);
	}

	void ShowGo()
	{
		go.Show ();
	}

	public void HideGo()
	{
		isShowing = false;
		CancelInvoke ();
		go.Hide ();
	}
}
