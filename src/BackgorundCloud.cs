/*
 * Places a cloud each frame relative to the main camera. Its x wraps across a span of 20 units (38
 * on TV) that it scrolls through at moveFracX of the camera's horizontal travel since enable. Each
 * enable picks a random height and phase.
 */
using UnityEngine;

public class BackgorundCloud : MonoBehaviour {

	public float moveFracX;

	public float minY;
	public float maxY;
	public float maxDistance;
	public Vector3 endPoint;
	public Vector3 startPoint;
	public Vector3 camStart;
	public float xOff = 0;
	// Use this for initialization
	void OnEnable ( ) {
		Refresh();
	}
	
	// Update is called once per frame
	void LateUpdate () {
		
		float z = 0;
		float y = Camera.main.transform.position.y + startPoint.y;
		// Non-TV example: the camera has moved 10, moveFracX is 0.5 and xOff is -5. That gives (5
		// - 5) % 20 = 0, so x = camera + 10. As the term grows toward 20, x reaches camera - 10,
		// then it wraps.
		float x = Camera.main.transform.position.x -  ((Camera.main.transform.position.x - camStart.x) * moveFracX + xOff) % (SingletonBehaviour<TVDetect>.Instance.isTV ? 38f : 20f) + (SingletonBehaviour<TVDetect>.Instance.isTV ? 19f : 10f);
		transform.position = new Vector3(x, y, z);
	}

	void Refresh() {
		camStart = Camera.main.transform.position;
		endPoint = Vector3.right * Random.value * 3 + Vector3.up * Random.Range(minY, maxY);
		startPoint = endPoint + Vector3.left * (SingletonBehaviour<TVDetect>.Instance.isTV ? 19f : 10f); 
		endPoint += Vector3.right * (SingletonBehaviour<TVDetect>.Instance.isTV ? 19f : 10f); 
		xOff = (startPoint - endPoint).x * Random.value;
		
	}
}
