/*
 * On each enable, sets the SVG renderer's image to the asset at (flavor + offset) % count for the
 * current level's flavour.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlavorSvgAsset : MonoBehaviour {

	public SVGImporter.SVGRenderer svg;
	public List<SVGImporter.SVGAsset> assets;
	public int offset;

	private void OnEnable() {
		LevelFlavor flavor = SingletonBehaviour<Chunks>.Instance.currentLevel.flavor;
		int index = ((int)flavor+offset) % assets.Count;
		svg.vectorGraphics = assets[index];
	}
}
