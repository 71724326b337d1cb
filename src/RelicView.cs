/*
 * One relic icon in the summary. It shows the owned or unowned sprite. JustGotAnimation waits a
 * delay, swaps to the owned sprite and punches the scale.
 */
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

public class RelicView : MonoBehaviour {
  public Sprite hasSprite;
  public Sprite dontHaveSprite;
  public Image relicIcon;

  Sequence s;
  float animTime = 0.5f;

  public void SetHave(bool have)
  {
    this.relicIcon.sprite = have ? this.hasSprite : this.dontHaveSprite;
  }
  public void JustGotAnimation(float delay)
  {
    if (this.s != null)
      this.s.Kill();
    this.s = DOTween.Sequence();
    this.s.AppendCallback(() =>
      {
        this.relicIcon.sprite = this.hasSprite;
      });
    this.s.Append(this.transform.DOPunchScale(Vector3.one * 1.25f, animTime, 1, 1));
    this.s.AppendCallback(() =>
      {
        // Sets the scale back to exactly one after the punch tween.
        this.transform.localScale = Vector3.one;
      });
    // The delay on the sequence holds back the sprite swap as well as the punch.
    this.s.SetDelay(delay);
  }
}
