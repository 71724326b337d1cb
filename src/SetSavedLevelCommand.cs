/*
 * Command that saves the level after the current one as the resume point.
 */
using UnityEngine;

public class SetSavedLevelCommand : Command
{
    public override void Execute()
    {
	    SavedLevel.Instance.SetSavedLevel();
    }
}
