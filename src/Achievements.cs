/*
 * Hands out the active achievements, which come from the current hero.
 */
using UnityEngine;

public class Achievements : SingletonBehaviour<Achievements> 
{
    public AbstractAchievmenet[] achievements;

    public AbstractAchievmenet[] GetActiveAchievements()
    {
        return Heroes.Instance.current.GetActiveAchievements();
    }
}
