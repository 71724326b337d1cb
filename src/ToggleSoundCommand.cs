/*
 * Command that flips the sound effects setting, which GameOptions then applies and saves.
 */
using UnityEngine;
using Game;

public class ToggleSoundCommand : Command
{

    public override void Execute()
    {
        GameOptions.Instance.SetSound(!GameOptions.Instance.sfxEnabled);
    }

}
