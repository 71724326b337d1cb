/*
 * Command that starts the corridor level transition.
 */
using UnityEngine;

public class CorridorLevelActivator :Command {

    public override void Execute()
    {
        SingletonBehaviour<NextLevel>.Instance.StartLevelCorridor();
    }
}
