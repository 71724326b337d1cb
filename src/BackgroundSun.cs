/*
 * Keeps a sun above the camera at a random height picked on enable. It shifts horizontally as the
 * player crosses the level, from half a camera width right of centre toward half a width left.
 */
using UnityEngine;
using DG.Tweening;

public class BackgroundSun : MonoBehaviour {
	public Vector2 heightRange;
	float height;

	float CameraWidth()
	{
		var cameraSize = HelperFunctions.GetCameraSize(Camera.main);
		
		return cameraSize.x;
	}
	
	float LevelWidth()
	{
		// A zero length becomes 1 so Offset never divides by zero.
		float length = SingletonBehaviour<Chunks>.Instance.GetLength();
		if (length == 0)
			return 1;
		
		return length;
	}

	float Offset()
	{
		// Example: a player at 25% of the level with a 20-wide camera gives (0.5 - 0.25) * 20 = 5
		// right of the camera.
		return (0.5f - SingletonBehaviour<PlayerControl>.Instance.GetPlayerTransform().position.x / LevelWidth()) * CameraWidth();
	}
		
	void OnEnable()
	{
		height = Random.Range(heightRange.x, heightRange.y);
	}
	
	void LateUpdate()
	{
		CalcSunPos();
	}
	
	void CalcSunPos()
	{
		
		var x = Camera.main.transform.position.x + Offset();
		var y = Camera.main.transform.position.y + height;
		
		transform.position = new Vector3(x, y, transform.position.z);
	}
	
}
