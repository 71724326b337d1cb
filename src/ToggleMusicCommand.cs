/*
 * Command that flips the music setting, which GameOptions then applies and saves.
 */
using UnityEngine;
using Game;

public class ToggleMusicCommand : Command
{

    public override void Execute()
    {
        GameOptions.Instance.SetMusic(!GameOptions.Instance.musicEnabled);
    }

}
