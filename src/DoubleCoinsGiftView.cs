/*
 * Shows the double-coins offer at once at full scale, and hides it with a half-second shrink to
 * scale (0,1,0) before deactivating it.
 */
using UnityEngine;
using DG.Tweening;

public class DoubleCoinsGiftView : MonoBehaviour
{
  public void Show()
  {
    // Killing the tween first stops a pending hide from deactivating the view after it has been
    // shown again.
    transform.DOKill(false);
    gameObject.SetActive(true);
    transform.localScale = Vector3.one;
  }

  public void Hide()
  {
    transform.DOScale(Vector3.zero + Vector3.up, 0.5f).OnComplete(() => 
    {
      gameObject.SetActive(false);
    });
  }
}
