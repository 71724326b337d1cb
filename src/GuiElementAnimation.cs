using UnityEngine;

/// <summary>
/// One element's part of a view's show and hide animation, run by a GuiElementsAnimation.
/// </summary>
public abstract class GuiElementAnimation : MonoBehaviour
{
	public abstract void Prepare ();

	public abstract void ShowAnimation (float withDuration);

	public abstract void HideAnimation (float withDuration);
}
