/*
 * Command that switches the music source to the menu clip.
 */
using UnityEngine;

public class PlayRunventureMusicCommand : Command {

	#region implemented abstract members of AbstractCommand

	public override void Execute () {
		SingletonBehaviour<Music>.Instance.PlayRunventure ();
	}

	#endregion
}
