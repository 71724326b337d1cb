/*
 * Asset with open, closed and lock SVGs for one chest look, plus vertical offsets for the lock and
 * key.
 */
using UnityEngine;
using SVGImporter;

[CreateAssetMenu(fileName = "New Chest Visual", menuName = "Chest Visual")]
public class RelicChestVisual : ScriptableObject {
  public SVGAsset open;
  public SVGAsset closed;
  public SVGAsset lockPart;

  public float lockY;
  public float keyY;
}
