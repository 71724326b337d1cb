/*
 * PlayMaker action that plays the helicopter sound when its state is entered.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Custom Actions")]
	[Tooltip("Helicopter Actions")]
	public class HelicopterSoundAction : FsmStateAction
	{
		public override void OnEnter()
		{
			Sounds.Instance.PlayHelicopter ();
		}
	}
}
