/*
 * Command that clears all active coins when the next level begins.
 */
using UnityEngine;

public class CoinsNextLevelActivator : Command 
{
	public override void Execute()
	{
		Coins.Instance.NextLevelCoins();
	}
}
