/*
 * Sets up a pooled cloud on enable with a random speed, a scale interpolated from that speed, a
 * random flip and a random SVG. It returns to the pool once it falls destroyOffset behind the
 * Chunks camera, or 1.8 times that when not on TV.
 */
using UnityEngine;
using System.Collections.Generic;
using GameObjectExtensions;
using SVGImporter;

public class MountainCloud : MonoBehaviour
{
	public float minSpeed;
	public float maxSpeed;

	public float destroyOffset;

	public float nowSpweed;

	public float minScale;
	public float maxScale;

	public SVGRenderer image;
	public List<SVGAsset> spirtes;


	void OnEnable()
	{
		nowSpweed = Random.Range(minSpeed, maxSpeed);

		// Example: speeds 1–3 and scales 0.5–1.5 with a speed of 2 give a scale of 1.0.
		float scale = minScale + (maxScale - minScale) * ((nowSpweed - minSpeed) / (maxSpeed - minSpeed));


		var randomScale = Vector3.one * scale;

		// A random horizontal flip.
		randomScale.x *= Random.value > 0.5 ? 1 : -1;
		transform.localScale = randomScale;

		image.vectorGraphics = spirtes[Random.Range(0, spirtes.Count)];
	}

	void Update()
	{
		if (transform.position.x <= Chunks.Instance.camera.position.x - GetDestroyOffset())
		{
			Dispose();
		}
	}

	void Dispose()
	{
		this.gameObject.PutBack();
	}
    
	float GetDestroyOffset()
	{
		return SingletonBehaviour<TVDetect>.Instance.isTV ? destroyOffset : destroyOffset * 1.8f;
	}
}
