/*
 * Command that starts or stops the level music, depending on startMusic.
 */
using UnityEngine;

public class MusicActivator : OrderedCommand {

	public bool startMusic;

	#region implemented abstract members of AbstractCommand

	public override void Execute () {
		if (startMusic) {
			SingletonBehaviour<Music>.Instance.StartMusic ();
		} else {
			SingletonBehaviour<Music>.Instance.StopMusic ();
		} 
	}

	#endregion
}
