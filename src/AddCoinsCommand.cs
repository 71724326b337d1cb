/*
 * Command that adds the fixed toAdd count to the coin total, which Coins.AddCoins saves at once.
 */
using UnityEngine;

public class AddCoinsCommand : Command
{
	public int toAdd;
	
	public override void Execute() 
	{
		Coins.Instance.AddCoins(toAdd);
	}
}
