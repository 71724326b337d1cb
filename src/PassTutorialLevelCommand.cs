/*
 * Marks the tutorial as passed in the saved preferences when run while the current level is 1; on
 * any other level it only logs.
 */
using UnityEngine;


public class PassTutorialLevelCommand : OrderedCommand
{
    public PassTutorialLevelCommand(){}

    public override void Execute()
    {
        Debug.Log("pass tutorial level command " + Levels.Instance.currentLevel);
        if(Levels.Instance.currentLevel == 1)
        {
            Debug.Log("pass tutorial level");
            SlideboyPrefs.passedTutorialLevel = true;
        }
    }
}
