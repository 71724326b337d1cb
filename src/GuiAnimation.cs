using UnityEngine;
using DG.Tweening;

public abstract class GuiAnimation : MonoBehaviour
{
	public float animationDuration;

	public abstract void AnimationLogic(float duration);

	public bool isAnimating;
	
	public void CloseWithAnimation()
	{
		isAnimating = true;
		// The token stays held until ActualClose, which blocks queued tutorials meanwhile.
		SingletonBehaviour<ViewSwitcher>.Instance.viewSwitchTokens++;
		// A zero duration closes at once.
		if (animationDuration == 0)
		{
			ActualClose();
			return;
		}
		// A close still under way gives back its token here, as its ActualClose is cancelled.
		if (IsInvoking("ActualClose"))
			SingletonBehaviour<ViewSwitcher>.Instance.viewSwitchTokens--;
		CancelInvoke();
		AnimationLogic(animationDuration);
		Invoke("ActualClose", animationDuration);
	}

	private void ActualClose()
	{
		isAnimating = false;
		gameObject.SetActive(false);
		SingletonBehaviour<ViewSwitcher>.Instance.viewSwitchTokens--;
	}
}
