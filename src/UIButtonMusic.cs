/*
 * Supplies the music-enabled flag as the condition for its UIButtonChangeVectorGraphics base.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class UIButtonMusic : UIButtonChangeVectorGraphics {

    public override bool Condition()
    {
        return GameOptions.Instance.musicEnabled;
    }
}
