using UnityEngine;
 
public class EnterView : Command 
{
	[Header("Params")]
	public ViewNames viewToEnter;

	public override void Execute () 
	{
		// Switches to the view chosen in the inspector.
		SingletonBehaviour<ViewSwitcher>.Instance.SwitchView(viewToEnter);
	}
}
