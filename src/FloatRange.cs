/*
 * A min and max pair, Serializable so it is saved with its owner.
 */
using System;

[Serializable]
public class FloatRange
{
	public float min;
	public float max;

	public FloatRange (float min, float max) {
		this.min = min;
		this.max = max;
	}
}
