/*
 * Supplies the sound-effects-enabled flag as the condition for its UIButtonChangeVectorGraphics
 * base.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class UIButtonSound : UIButtonChangeVectorGraphics 
{
    public override bool Condition()
    {
        return GameOptions.Instance.sfxEnabled;
    }
}
