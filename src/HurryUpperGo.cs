/*
 * Hides this warning part by deactivating its whole GameObject.
 */
using UnityEngine;

public class HurryUpperGo : HurryUpperWarningPart
{
    /// <summary>
    /// Deactivating also stops this object's components and children updating.
    /// </summary>
    public override void Hide()
    {
        gameObject.SetActive(false);
    }
}
