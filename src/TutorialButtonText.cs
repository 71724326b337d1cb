/*
 * Shows the on label while the tutorial is not passed and the off label once it is. It checks
 * every frame but switches the labels only on a change.
 */
using UnityEngine;

public class TutorialButtonText : MonoBehaviour
{
    public GameObject textOn;
    public GameObject textOff;

    bool shownPassedTutorial = false;

    void Update()
    {
        UpdateButton(false);
    }

    void OnEnable()
    {
        // Forced on enable, because the cached value may match while the labels were never set.
        UpdateButton(true);
    }

    void UpdateButton(bool force = false)
    {
        if (shownPassedTutorial == SlideboyPrefs.passedTutorialLevel && !force)
            return;

        shownPassedTutorial = SlideboyPrefs.passedTutorialLevel;
        textOn.SetActive(!shownPassedTutorial);
        textOff.SetActive(shownPassedTutorial);
    }
}
