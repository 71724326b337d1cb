/*
 * Returns every child of this object to the pool each time it is enabled.
 */
using UnityEngine;

public class DeadContainerClear : MonoBehaviour {

	void OnEnable()
	{
		gameObject.PutBackChildren();
	}

}
