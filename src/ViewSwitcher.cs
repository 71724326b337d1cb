using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows one view at a time (additive views open over the current one) and keeps the path taken,
/// so Back returns to the view before. The only caller of ViewData.Show and Hide.
/// </summary>
public class ViewSwitcher : SingletonBehaviour<ViewSwitcher>
{
	[Header("Links")]
	public List<ViewData> views;
	[Header("Params")]
	public ViewNames startView;
	// While set, neither SwitchView nor Back changes the view.
	public bool blockView;
	// Held by running close animations; tutorials wait until none is held.
	public int viewSwitchTokens;

	private List<ViewNames> history = new List<ViewNames>();

	void Start()
	{
		SwitchView(startView);
	}

	public ViewNames ActiveView()
	{
		return history.Count == 0 ? startView : history[history.Count - 1];
	}

	public void SwitchView(ViewNames viewName)
	{
		if (blockView)
		{
			return;
		}
		ViewData next = GetView(viewName);
		if (history.Count > 0 && ActiveView() != viewName)
		{
			// An autoBack view is left out of the path once another view replaces it.
			if (GetView(ActiveView()).autoBack)
			{
				history.RemoveAt(history.Count - 1);
			}
			if (!next.isAdditive)
			{
				views.ForEach(view => { if (view.isActive && view != next) view.Hide(); });
			}
		}
		// Coming back to a view already on the path drops what was opened after it.
		int index = history.IndexOf(viewName);
		if (index >= 0)
		{
			history.RemoveRange(index, history.Count - index);
		}
		history.Add(viewName);
		next.Show();
	}

	public void Back()
	{
		if (blockView || history.Count < 2)
		{
			return;
		}
		GetView(ActiveView()).Hide();
		history.RemoveAt(history.Count - 1);
		// The view under an additive one is still shown.
		ViewData previous = GetView(ActiveView());
		if (!previous.isActive)
		{
			previous.Show();
		}
	}

	ViewData GetView(ViewNames viewName)
	{
		return views.Find(view => view.viewName == viewName);
	}
}
