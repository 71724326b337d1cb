using UnityEngine;

/// <summary>
/// The TV remote's back button: while enabled, a press runs the linked command. With no command
/// linked the press is only swallowed.
/// </summary>
public class AtvCommand : MonoBehaviour
{
	public string buttonName = "Cancel";
	public Command command;

	void Update () {
		if (Input.GetButtonDown (buttonName) && command != null) {
			command.Execute ();
		}
	}
}
