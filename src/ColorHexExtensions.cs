using System.Globalization;
using UnityEngine;

public static class ColorHexExtensions
{
	/// <summary>
	/// "RRGGBBAA", two hex digits per channel.
	/// </summary>
	public static string ColorToHex (this Color32 color) {
		return color.r.ToString ("X2") + color.g.ToString ("X2") + color.b.ToString ("X2") + color.a.ToString ("X2");
	}

	/// <summary>
	/// Reads back what ColorToHex wrote.
	/// </summary>
	public static Color32 HexToColor (this string hex) {
		return new Color32 (Channel (hex, 0), Channel (hex, 2), Channel (hex, 4), Channel (hex, 6));
	}

	static byte Channel (string hex, int start) {
		return byte.Parse (hex.Substring (start, 2), NumberStyles.HexNumber);
	}
}
