/*
 * Pops a warning text in and then shakes it. On enable the scale is zeroed and a cached sequence
 * runs: it overshoots to 1.2 times appearScale, settles to appearScale in a quarter of appearTime,
 * then loops a position shake. Hide pauses the sequence and shrinks the text to zero over
 * appearTime before deactivating it.
 */
using UnityEngine;
using DG.Tweening;
public class ChaserDangerTextAnimation : HurryUpperWarningPart {

    public float appearTime;

    public float appearScale;

    public float shakePeriodTime;

    public float shakeAmount;

    Sequence s;

    public override void Hide()
    {
        if(s != null) s.Pause();
        transform.DOScale(0, appearTime).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }

    void OnEnable()
    {
        transform.DOKill();
        transform.localScale = Vector3.zero;
        if(s == null){
            MakeSequence();
            return;
        }
        s.Restart(true, -1);
    }

    private void MakeSequence()
    {
        s = DOTween.Sequence();
        s.Append(transform.DOScale(appearScale*1.2f, appearTime));
        s.Append(transform.DOScale(appearScale, appearTime*0.25f));

        s.Append(transform.DOShakePosition(shakePeriodTime, shakeAmount, 10, 180, false, false).SetLoops(int.MaxValue, LoopType.Yoyo));
    }
}
