using UnityEngine;

/// <summary>
/// Controls where the position of the camera is with different maximum and minimum points
/// on the x axis. More specifically, the x position of the camera always lies somwhere
/// between minX and maxX.
/// </summary>
public class CamControl : SingletonBehaviour<CamControl> 
{
	//! The minimum x value the camera position can be.
	public float minX;
	//! The maximum x value the camera position can be.
	public float maxX;

	//! Limit the x position of the incoming value to lie within [minX, maxX].
	public float Restrict(float x) {
		// Values outside the range snap to the nearest bound; if minX exceeds maxX, Mathf.Clamp
		// returns minX.
		return Mathf.Clamp(x, minX, maxX);
	}
}
