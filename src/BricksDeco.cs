/*
 * Each time the object is enabled, it randomly shows or hides its SVG, jitters it around its start
 * position, and picks a random scale and image.
 */
using UnityEngine;

public class BricksDeco : MonoBehaviour {

	public SVGImporter.SVGRenderer graphics;
	public float randomizationRadius;
	public SVGImporter.SVGAsset[] images;

	[Range(0f,1f)]
	public float minScale;

	[Range(0f,1f)]
	public float maxScale;

	[Range(0f,1f)]
	public float enablationChance;

	public Vector3 initialPosition;

	public void Awake() {
		// Stored once, so every re-enable jitters around the original spot instead of drifting
		// from the last one.
		initialPosition = transform.localPosition;
	}

	public void OnEnable() {
		graphics.enabled = Random.value < enablationChance;
		transform.localPosition = initialPosition + (Vector3)(Random.insideUnitCircle * randomizationRadius);
		// The scale is doubled: minScale 0.25 and maxScale 0.5 give a uniform scale between 0.5
		// and 1.
		transform.localScale = Vector3.one * Random.Range(minScale, maxScale) * 2;
		graphics.vectorGraphics = images[Random.Range(0, images.Length)];
	}
}
