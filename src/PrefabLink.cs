/*
 * Records which prefab path a pooled object was created from.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class PrefabLink : MonoBehaviour
{
    public string prefabPath;

    /// <summary>
    /// Linking an object that already has a path logs its hierarchy and both paths, then overwrites
    /// the stored path.
    /// </summary>
    public void Link(string toPrefabPath)
    {
        if (prefabPath != null)
        {
            Debug.Log(gameObject.PrintHierarchy() + " error, already linked to prefab path " + prefabPath + " trying to link prefab path " + toPrefabPath);
        }
        prefabPath = toPrefabPath;

    }
}
