/*
 * A command that, when executed, activates the chaser or removes it, depending on doActivate.
 */
using UnityEngine;

public class ChaserActivator : OrderedCommand
{
    [Header("Command Type")]
	public bool doActivate;

  	public override void Execute()
    {
        if (doActivate)
        {
            Chaser.Instance.Activate();
        }
        else
        {
            Chaser.Instance.Deactivate();
        }
		
	}
}
