using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A menu button that offers something (a free gift, a new hero). It shows whether the offer is on,
/// a label, and an aura that the ProfitDirector gives to one button at a time.
/// </summary>
public abstract class AbstractProfitButton : MonoBehaviour
{
	[Header("Links")]
	public Text label;
	public GameObject aura;
	[Header("Params")]
	public Color textColor = Color.white;
	public Color infoColor = Color.gray;
	public bool isProfit;
	public bool wantsAura;

	protected abstract void ShowProfit(bool on, bool instantly);

	/// <summary>
	/// Only a change is shown; force shows the state at once even when it did not change.
	/// </summary>
	public void SetProfitButton(bool on, bool force)
	{
		if (isProfit == on && !force)
		{
			return;
		}
		isProfit = on;
		ShowProfit(on, force);
	}

	/// <summary>
	/// An info text (a countdown, "all unlocked") is drawn in infoColor.
	/// </summary>
	public void SetText(string text, bool info)
	{
		label.text = text;
		label.color = info ? infoColor : textColor;
	}

	public void SetAura(bool on)
	{
		if (wantsAura == on)
		{
			return;
		}
		wantsAura = on;
		SingletonBehaviour<ProfitDirector>.Instance.Refresh();
	}
}
