/*
 * Runs a rope of chained swinging parts that a player can grab and slide down. Enabling it resets
 * positions, makes the body kinematic and restarts each part's swing, and UpdateInput passes the
 * player's input to all parts as swing intensity. A grab parents the catch point to the grabbed
 * part and tweens it down part by part. While caught, Update times the stay and releases the rope
 * after ropeTime.
 */
using UnityEngine;
using DG.Tweening;

public class RopeSwingControl : MonoBehaviour
{
  [Header("Params")]
  public float swingTime;
  public float swingInitAngle;
  public float swingDir;
  public float ropeTime;
  
  [Header("Connections")]
  public RopeSwingAnim[] parts;
  public Transform[] dropPoints;
  public Transform catchPoint;
  public Rigidbody2D body;

  public bool catched;
  // Local
  private float countdown;

  private Player player;

  private Vector3 initialPosition;
  private Vector3 initialCatchPosition;
  
  [Header("Debug")]
  [Range(-1f, 1f)]
  public float fakeInput;

  /// <summary>
  /// Ignored while already caught. The catch point is placed at the grab position and then slides
  /// down the chain from the grabbed part.
  /// </summary>
  public void SetCatchPoint(GameObject ropePart, Vector3 catchPosition, Player pl)
  {
     if (catched) return;

     catched = true;
     
     player = pl;
     countdown = 0;
     
     catchPoint.transform.position = catchPosition;

     AnimateCatchPoint(ropePart);
  }
  
  public void PlayerLeftRope()
  {
	  UpdateInput(0);
	  catchPoint.transform.DOKill();
	  catched = false;
	  player = null;
	  countdown = 0;
  }

  public void UpdateInput(float withValue)
  {
    
     for (int i = 0; i < parts.Length; ++i)
     {
       parts[i].ChangeIntensityInput(withValue);
     }
  }

  private void Awake()
  {
    initialPosition = transform.localPosition;
    initialCatchPosition = catchPoint.transform.localPosition;
  }

  void OnEnable()
  {
     catchPoint.transform.DOKill();
     // Puts the catch point back under the rope's parent, undoing the reparenting done by
     // AnimateCatchPoint.
     catchPoint.SetParent(transform.parent);
     
     body.bodyType = RigidbodyType2D.Kinematic;
     
     transform.localPosition = initialPosition;
     catchPoint.localPosition = initialCatchPosition;

     countdown = 0;
     catched = false;
     
     for (int i = 0; i < parts.Length; ++i)
     {
		    if (i == 0)
		    {
				// Swing time shrinks by 5% per difficulty step, so difficulty 2 gives swingTime *
				// 0.9. Later parts swing at half the initial angle.
				parts[i].StartSwing(swingInitAngle, swingTime * (1 - 0.05f * (int) Levels.Instance.CurrentDifficulty()), swingDir);
		    }
		    else
		    {
				parts[i].StartSwing(swingInitAngle * 0.5f, swingTime * (1 - 0.05f * (int) Levels.Instance.CurrentDifficulty()), swingDir);
		    }

     }
  }

  private void Update()
  {
	  if (!catched) return;

	  countdown += Time.deltaTime;
	  // Once ropeTime seconds have passed, the body turns dynamic and LeaveRope is called on the
	  // player.
	  if (countdown >= ropeTime)
	  {
		  body.bodyType = RigidbodyType2D.Dynamic;
		  player.LeaveRope();
	  }
  }

  private void AnimateCatchPoint(GameObject newParent)
  {
    if (newParent == null) return;
    
	  catchPoint.transform.SetParent(newParent.transform);

	  Transform dropPoint = FindDropPoint(newParent);

	  if (dropPoint == null) return;

	  // Player is fallen
	  if (dropPoint.transform.localPosition.y >= catchPoint.localPosition.y)
	  {
		 AnimateCatchPoint(FindNextParent(newParent));
		 return;
	  }

	  catchPoint.transform.DOKill();

	  float dist = Vector3.Distance(dropPoint.localPosition, catchPoint.localPosition);

	  // Duration is distance * 0.25, so 2 units takes 0.5 s.
	  catchPoint.transform.DOLocalMove(dropPoint.localPosition, dist * 0.25f, false)
		  .SetEase(Ease.Linear).OnComplete(() =>
	  {
		 AnimateCatchPoint(FindNextParent(newParent));
	  });
  }

  private Transform FindDropPoint(GameObject forObject)
  {
    foreach (Transform point in dropPoints)
    {
      if (point.parent == forObject.transform)
      {
	      return point;
      }
    }

    return null;
  }

  /// <summary>
  /// The next part is the one parented to the previous part. Null ends the walk.
  /// </summary>
  private GameObject FindNextParent(GameObject previousParent)
  {
    foreach (var anim in parts)
    {
      if (anim.transform.parent == previousParent.transform)
      {
	      return anim.gameObject;
      }
    }

    return null;
  }
}
