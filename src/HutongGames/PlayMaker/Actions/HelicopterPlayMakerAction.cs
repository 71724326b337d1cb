/*
 * PlayMaker action that starts the chosen helicopter movement on entry and plays the helicopter
 * sound for takeoff and descent. It finishes on the first update where the helicopter no longer
 * reports animating.
 */
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Custom Actions")]
	[Tooltip("Helicopter Actions")]
	public class  HelicopterPlayMakerAction : FsmStateAction
	{
		public HelicopterActionNames action;

		HelicopterEnabler  helicopterControl;
		
		public override void OnEnter()
		{
			// Fetched on each entry so OnUpdate polls the current controller.
			helicopterControl = Movies.Instance.helicopterControl;
			switch (this.action)
			{
				case HelicopterActionNames.LAND:
					helicopterControl.Land();	
				break;
				case HelicopterActionNames.TAKEOFF:
					helicopterControl.TakeOff();		
					Sounds.Instance.PlayHelicopter();
				break;
				case HelicopterActionNames.DESCEND:
					helicopterControl.Descend();	
					Sounds.Instance.PlayHelicopter();
				break;
				case HelicopterActionNames.UP:
					helicopterControl.GoUp();	
					break;
			}
		}

		public override void OnUpdate()
		{
			if (helicopterControl.isAnimating)
				return;
			Finish ();
		}
	}
}
