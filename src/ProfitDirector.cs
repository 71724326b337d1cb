using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Of the menu's profit buttons that ask for their aura, only the first one shown gets it, so one
/// offer stands out at a time.
/// </summary>
public class ProfitDirector : SingletonBehaviour<ProfitDirector>
{
	public List<AbstractProfitButton> buttons;

	void Start()
	{
		Refresh();
	}

	public void Refresh()
	{
		bool given = false;
		foreach (var button in buttons)
		{
			bool show = !given && button.wantsAura && button.gameObject.activeInHierarchy;
			button.aura.SetActive(show);
			given |= show;
		}
	}
}
