/*
 * Flying medal for the chest now being unlocked. It grows to triple size while sliding into place,
 * then waits. It then flies to that medal's slot, shrinking back to normal size, and hides.
 */
using UnityEngine;
using SVGImporter;
using DG.Tweening;

public class RelicChestMovingMedal : RelicChestAnimation {
  public RectTransform trans;
  public SVGImage svg;
  public Vector2 initAnchor;
  public Vector2 move;
  public float delay;
  public float moveDuration;
  public float stillTime;
  public float moveTimeToMedal;

  Sequence s;
  public RectTransform[] medalPositions;
  
  void Awake() {
    this.initAnchor = this.trans.anchoredPosition;
  }
  void OnEnable()
  {
    this.svg.enabled = false;
    this.trans.localScale = Vector3.zero;
    this.trans.anchoredPosition = this.initAnchor - this.move;
    // The current unlock count is the index of the next chest, so this picks that chest's medal.
    this.svg.vectorGraphics = RelicChests.Instance.GetMedalImage(RelicChests.Instance.NumberOfUnlocked());
    if (this.ShouldUnlockChest())
      Animate();
  }
  public override void Animate()
  {
    // The slot position is read when Animate runs, so medalPositions needs an entry for this
    // index.
    Vector2 medalPosition = this.medalPositions[RelicChests.Instance.NumberOfUnlocked()].anchoredPosition;
    this.svg.enabled = true;
    this.s = DOTween.Sequence();
    this.s.AppendInterval(this.delay);
    this.s.Append(this.trans.DOAnchorPos(this.initAnchor, this.moveDuration));
    this.s.Insert(this.delay, this.trans.DOScale(Vector3.one * 3f, this.moveDuration));
    this.s.AppendInterval(this.stillTime);
    this.s.Append(this.trans.DOAnchorPos(medalPosition, this.moveTimeToMedal));
    // The shrink starts with the flight to the slot. For example, delay 0.5, moveDuration 1 and
    // stillTime 0.5 start both at 2 s.
    this.s.Insert(this.delay + this.stillTime + this.moveDuration, this.trans.DOScale(Vector3.one, this.moveTimeToMedal));
    // Hides the medal 0.1 s after the flight to the slot ends.
    this.s.InsertCallback(this.delay + this.stillTime + moveDuration + this.moveTimeToMedal + 0.1f, () =>
      {
        this.svg.enabled = false;
      });
  }
}
