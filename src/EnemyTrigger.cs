/*
 * Resolves contact between an enemy and the player. If the player is above the head marker while
 * falling, the enemy dies; any other player contact reports the player's death unless
 * invulnerability is on. Enemy death disables movement, plays the death animation, sends the
 * player a jump input and spawns a coin effect. It then runs a rise, fall and spin tween, after
 * which the enemy is put back or deactivated. OnEnable resets the dead flag, rotation, movement
 * and any running tween, so reused enemies start fresh.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core.Easing;

public class EnemyTrigger : MonoBehaviour
{
  public Behaviour movementController;
  public EnemySpine spine;
  public EndGameMethods deathMethod;
  public Transform headLevel;
  public SoundClip jumpedOn;
  public SoundClip attack;
  public SoundClip deathVoice;

  public bool isDead;
  private Sequence deadSeq;

  private PrefabLink linkingComponent;

  private void OnEnable()
  {
    ClearSequence();
    movementController.enabled = true;

    isDead = false;
    transform.rotation = Quaternion.identity;
  }

  private void OnCollisionEnter2D(Collision2D coll)
  {
    Collider2D other = coll.collider;
    Player player = SingletonBehaviour<PlayerControl>.Instance.playerMover;

    // Once dead, the enemy ignores further hits, so a falling body can neither kill the player nor
    // be stomped twice.
    if (isDead)
    {
      return; 
    }

    // The hit effect spawns for any collider, before the player tag is checked.
    SingletonBehaviour<SpecialEffects>.Instance.AddHitEffect(coll.contacts[0].point);

    if (other.tag == "Player")
    {
      // A stomp needs both tests: the player's origin above headLevel and a downward move on the
      // previous step. Touching from above while still rising therefore counts as an attack on the
      // player.
      if (other.transform.position.y > headLevel.transform.position.y && player.controller.collisions.moveAmountOld.y < 0)
      {
        SingletonBehaviour<Sounds>.Instance.Play(jumpedOn, coll.contacts[0].point); 
        if(deathVoice != null)
        {
          SingletonBehaviour<Sounds>.Instance.Play(deathVoice, coll.contacts[0].point);
        }
        TriggerEnemyDeath(other);
      }
      else
      {
        if(attack != null)
        {
          SingletonBehaviour<Sounds>.Instance.Play(attack, coll.contacts[0].point);
        }
        TriggerPlayerDeath(other);
      }
    }
  }

  private void TriggerPlayerDeath(Collider2D other)
  {
    if(SingletonBehaviour<Cheats>.Instance.invulnerability) { return; }

    // The enemy turns toward the player's side before its attack animation plays.
    if(other.transform.position.x > transform.position.x)
    {
      spine.SetDirection((int)Direction.RIGHT);
    }
    else
    {
      spine.SetDirection((int)Direction.LEFT);
    }

    // Fail ignores later calls until it is reactivated, so repeated contact in one run reports a
    // single failure.
    SingletonBehaviour<Fail>.Instance.HasFailed(deathMethod);
    spine.Attack();
    movementController.enabled = false;
  }

  private void TriggerEnemyDeath(Collider2D other)
  {
    isDead = true;
    spine.Dead();
    movementController.enabled = false;

    Player player = SingletonBehaviour<PlayerControl>.Instance.playerMover;
    player.OnJumpInputDown(true);

    DeadSequenceAnim();
    SingletonBehaviour<SpecialEffects>.Instance.AddCoinGain(transform.position + Vector3.up);
  }

  #region Animation
  private void DeadSequenceAnim()
  {
    deadSeq = DOTween.Sequence();
    // Both moves read localPosition when the sequence is built. The second targets the start minus
    // 4, not the peak minus 4: from y 0 the enemy goes to 2, then to -4.
    deadSeq.Append(transform.DOLocalMoveY(transform.localPosition.y + 2f, 0.5f).SetEase(Ease.OutSine));
    deadSeq.Append(transform.DOLocalMoveY(transform.localPosition.y - 4f, 1.0f).SetEase(Ease.InSine));

    // Inserted at time 0, the spin runs alongside both moves. It adds 180 to 270 degrees on z over
    // the sequence's full 1.5 s.
    deadSeq.Insert(0f, transform.DORotate(transform.rotation.eulerAngles + Vector3.forward * Random.Range(180f, 270f), 1.5f).SetEase(Ease.OutExpo));

    deadSeq.OnComplete(() =>
    {
      Deactivate();
    });
  }

  private void ClearSequence()
  {
    if(deadSeq != null)
    {
      deadSeq.Kill();
    }

    deadSeq = null;
  }

  private void Deactivate()
  {
    // The PrefabLink lookup is cached. Without one, the object is only deactivated; with one,
    // PutBack is used.
    if(linkingComponent == null)
    {
      linkingComponent = GetComponent<PrefabLink>();
    }

    if(linkingComponent == null)
    {
      gameObject.SetActive(false);
    }
    else
    {
      gameObject.PutBack();
    }
  }
  #endregion
}
