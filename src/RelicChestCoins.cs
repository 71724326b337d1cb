/*
 * Coin prize popup on the chest unlock screen. On enable it shows the prize for the next chest and
 * hides the popup, shrunk and offset by move. It animates only when the base class says a chest
 * should unlock. The sequence slides and grows the popup into place, grants the unlock, pauses,
 * pulses and shrinks away.
 */
using UnityEngine;
using UnityEngine.UI;
using SVGImporter;

using DG.Tweening;

public class RelicChestCoins : RelicChestAnimation {
  public RectTransform trans;
  public Text coinAmount;
  public SVGImage coin;
  public float delay;
  public float moveDuration;
  public float stillTime;
  public float punchDuration;
  public float scaleDuration;
  public Vector2 move;
  public Vector2 initAnchor;
  
  Sequence s;
  void Awake() {
    // Cached once so every enable offsets from the original anchor, not from an already shifted
    // one.
    this.initAnchor = this.trans.anchoredPosition;
  }
  void OnEnable()
  {
    // Kills any earlier run so two sequences never drive the same transform.
    if (this.s != null)
      this.s.Kill();
    this.coinAmount.text = RelicChests.Instance.GetPrize(RelicChests.Instance.NumberOfUnlocked()).ToString();
    this.coinAmount.enabled = false;
    this.coin.enabled = false;
    this.trans.localScale = Vector3.zero;
    this.trans.anchoredPosition = this.initAnchor - this.move;
    if (this.ShouldUnlockChest())
      Animate();
  }
  public override void Animate()
  {
    this.coin.enabled = true;
    this.coinAmount.enabled = true;
    this.s = DOTween.Sequence();
    this.s.AppendInterval(this.delay);
    this.s.Append(this.trans.DOAnchorPos(this.initAnchor, this.moveDuration));
    // Inserting at delay makes the scale run alongside the slide instead of after it.
    this.s.Insert(this.delay, this.trans.DOScale(Vector3.one, this.moveDuration));
    this.s.AppendInterval(this.stillTime);
    // The unlock is granted when the slide ends, so delay 0.5 and moveDuration 1 fire it at 1.5 s.
    // The prize text was read before this, so it shows what this unlock pays.
    this.s.InsertCallback(this.delay + moveDuration, () =>
      {
        RelicChests.Instance.GetUnlock();
      });
    this.s.Append(this.trans.DOPunchScale(Vector3.one * 0.1f, this.punchDuration, 1, 0f));
    this.s.Append(this.trans.DOScale(Vector3.zero, this.scaleDuration));
  }
}
