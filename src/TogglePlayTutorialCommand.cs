/*
 * Command that flips whether the tutorial level counts as passed.
 */
using UnityEngine;
using Game;

public class TogglePlayTutorialCommand : Command
{

    public override void Execute()
    {
        SlideboyPrefs.passedTutorialLevel = !SlideboyPrefs.passedTutorialLevel;
    }
}
