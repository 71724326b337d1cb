/*
 * Base for start captions: each enable resets the text to opaque white and lets the subclass fill
 * it. After one second it fades over one second and is then disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public abstract class StartDisplay : MonoBehaviour
{
	public Text display;

	void OnEnable ()
	{
		display.color = Color.white;
		var clear = Color.white;
		clear.a = 0;
		display.enabled = true;
		SetText ();
		display.DOColor (clear, 1).OnComplete (() =>
		                    {
			display.enabled = false;
		                    }).SetDelay (1f);
	}

	protected abstract void SetText ();
}
