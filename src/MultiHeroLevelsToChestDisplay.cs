/*
 * On enable, shows relic chest progress as current/needed, and hides it once RelicChests reports
 * the maximum number of unlocks.
 */
using UnityEngine;
using UnityEngine.UI;

public class MultiHeroLevelsToChestDisplay : MonoBehaviour
{
    public Text count;
    public SVGImporter.SVGImage image;

    void OnEnable()
    {
        if (RelicChests.Instance.HasMaxUnlocks())
        {
            image.enabled = false;
            count.enabled = false;
            return;
        }

        image.enabled = true;
        count.enabled = true;

        var needed = RelicChests.Instance.NeededForUnlock(RelicChests.Instance.NumberOfUnlocked());
        // Clamped so that progress past the goal shows as needed/needed; for example, 7 of 5 reads
        // 5/5.
        var current = Mathf.Min(RelicChests.Instance.currentProgress, needed);

        count.text = current + "/" + needed;


    }
}
