/*
 * Button-style handler that reports a fixed full-strength direction, -1 for left and 1 otherwise,
 * and passes jump presses to PlayerControl; enabling it resets it to right.
 */
using UnityEngine;

public class PlayerControlAltTouchHandler : AbstractPlayerControlTouchHandler
{
	public bool left;

	private void OnEnable()
	{
		GoingRight();
		PlayerControl.Instance.RegisterTouchHandler(this);
	}

	public void GoingLeft()
	{
		left = true;
	}

	public void GoingRight()
	{
		left = false;
	}

	public void Jumpo()
	{
		PlayerControl.Instance.ShouldJump();
	}

	public override float GetCurrentValue()
	{
		return left ? -1 : 1;
	}
}
