/*
 * Animates a gift box. While enabled it loops an idle shake, scale pulse and rotation wobble.
 * GiftAnim replaces those loops with a timed sequence that settles the box to the center, then
 * opens it with sounds. Hide collapses the box and deactivates the object. Awake records the rest
 * positions of lid, box and coins so ResetFromIdle can restore them before each idle loop. The
 * animating flag covers the span from GiftAnim until Hide finishes.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using DG.Tweening.Core.Enums;

public class GiftBoxView : MonoBehaviour
{
    /// <summary>
    /// These are the actual views
    /// </summary>
    public RectTransform lid;
    public RectTransform box;
    public RectTransform coins;
    public Button giftButton;
    public bool animating;

    [Header("idleparams")]    
    public float posStrength;
    public float roationStrength;
    public int vibrato;
    public float randomness;

    private Vector2 lidPos;
    private Vector2 boxPos;
    private Vector2 coinsPos;
    public SoundClip confetti;
    public SoundClip opening;
    public SoundClip fanfares;
    private Sequence giftAnimation;
    private RectTransform myTrans;

    public void Hide()
    {
        transform.DOScaleX(0, 0.25f).OnComplete(() => {
            animating = false;
            gameObject.SetActive(false);
        });
    }

    public void GiftAnim(float withTime)
    {
        animating = true;
        giftButton.interactable = false;

        // we split the timings up
        float settleTime = withTime * 0.1f;
        float openTime = withTime * 0.4f;

        Sounds.Instance.PlayUI(confetti);

        // Kills the looping idle tweens on this transform before the sequence takes over; myTrans
        // and transform are the same object.
        myTrans.DOKill();
        giftAnimation = DOTween.Sequence();
        giftAnimation.Insert(0, myTrans.DOAnchorPos(Vector2.zero, settleTime));
        giftAnimation.Insert(0, transform.DORotateQuaternion(Quaternion.identity, settleTime));
        giftAnimation.Insert(0, transform.DOScale(1, settleTime));

        giftAnimation.Insert(settleTime, lid.DOAnchorPos(lidPos + Vector2.up * 40, openTime));
        giftAnimation.Insert(settleTime, box.DOAnchorPos(boxPos + Vector2.down * 20, openTime));
        giftAnimation.Insert(settleTime, coins.DOAnchorPos(coinsPos + Vector2.up * 20, openTime));
        giftAnimation.Insert(settleTime, transform.DOScale(1.25f, openTime));

        giftAnimation.InsertCallback(settleTime, ()=> { Sounds.Instance.PlayUI(opening); });
        giftAnimation.InsertCallback(settleTime + openTime, () => { Sounds.Instance.PlayUI(fanfares); });
    }

	void Awake () 
    {
        lidPos = lid.anchoredPosition;
        boxPos = box.anchoredPosition;
        coinsPos = coins.anchoredPosition;

        myTrans = transform as RectTransform;
	}

    void OnEnable()
    {        
        giftButton.interactable = false;

        // Clears leftover tweens and offsets before restarting the idle loops, so repeated enables
        // don't stack tweens.
        ResetFromIdle();
        Idle();
    }


    void Idle()
    {
        // -1 loops forever; these run until ResetFromIdle or GiftAnim kills them.
        myTrans.DOShakeAnchorPos(2, posStrength, vibrato, randomness).SetLoops(-1,LoopType.Yoyo);
        transform.DOScale(1.2f, 2).SetLoops(-1, LoopType.Yoyo);
        transform.DOShakeRotation(2, Vector3.forward * roationStrength, vibrato, randomness).SetLoops(-1, LoopType.Yoyo);
    }

    void ResetFromIdle()
    {
        myTrans.DOKill();
        if (giftAnimation != null)
            giftAnimation.Kill();
        transform.localScale = Vector3.one;
        lid.anchoredPosition = lidPos;
        box.anchoredPosition = boxPos;
        coins.anchoredPosition = coinsPos;
    }
}
