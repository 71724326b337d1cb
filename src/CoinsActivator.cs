/*
 * Ordered command that either starts a coin session, optionally as a continue, or ends it,
 * according to doActivate.
 */
using UnityEngine;

public class CoinsActivator : OrderedCommand
{
	[Header("Command Type")]
	public bool doActivate;
	public bool fromContinue = false;
	
	public override void Execute() 
	{
		if (doActivate) {
			Coins.Instance.StartCoins(fromContinue);
		} else {
			Coins.Instance.EndCoins();
		}
	}
	
}
