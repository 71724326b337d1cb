using UnityEngine;
using SVGImporter;

/// <summary>
/// An option button whose SVGImage shows the on art while Condition holds and the off art
/// otherwise, checked every frame.
/// </summary>
[RequireComponent(typeof(SVGImage))]
public abstract class UIButtonChangeVectorGraphics : MonoBehaviour
{
	public SVGAsset onGraphics;
	public SVGAsset offGraphics;

	public abstract bool Condition();

	void OnEnable()
	{
		UpdateGraphics();
	}

	void Update()
	{
		UpdateGraphics();
	}

	void UpdateGraphics()
	{
		GetComponent<SVGImage>().vectorGraphics = Condition() ? onGraphics : offGraphics;
	}
}
