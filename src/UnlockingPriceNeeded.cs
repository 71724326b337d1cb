using UnityEngine;
using UnityEngine.UI;

public class UnlockingPriceNeeded : MonoBehaviour
{

	/*
	 * This will check the amount of coins needed to unlock a random Hero and set it 
	 * to show in the Text
	 */
	public Text txt;
	void OnEnable()
	{
		// Abs is used because the value from CanPay may be negative; only its magnitude is shown.
		txt.text = Mathf.Abs (UnpackHero.Instance.CanUnpack ()).ToString ();
	}

}
