/*
 * PlayMaker action that opens or closes the continue interface on entry. When opening, it finishes
 * on the first update. When closing, it waits until the interface reports it is no longer showing.
 */
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Custom Actions")]
	[Tooltip("Helicopter Actions")]
	public class ShowContinueInterfacePlayMakerAction : FsmStateAction
	{
		public bool doShow;
		
		public override void OnEnter()
		{
			if (doShow)
			{
				ContinueGame.Instance.ShowContinueInterface();
			}
			else
			{
				ContinueGame.Instance.CloseContinueInterface(false);
			}	
		}

		public override void OnUpdate ()
		{
			if (doShow)
			{
				Finish ();
			}
			else
			{
				if (!ContinueGame.Instance.ShowingContinueInterface())
				{
					Finish ();
				}
			}
		}
	}
}
