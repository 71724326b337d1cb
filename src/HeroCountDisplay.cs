/*
 * Shows the unlocked hero count over the total, e.g. "3/10", each time the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroCountDisplay : MonoBehaviour {
    public Text heroCount;
    private void OnEnable()
    {
        heroCount.text = Heroes.Instance.GetUnlockedHeroesCount().ToString() + "/" + Heroes.Instance.GetAllHeroesCount().ToString();
    }
}
