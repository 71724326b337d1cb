/*
 * Command that sets the current hero as HeroSelect's non-temporary highlight.
 */
using UnityEngine;
using Game;

public class HeroSelectHighlightCurrentCommand : Command
{
    
    public override void Execute()
    {
        HeroSelect.Instance.HighlightCurrent();
    }
}
