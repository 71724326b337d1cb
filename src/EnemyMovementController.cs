/*
 * Drives a ground-walking enemy each frame. It ticks down an idle timer, moves through
 * Controller2D with the horizontal walk plus accumulated gravity, then mirrors the state onto
 * EnemySpine. The enemy walks only while grounded and not idling. A wall on the side it faces, or
 * crossing an optional x limit, flips its direction and starts an idle pause. Walk speed rises and
 * the idle pause shrinks with the current level, both through a factor clamped to 1 to 1.5.
 */
using UnityEngine;

public class EnemyMovementController : MonoBehaviour
{
  public Controller2D controller;
  public float gravity;
  public float movementSpeed;
  public EnemySpine spine;
  public float idleTime;

  private Vector2 gravMovement;
  private bool movingRight;

  #region Limits
  public float limitLeft;
  public float limitRight;
  /// <summary>
  /// This flag is set only by Limit and cleared on every enable, so a reused pooled enemy does not
  /// keep old bounds.
  /// </summary>
  private bool limits;
  #endregion

  #region Idle
  private float idleCountdown;
  #endregion

  public void Limit(float l, float r)
  {
    limitLeft = l;
    limitRight = r;
    limits = true;
  }

  private void OnEnable()
  {
    limits = false;
  }

  private void Update()
  {
    CountIdleTime();
    UpdateControllerMovement();
    UpdateSpine();
  }

  private void UpdateControllerMovement()
  {
    Vector2 moveInput = Vector2.zero;
    Vector2 movement = Movement() + Gravity();
    controller.Move(movement, moveInput, false);
  }

  private Vector2 Gravity()
  {
    // Accumulated fall speed is dropped on landing; otherwise each frame adds one frame of gravity
    // to it.
    if (controller.collisions.below)
    {
      gravMovement = Vector2.zero;
    }

    // Fall speed builds per airborne frame. With gravity 20 and deltaTime 1/60, each frame adds
    // 0.333 down, so the third frame's step is 1.0. A grounded frame still returns one frame's
    // worth, which keeps the controller pressed to the floor.
    gravMovement += Vector2.down * Time.deltaTime * gravity;
    return gravMovement;
  }

  private Vector2 Movement()
  {
    if(!controller.collisions.below)
    {
      return Vector2.zero;
    }

    // While a turn pause is running the enemy stands still, even on the ground.
    if(idleCountdown > 0f)
    {
      return Vector2.zero;
    }

    // The check follows the facing direction: a wall ahead or x past limitRight turns the enemy
    // left, and the else branch is the mirror case. Each turn also resets the idle pause.
    if((movingRight && controller.collisions.right) || (limits && transform.position.x > limitRight))
    {
      ChangeDirection(false);
    }
    else if((!movingRight && controller.collisions.left) || (limits && transform.position.x < limitLeft))
    {
      ChangeDirection(true);
    }

    // The distance is per frame: speed 2 at level 1 and deltaTime 1/60 gives about 0.033 units,
    // negated when moving left.
    float movementDistance = Time.deltaTime * CurrentSpeed() * (movingRight ? 1f : -1f);

    return Vector2.right * movementDistance;
  }

  private void UpdateSpine()
  {
    // Facing is applied only once the idle pause ends, so after a turn the skeleton keeps its old
    // side until the pause is over.
    if(idleCountdown == 0f)
    {
      spine.SetDirection(movingRight ? (int)Direction.RIGHT : (int)Direction.LEFT);
    }

    if (controller.collisions.below && idleCountdown == 0f)
    {
      spine.Walk();
    }
    else
    {
      spine.Idle();
    }
  }

  private void CountIdleTime()
  {
    idleCountdown -= Time.deltaTime;
    if(idleCountdown < 0f)
    {
      idleCountdown = 0f;
    }
  }

  private void ChangeDirection(bool toRight)
  {
    idleCountdown = CurrentIdleTime();
    movingRight = toRight;
  }

  private float CurrentIdleTime()
  {
    // The factor grows by 0.03571 per level past the first. Level 8 gives about 1.25, so an
    // idleTime of 1 becomes 0.8 s. It nears 1.5 at level 15 and is clamped from level 16. Levels
    // below 1 clamp to 1.
    float levelMultiplier = 1f + 0.03571f * (SingletonBehaviour<Levels>.Instance.currentLevel - 1f);
    levelMultiplier = Mathf.Clamp(levelMultiplier, 1f, 1.5f);

    return idleTime / levelMultiplier;
  }

  private float CurrentSpeed()
  {
    // This uses the same factor as CurrentIdleTime, so a movementSpeed of 2 at level 8 becomes
    // about 2.5.
    float levelMultiplier = 1f + 0.03571f * (SingletonBehaviour<Levels>.Instance.currentLevel - 1f);
    levelMultiplier = Mathf.Clamp(levelMultiplier, 1f, 1.5f);

    return movementSpeed * levelMultiplier;
  }
}
