/*
 * Keeps a three-tile layer following the camera while moving it by only movementRatio of the
 * camera's horizontal travel. The offset wraps every tile width so the tiles repeat without a gap.
 * Init picks the camera and records the base position with y fixed at 5.35. It then lays the tiles
 * at -width, 0 and +width.
 */
using UnityEngine;
using SVGImporter;

public class ParallaxLayer : MonoBehaviour
{
	public Transform cameraPosition;


	public float movementRatio;
	public float yOffset;
	public float xImageOffset;

	public SVGRenderer[] tiles;

	public bool lockY;
	public bool triple;

	public void Readjust()
	{
		// Re-bases on the main camera instead of the Chunks camera and repositions at once.
		Init(false);
		LateUpdate();

	}
	
	
	
	void OnEnable()
	{
		Init();
	}
	
	public Vector3 lastCameraPosition;
	public Vector3 initCameraPosition;
	public float width;

	void LateUpdate()
	{
		Vector3 delta = cameraPosition.position - initCameraPosition;

		// Example: ratio 0.2, camera moved 23, width 10. Then -18.4 % 10 = -8.4, so the layer sits
		// 8.4 left of the camera.
		delta.x *= -(1f - movementRatio);
		delta.x %= width;
		delta.y *= -((1f - movementRatio) * 0.5f);
		// Places the layer one unit behind the camera on z.
		delta.z = 1;


		Vector3 position = cameraPosition.position + delta;
		if (lockY)
		{
			position.y = cameraPosition.position.y + yOffset;
		} else 
		{
			position.y += yOffset;
		}

		transform.position = position;
	}


	void Init(bool fromChunksCamera = true)
	{
		cameraPosition = fromChunksCamera ? Chunks.Instance.camera : Camera.main.transform;
		initCameraPosition = cameraPosition.position;

		initCameraPosition.y = 5.35f;
		
		
		// The 0.01 is subtracted so neighbouring tiles overlap slightly.
		width = (tiles[0].vectorGraphics.bounds.max.x - tiles[0].vectorGraphics.bounds.min.x) * (triple ? 3f : 1f) - 0.01f + xImageOffset;

		lastCameraPosition = cameraPosition.position;




		tiles[0].transform.localPosition = new Vector3(-width, 0);
		tiles[1].transform.localPosition = Vector3.zero;
		tiles[2].transform.localPosition = new Vector3(width, 0);

	}
}
