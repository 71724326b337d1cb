/*
 * Flashes the landing mark. Each enable kills the previous sequence and builds a new one: the mark
 * fades in over a quarter of markTime, holds, then fades out. Meanwhile its scale grows from 0.25
 * to 0.5 over the first half.
 */
using UnityEngine;
using DG.Tweening;
using SVGImporter;

public class MarkAnimation : MonoBehaviour
{

    public float markTime;

    public SVGRenderer svg;

    Sequence s;

    void OnEnable()
    {
        if(s != null)
            s.Kill(false);

        MakeSequence();
    }

    private void MakeSequence()
    {
        svg.color = ColorExtensionTransparent.Transparent(Color.white,0);
        transform.localScale = Vector3.one * 0.25f;
        s = DOTween.Sequence();
        s.Append(DOTween.To(
            ()=>svg.color,
            val => svg.color = val,
            Color.white,
            markTime*0.25f
        ));
        // With markTime 2, the mark is opaque from 0.5 s and fades out between 1.5 s and 2 s.
        s.Append(DOTween.To(
            ()=>svg.color,
            val => svg.color = val,
            ColorExtensionTransparent.Transparent(Color.white,0),
            markTime*0.25f
        ).SetDelay(markTime*0.50f));
        s.Insert(0,transform.DOScale(0.5f, markTime*0.5f));
    }

}
