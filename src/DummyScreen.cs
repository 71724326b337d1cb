using UnityEngine;

/// <summary>
/// Enters a screen again so its parts rebuild, e.g. hero select after a hero is unlocked.
/// </summary>
public class DummyScreen : SingletonBehaviour<DummyScreen>
{
	public void SetScreen (ViewNames view) {
		// Switching to the view already shown makes its ViewData show again, which turns its
		// parts off and on so their OnEnable runs.
		SingletonBehaviour<ViewSwitcher>.Instance.SwitchView (view);
	}
}
