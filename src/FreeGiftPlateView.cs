/*
 * A plate that grows from zero to full width over 0.25 s when enabled and shrinks back before
 * deactivating on Hide.
 */
using UnityEngine;
using DG.Tweening;

public class FreeGiftPlateView : MonoBehaviour
{
  public void Hide()
  {
    transform.DOScaleX(0f, 0.25f).OnComplete(() => 
    {
      gameObject.SetActive(false);
    });
  }

  private void OnEnable()
  {
    // One plus left gives scale (0,1,1), the zero width the grow tween starts from.
    transform.localScale = Vector3.one + Vector3.left;
    transform.DOScaleX(1f, 0.25f);
  }
}
