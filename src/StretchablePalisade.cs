/*
 * Widens the sprite's draw size to w instead of scaling the transform.
 */
using UnityEngine;

public class StretchablePalisade : StrechableWater
{
	public SpriteRenderer sprite;


	public override void Set(float w , float posX)
	{
		transform.localPosition = new Vector3(posX , posY , 0);
		sprite.size = new Vector2(w , sprite.size.y);
	}
}
