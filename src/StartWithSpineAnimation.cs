using UnityEngine;
using Spine.Unity;

/// <summary>
/// Sets a chosen Spine animation on track 0, looped or played once. It runs when the object first
/// starts and again on each later enable. The started flag stops the first enable, which runs
/// before Start, from triggering it twice.
/// </summary>
public class StartWithSpineAnimation : MonoBehaviour
{
  public SkeletonAnimation skeleton;
  public bool loop;
  [SpineAnimation]
  public string toTrigger;

  private bool started;
    
  private void OnEnable()
  {
    if(started)
    {
      Execute();
    }
  }

  private void Start()
  {
    if(!started)
    {
      started = true;
      Execute();
    }
  }

  private void Execute()
  {
    skeleton.state.SetAnimation(0, toTrigger, loop);
  }
}
