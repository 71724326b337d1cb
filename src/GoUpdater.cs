/*
 * Calls go.ShowGo with 2 once no meter update has happened for idleTimeNeededForGoToShow seconds
 * and the prompt is not already showing; nothing happens while a movie controls the hero.
 */
using UnityEngine;

public class GoUpdater : MonoBehaviour
{

    public float idleTimeNeededForGoToShow;

    public GoInfo go;

    void Update()
    {
        if(SingletonBehaviour<HeroMovieControl>.Instance.controlledByMovie)
            return;

        if(Time.time - idleTimeNeededForGoToShow > SingletonBehaviour<Levels>.Instance.lastTimeMetersUpdated && !go.isShowing)
            go.ShowGo(2.0f);
    }
}
