/*
 * Command that starts the end-of-level movie through Movies.
 */
using UnityEngine;

public class PlayEndMovieCommand : Command
{
	public override void Execute()
	{
		Movies.Instance.PlayEndLevelMovie ();
	}
}
