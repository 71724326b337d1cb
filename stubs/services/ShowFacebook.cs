// Stand-in for opening the game's social web page: the opening is printed.
using UnityEngine;

public class ShowFacebook : SingletonBehaviour<ShowFacebook>
{
	public void ShowFacebookPage ()
	{
		Debug.Log ("ShowFacebook: page opened");
	}
}
