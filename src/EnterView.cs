/*
 * Executing this command makes the shared ViewSwitcher switch to the view chosen in viewToEnter.
 */
using UnityEngine;
 
public class EnterView : OrderedCommand 
{
	[Header("Params")]
	public ViewNames viewToEnter;

	public override void Execute () 
	{
		SingletonBehaviour<ViewSwitcher>.Instance.SwitchView(viewToEnter);
	}
}
