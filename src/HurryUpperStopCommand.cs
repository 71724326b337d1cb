/*
 * Ordered command that stops all hurry uppers through the HurryUppers singleton when executed.
 */
using UnityEngine;

public class HurryUpperStopCommand : OrderedCommand
{

    public override void Execute () {
        SingletonBehaviour<HurryUppers>.Instance.StopHurryUppers();
    }

}
