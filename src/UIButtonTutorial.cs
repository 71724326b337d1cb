/*
 * Supplies a condition that stays true until the tutorial level is passed to its
 * UIButtonChangeVectorGraphics base.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class UIButtonTutorial : UIButtonChangeVectorGraphics 
{
    public override bool Condition()
    {
        return !SlideboyPrefs.passedTutorialLevel;
    }
}
