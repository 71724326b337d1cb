using UnityEngine;

public static class ColorExtensionTransparent
{
	/// <summary>
	/// The same colour with the given alpha.
	/// </summary>
	public static Color Transparent (this Color color, float alpha) {
		color.a = alpha;
		return color;
	}
}
