// Stand-in for the ads service: no rewarded (incentivised) ad is ever ready unless a test's own call sets
// incentAvailable.
using UnityEngine;

public class Ads : SingletonBehaviour<Ads>
{
	public bool incentAvailable;

	public bool IsIncentAvailable ()
	{
		return incentAvailable;
	}

	// Plays the ready rewarded ad to its end at once.
	public void ShowIncent (System.Action onWatched)
	{
		Debug.Log ("Ads: rewarded ad watched");
		onWatched ();
	}
}
