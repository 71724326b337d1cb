/*
 * Command that wipes both the plain and the obscured player preference stores.
 */
using UnityEngine;
using Game;
using CodeStage.AntiCheat.ObscuredTypes;

public class ClearPrefsCommand : Command
{
    public override void Execute()
    {
        PlayerPrefs.DeleteAll();
        ObscuredPrefs.DeleteAll();
    }

}
