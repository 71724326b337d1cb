/*
 * Plays a shatter effect each time the object is enabled. The two halves slide apart and spin,
 * while the centre shrinks and fades out over half a second. Awake records the resting local
 * positions so that OnEnable can put the pieces back before replaying, which lets a reused object
 * play the effect again.
 */
using DG.Tweening;
using DG.Tweening.CustomPlugins;
using SVGImporter;
using UnityEngine;

public class IceballDestroy : MonoBehaviour
{
    public SVGRenderer left;
    public SVGRenderer right;
    public SpriteRenderer center;

    Vector3 leftPos;
    Vector3 rightPos;
    Vector3 centerPos;

    void Awake()
    {
        leftPos = left.transform.localPosition;
        rightPos = right.transform.localPosition;
        centerPos = center.transform.localPosition;
    }

    void OnEnable()
    {
        left.transform.localPosition = leftPos;
        right.transform.localPosition = rightPos;
        center.transform.localPosition = centerPos;

        left.transform.rotation = Quaternion.identity;
        right.transform.rotation = Quaternion.identity;

        left.color = Color.white;
        right.color = Color.white;

        center.color = Color.white;

        // Stops tweens left over from an earlier activation, so they don't fight the new ones for
        // the same transforms and colours.
        left.transform.DOKill();
        right.transform.DOKill();
        center.DOKill();
        center.transform.DOKill();

        // Halves move to one unit left and right of the parent's origin, in local space.
        left.transform.DOLocalMove(Vector3.left * 1f, 0.5f);
        right.transform.DOLocalMove(Vector3.right * 1f, 0.5f);

        center.transform.DOScale(Vector3.one * 0.5f, 0.5f);

        // LocalAxisAdd adds the roll to the identity rotation set above: 45 to 90 degrees for the
        // left half, and -45 to -90 for the right.
        left.transform.DORotate(new Vector3(0, 0, Random.Range(45f, 90f)), 0.5f, RotateMode.LocalAxisAdd).SetEase(Ease.Linear);
        right.transform.DORotate(new Vector3(0, 0, Random.Range(-45f, -90f)), 0.5f, RotateMode.LocalAxisAdd).SetEase(Ease.Linear);

        // Two fades run on the same colour to transparent over the same time; both have the renderer
        // as their target, so the DOKill above stops them.
        center.DOColor(Color.white.Transparent(0), 0.5f);
        DOTween.To(
			() => center.color, val => center.color = val, 
			Color.white.Transparent(0), 0.5f).SetTarget(center);
    }


}
