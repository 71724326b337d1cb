using System;
using SVGImporter;

/// <summary>
/// An image that may differ per language. Only one language is kept.
/// </summary>
[Serializable]
public class TranslableSvg
{
	public SVGAsset value;

	public SVGAsset Get () {
		return value;
	}
}
