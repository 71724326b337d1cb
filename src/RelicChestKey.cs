/*
 * Key graphic on the chest screen. It starts at the canvas-width x, slides to x 45, spins about
 * its x axis and then hides.
 */
using UnityEngine;
using SVGImporter;
using DG.Tweening;

public class RelicChestKey : RelicChestAnimation {
  public SVGImage svg;
  public RectTransform myRect;
  public RectTransform canvas;
  public Vector2 initPos;
  public float moveTime;
  public float rollTime;
  public float rolls;
  Sequence s;

  public void Awake() {
    this.initPos = this.myRect.anchoredPosition;
    // x is set to the canvas width; y keeps the position set in the scene.
    this.initPos.x = this.canvas.sizeDelta.x;
  }
  void OnEnable()
  {
    if (this.s != null)
      this.s.Kill();
    this.myRect.anchoredPosition = this.initPos;
    this.myRect.rotation = Quaternion.identity;
    this.svg.enabled = true;
    if (this.ShouldUnlockChest())
      Animate();
  }
  public override void Animate()
  {
    this.s = DOTween.Sequence();
    this.s.Append(myRect.DOAnchorPosX(45, this.moveTime).SetEase(Ease.Linear));
    // rollTime is split across the rolls, so rollTime 1 with 4 rolls gives four full turns of 0.25
    // s each. rolls is truncated to set the loop count.
    this.s.Append(myRect.DOLocalRotate(Vector3.right * -360f, this.rollTime / this.rolls, RotateMode.LocalAxisAdd).SetEase(Ease.Linear).SetLoops((int)this.rolls));
    this.s.AppendCallback(() =>
          {
            this.svg.enabled = false;
          });
  }
}
