/*
 * Pauses the game while a canvas fades in on enable. Execute pauses the bar, fades the canvas out
 * and then disables it, which restores the time scale.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ShowSavedLevelInterface : Command
{
    public TimeoutBar bar;
    public CanvasGroup canvas;

    public float animDuration;

    public override void Execute()
    {
	    bar.Pause();
	    // SetUpdate(true) runs the tween on unscaled time, since timeScale is 0 here.
	    canvas.DOFade(0, animDuration).SetUpdate(true).OnComplete(() =>
	    {
		    gameObject.SetActive(false);
	    });
    }

    private void OnEnable()
    {
		  Time.timeScale = 0;
	
		  canvas.alpha = 0;

		  Show();
    }

    private void OnDisable()
	{
		 if (ApplicationIsQuitting.isQuit) return;
		 
		 Time.timeScale = 1;
	}

    void Show()
    {
	    canvas.DOFade(1, animDuration).SetUpdate(true);
    }
}
