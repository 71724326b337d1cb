/*
 * Plays the javelin shatter each time the object is enabled. Each piece is reset to the position
 * captured in Awake. Every piece except the first spins, drifts sideways and arcs up and back
 * down, while all pieces fade out in the last quarter of animationTime.
 */
using System.Linq;
using SVGImporter;
using UnityEngine;
using DG.Tweening;

public class JavelinBreakAnimation : MonoBehaviour
{

    public float animationTime;

    public SVGRenderer[] svgs;

    private Vector3[] initPos;

    void Awake()
    {
        // Captured once, so each enable starts from the original layout and not from where the
        // last play left the pieces.
        initPos = svgs.Select(svg => svg.transform.localPosition).ToArray();
    }

    void OnEnable()
    {
        for (int i = 0; i < svgs.Length; i++)
        {
            // Piece 0 only fades and stays in place.
            Animate(i, animationTime, i == 0);
        }
    }

    private void Animate(int index, float time, bool onlyFade)
    {
        var svg = svgs[index];

        svg.transform.localPosition = initPos[index];
        svg.transform.localRotation = Quaternion.identity;

        svg.color = Color.white;

        // Kills tweens left from a previous play so they do not fight the new ones.
        svg.DOKill();
        svg.transform.DOKill();

        if(!onlyFade)
            svg.transform.DOLocalRotate(new Vector3(0,0,Random.Range(-720,720)), animationTime, RotateMode.FastBeyond360).SetEase(Ease.Linear);
        if(!onlyFade)
            svg.transform.DOMoveX(svg.transform.position.x + Random.Range(-5f,5f),animationTime).SetEase(Ease.Linear);
        // Pieces fly up over half the time and yoyo back down once.
        if(!onlyFade)
        svg.transform.DOMoveY(svg.transform.position.y + Random.Range(4f,8f), animationTime*0.5f).SetEase(Ease.OutSine).SetLoops(2, LoopType.Yoyo);

        // With animationTime 2, the fade runs from 1.5 s to 2 s.
        DOTween.To(
            ()=>svg.color,
            val => svg.color = val,
            ColorExtensionTransparent.Transparent(Color.white,0),
            animationTime*0.25f
        ).SetDelay(animationTime*0.75f);

    }

}
