using UnityEngine;
using DG.Tweening;

public class BackgroundSun : MonoBehaviour {
	public Vector2 heightRange;
	float y;

	float CameraWidth()
	{
		var left = HelperFunctions.GetCameraSize(Camera.main);
		
		return left.x;
	}
	
	float LevelWidth()
	{
		float n = SingletonBehaviour<Chunks>.Instance.GetLength();
		// A zero length would divide by zero in Offset, so 1 is used instead.
		if (n == 0)
			return 1;
		
		return n;
	}

	float Offset()
	{
		// At the start of the level the sun sits half a camera-width right of the camera; at the
		// end, half a width left.
		return (0.5f - SingletonBehaviour<PlayerControl>.Instance.GetPlayerTransform().position.x / LevelWidth()) * CameraWidth();
	}
		
	void OnEnable()
	{
		y = Random.Range(heightRange.x, heightRange.y);
	}
	
	void LateUpdate()
	{
		CalcSunPos();
	}
	
	void CalcSunPos()
	{
		
		var x = Camera.main.transform.position.x + Offset();
		var z = Camera.main.transform.position.y + y;
		
		transform.position = new Vector3(x, z, transform.position.z);
	}
	
}
