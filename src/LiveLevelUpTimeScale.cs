/*
 * Freezes game time while this object is enabled and restores normal speed when it is disabled,
 * except during quit.
 */
using UnityEngine;

public class LiveLevelUpTimeScale : MonoBehaviour
{
    void OnEnable()
    {
        Time.timeScale = 0;
    }

    void OnDisable()
    {
        if (ApplicationIsQuitting.isQuit) 
            return;
        
        Time.timeScale = 1;
    }
}
