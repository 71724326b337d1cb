/*
 * Polls the free gift availability text every frame and assigns it to the label only when it
 * changes.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Events;

public class NextFreeGiftTimeDisplay : MonoBehaviour 
{
    public Text nxtFreeGift;
    void Update()
    {
        string newInfo = FreeGift.Instance.GetAvailabilityInfo();
        if (!newInfo.Equals(nxtFreeGift.text))
            nxtFreeGift.text = newInfo;
    }
}
