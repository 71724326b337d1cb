/*
 * Command that advances to the level after the current one.
 */
using UnityEngine;

public class NextLevelActivator : Command {

    public override void Execute()
    {
        SingletonBehaviour<NextLevel>.Instance.StartNextLevel();
    }
}
