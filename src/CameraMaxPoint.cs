using UnityEngine;

/// <summary>
/// This script is placed at the most right point that the camera should be at.
/// </summary>
public class CameraMaxPoint : MonoBehaviour {

	void OnEnable(){
		// Runs on enable, so the most recently enabled max point sets the right camera limit.
		CamControl.Instance.maxX = transform.position.x;
	}
}
