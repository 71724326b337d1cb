// Stand-in for the SVGImporter library: vector art assets and their renderers, as plain data holders.
using UnityEngine;
using UnityEngine.UI;

namespace SVGImporter
{
    public class SVGAsset : ScriptableObject
    {
        // The art's extent in local units.
        public Bounds bounds;
    }

    public class SVGImage : Graphic
    {
        public SVGAsset vectorGraphics;

        public void SetNativeSize()
        {
            if (vectorGraphics != null)
                rectTransform.sizeDelta = new Vector2(vectorGraphics.bounds.size.x, vectorGraphics.bounds.size.y);
        }
    }

    public class SVGRenderer : MonoBehaviour
    {
        public SVGAsset vectorGraphics;
        public Color color = Color.white;
        public int sortingOrder;
    }
}
