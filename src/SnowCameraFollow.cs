/*
 * Holds this object at a fixed offset from the main camera each frame, finding the camera on first
 * use.
 */
using UnityEngine;

public class SnowCameraFollow : MonoBehaviour {
	Camera theCamera;

	public Vector3 offst;

	void LateUpdate()
	{
		if (theCamera == null)
		{
			theCamera = Camera.main;
		}

		transform.position = theCamera.transform.position + offst;
	}
}
