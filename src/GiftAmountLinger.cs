/*
 * Shows the current free-gift prize on a label, and keeps the label punching in scale and shaking
 * in place for as long as the object is enabled.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class GiftAmountLinger : MonoBehaviour {

    public RectTransform trans;
    public Text freeGiftAmount;

    Vector2 initialAnchor;

    void Awake() {
        initialAnchor = trans.anchoredPosition;
    }

    void OnEnable() {
        freeGiftAmount.text = FreeGift.Instance.GiftPrizeAmount().ToString();
        // Kills old tweens and restores the pose saved in Awake, so re-enabling never stacks
        // loops.
        trans.DOKill (false);
		trans.anchoredPosition = initialAnchor;
		trans.localScale = Vector3.one;
		trans.DOPunchScale(Vector3.one * 1, 2, 1, 1).SetLoops(-1, LoopType.Yoyo);
		trans.DOShakeAnchorPos(2, 10, 1, 360).SetLoops(-1, LoopType.Yoyo);
	}

    public void DoublePrize() {
        freeGiftAmount.text = (FreeGift.Instance.GiftPrizeAmount() * 2).ToString();
    }
}
