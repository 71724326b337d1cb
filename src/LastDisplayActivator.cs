/*
 * Ordered command that turns the last-distance marker on or off, according to doActivate.
 */
using UnityEngine;

public class LastDisplayActivator : OrderedCommand
{
	[Header("What to do")]
	public bool doActivate;

	public override void Execute()
	{
		if (doActivate)
		{
			LastDisplay.Instance.Activate ();
		}
		else
		{
			LastDisplay.Instance.Deactivate ();
		}
	}
}
