/*
 * Positions the object and scales x so that waterWidth spans w; for example, w of 11.9 gives a
 * scale of 2.
 */
using UnityEngine;

public class StrechableWater : MonoBehaviour 
{
	public float waterWidth = 5.95f; 
	public float posY = -1.4f;

	public virtual void Set(float w , float posX)
	{		
		w = w / waterWidth;		
		transform.localPosition = new Vector3(posX , posY , 0);					
		transform.localScale = new Vector3(w , 1 ,1);
	}
}
