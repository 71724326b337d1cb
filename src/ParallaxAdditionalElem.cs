/*
 * Puts this element one image width to the right or left of its parent on enable, overlapping by
 * 0.01 and shifted by xImageOffset.
 */
using UnityEngine;
using SVGImporter;

public class ParallaxAdditionalElem : MonoBehaviour
{
    public bool right;
    
    public SVGRenderer image;
	public float xImageOffset;


	void OnEnable()
	{
		float width = image.vectorGraphics.bounds.max.x - image.vectorGraphics.bounds.min.x;
		transform.localPosition = new Vector3((width - 0.01f + xImageOffset) * (right ? 1 : -1), 0, 0);
	}
}
