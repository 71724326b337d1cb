/*
 * Each time it is enabled, throws one fragment image. A random direction rotates this object, and
 * the image gets a random asset, a random start angle and its native size. A sequence then moves
 * it 100 to 200 units up along that direction, and afterwards turns it to the start angle plus up
 * to 720 degrees.
 */
using System.Collections.Generic;
using DG.Tweening;
using SVGImporter;
using UnityEngine;
using UnityEngine.UI;

public class PackageFragmentAnimation : MonoBehaviour
{
    public SVGImage image;
    public List<SVGAsset> assets;
    public float animationDuration;

    Sequence s;
    Vector3 initialPos;

    void Awake()
    {
        initialPos = image.transform.localPosition;
    }

    void OnEnable()
    {
        MakeSequence();
    }



    void MakeSequence()
    {
        float direction = Random.value*360;
        float spin = Random.value*720;
        float startAngle = Random.value*360;
        float height = Random.value*100 + 100;

        transform.rotation = Quaternion.Euler(new Vector3(0, 0, direction));
        image.transform.rotation = Quaternion.Euler(new Vector3(0, 0, startAngle));
        image.vectorGraphics = assets[Random.Range(0, assets.Count)];
        image.SetNativeSize();

        // Resetting to the position cached in Awake keeps repeated enables from stacking the
        // upward move.
        image.transform.localPosition = initialPos;

        if(s != null)
            s.Kill();
        s = DOTween.Sequence();
        s.Append(image.transform.DOLocalMove(image.transform.localPosition + Vector3.up*height, animationDuration));
        s.Append(image.transform.DORotate(new Vector3(0, 0, startAngle + spin), animationDuration));
    }

    
}
