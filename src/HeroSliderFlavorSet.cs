/*
 * Keeps the slider bar sprite and handle graphic matched to the current hero level. It refreshes
 * on enable, and when the level index changes while level-ups are allowed.
 */
using UnityEngine;
using UnityEngine.UI;
using SVGImporter;

public class HeroSliderFlavorSet : MonoBehaviour
{

    public SVGImage handle;

    public Image bar;

    /// <summary>
    /// Last applied zero-based level index, compared each frame to skip redundant updates.
    /// </summary>
    private int levelBuffer;

    public Sprite[] bars;

    void OnEnable() {
        UpdateBar();
    }

    void Update()
    {
        var currentLevel = SingletonBehaviour<Heroes>.Instance.current.GetHeroLevel() - 1;
        if(currentLevel == levelBuffer)
            return;
        if(!SingletonBehaviour<AchievementsInGameUpdate>.Instance.canLevelUp)
            return;

        UpdateBar();
    }

    private void UpdateBar()
    {
        var currentLevel = SingletonBehaviour<Heroes>.Instance.current.GetHeroLevel() - 1;
        levelBuffer = currentLevel;
        
        bar.sprite = bars[currentLevel];
        handle.vectorGraphics = SingletonBehaviour<Heroes>.Instance.current.GetCurrentHandle();
    }

}
