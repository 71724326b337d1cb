/*
 * Lava variant of stretchable water with a particle system reference.
 */
using UnityEngine;

public class StrechableLava : StrechableWater
{
	public ParticleSystem particles;

	public override void Set (float w, float posX)
	{
		base.Set (w, posX);
	}
}
