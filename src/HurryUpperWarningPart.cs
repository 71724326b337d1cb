/*
 * Base for warning visuals. Show toggles an active part off and on, so its OnEnable animation
 * restarts from the beginning.
 */
using UnityEngine;

public abstract class HurryUpperWarningPart : MonoBehaviour
{

    public void Show()
    {
        if(gameObject.activeSelf)
        {
            gameObject.SetActive(false);
            gameObject.SetActive(true);
            return;
        }
        else
        gameObject.SetActive(true);
    }


    public abstract void Hide();

}
