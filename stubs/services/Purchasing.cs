// Stand-in for the billing service (in-app purchases). The module counts as started, but no purchase is
// ever paid: every purchase is answered unpaid, and allCharacters/unlimitedContinues stay false unless a
// test's own call sets them. Reports are printed.
using System;
using UnityEngine;

public class Purchasing : SingletonBehaviour<Purchasing>
{
	public bool allCharacters;
	public bool unlimitedContinues;
	public bool startedModule = true;
	public string price = "$0.99";

	public string GetProductPrice (string product)
	{
		return price;
	}

	// onPaid runs only after a paid purchase, which this stand-in never has.
	public void StartPurchaseCharacter (int heroIndex, Action onPaid)
	{
		Debug.Log ("Purchasing: character " + heroIndex + " not paid");
	}

	public void StartPurchaseAllCharacters ()
	{
		Debug.Log ("Purchasing: all characters not paid");
	}
}
