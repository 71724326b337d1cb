using UnityEngine;
using Spine.Unity;
using Spine;

/// <summary>
/// Plays Spine animations for an enemy and skips any request for the one already playing. Until
/// Start has run Init, every request is ignored. Init caches the animation state, the attack clip's
/// length and the track-0 animation name, then switches to idle. Re-enabling an object that has
/// already started runs Init again, so it resumes at idle. Attack plays once and returns to idle
/// after its clip length.
/// </summary>
public class EnemySpine : MonoBehaviour
{
  [SpineAnimation]
  public string idle;
  [SpineAnimation]
  public string walk;
  [SpineAnimation]
  public string attack;
  [SpineAnimation]
  public string death;

  [Header("Links")]
  private AnimationState animationState;
  public SkeletonAnimation skeleton;

  private bool started;
  private float attackTime;

  private string _nowAnimBuff;
  private string nowAnimation {get { return _nowAnimBuff; } set { _nowAnimBuff = value; }}

  private int nowDir;

  public void Idle()
  {
    if(!started) { return; }
    // Comparing against nowAnimation relies on Init having stored the current track name, which
    // the started guard ensures.
    if(nowAnimation.Equals(idle)) { return; }

    animationState.SetAnimation(0, idle, true);
    nowAnimation = idle;
  }

  public void Walk()
  {
    if(!started) { return; }
    if(nowAnimation.Equals(walk)) { return; }

    animationState.SetAnimation(0, walk, true);
    nowAnimation = walk;
  }

  public void Attack()
  {
    if(!started) { return; }
    if(nowAnimation.Equals(attack)) { return; }

    animationState.SetAnimation(0, attack, false);
    nowAnimation = attack;
    // Invoke calls Idle by name after the attack clip's duration, so renaming Idle breaks the
    // return.
    Invoke("Idle", attackTime);
  }

  public void Dead()
  {
    if(!started) { return; }
    if(nowAnimation.Equals(death)) { return; }

    animationState.SetAnimation(0, death, true);
    nowAnimation = death;
  }

  public void SetDirection(int direction)
  {
    if(!started) { return; }
    if(nowDir == direction) { return; }

    // A positive direction flips the skeleton on X. Caching nowDir, which starts at 0, lets
    // repeated per-frame calls skip the write.
    skeleton.skeleton.FlipX = (direction > 0);
    nowDir = direction;
  }

  private void OnEnable()
  {
    if(started)
    {
      Init();
    }   
  }

  private void Start()
  {
    if(!started)
    {
      Init();
      started = true;
    }
  }

  private void Init()
  {
    animationState = skeleton.state;
    attackTime = skeleton.skeleton.Data.FindAnimation(attack).Duration;
    nowAnimation = skeleton.state.GetCurrent(0).Animation.Name;

    Idle();
  }
}
