using UnityEngine;

/// <summary>
/// This script is placed at the most left point that the camera should be allowed to reach.
/// </summary>
public class CameraMinPoint : MonoBehaviour {

	//! This function sets the CamControl's minimum allowed position for the x coordinate.
	public void OnEnable(){
		// The most recently enabled min point wins if several are active.
		CamControl.Instance.minX = transform.position.x;
	}
}
