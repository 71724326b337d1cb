using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// A bar that empties over timeout seconds of real time (the game may be paused meanwhile) and
/// then runs its command, unless Pause stopped it first.
/// </summary>
public class TimeoutBar : MonoBehaviour
{
	public Image bar;
	public float timeout;
	public Command onTimeout;

	private Tween countdown;

	void OnEnable()
	{
		bar.fillAmount = 1;
		countdown = bar.DOFillAmount(0, timeout).SetEase(Ease.Linear).SetUpdate(true).OnComplete(() => onTimeout.Execute());
	}

	void OnDisable()
	{
		countdown.Kill();
	}

	public void Pause()
	{
		countdown.Pause();
	}
}
