using UnityEngine;


/// <summary>
/// Empty behaviour; it only gives the scene object a component type.
/// </summary>
public class BackgroundView : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
