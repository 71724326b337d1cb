/*
 * Each enable shows a random asset from images; the int Range excludes Count, so the index stays
 * in range.
 */
using System.Collections.Generic;
using SVGImporter;
using UnityEngine;

public class RandomSvgAsset : MonoBehaviour
{
    public SVGRenderer svg;
    public List<SVGAsset> images;

    void OnEnable()
    {
        svg.vectorGraphics = images[UnityEngine.Random.Range(0, images.Count)];
    }
}
