/*
 * An ordered command that starts chunk generation when doActivate is set and stops it otherwise.
 */
using UnityEngine;

public class ChunksActivator : OrderedCommand {

	[Header("Command type")]
	public bool doActivate;

	public override void Execute() {
		if(doActivate) {
			SingletonBehaviour<Chunks>.Instance.StartGenerating();
		} else {
			SingletonBehaviour<Chunks>.Instance.StopGenerating();
		}
	}
}
