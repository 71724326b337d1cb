/*
 * When executed, starts or stops the in-game achievement updater, depending on doActivate.
 */
using UnityEngine;

public class ActivateInGameAchievementsUpdateCommand : OrderedCommand
{
    public bool doActivate = false;

    public override void Execute()
    {
        if (doActivate)
            AchievementsInGameUpdate.Instance.StartUpdating();
        else
            AchievementsInGameUpdate.Instance.EndUpdating();
    }
}
