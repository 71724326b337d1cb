/*
 * Command that counts one more play in the saved prefs and then ends the game.
 */
using UnityEngine;

public class EndGameCommand : Command
{
	public bool force;
	
	public override void Execute() 
	{
		SlideboyPrefs.timesPlayed++;
		EndGame.Instance.End(force);
	}
}
