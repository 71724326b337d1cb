/*
 * Throws one javelin at ground near the player each time the object is enabled. It casts a ray
 * down from a randomly shifted player position onto the Ground or Influence Zone layers. The
 * javelin starts at another random offset plus throwOffset and is aimed, with the break effect and
 * mark, at the hit point. After javelinTime it swaps to the break animation, and after
 * destructionTime it returns itself to the pool.
 */
using SVGImporter;
using UnityEngine;
using DG.Tweening;


public class HurryUpperJavelin : MonoBehaviour
{

    public float javelinTime;

    public float destructionTime;

    public float randomizationRange;

    public Vector3 throwOffset;

    public GameObject mark;

    public JavelinAnimation javelin;

    public JavelinBreakAnimation breakJavelin;

    private LayerMask mask;

    void Awake()
    {
       mask = LayerMask.GetMask("Ground", "Influence Zone");
    }

    void OnEnable()
    {

        breakJavelin.gameObject.SetActive(false);
        var player = SingletonBehaviour<PlayerControl>.Instance.GetPlayerTransform();
        // With no player or no ground below, the object goes straight back to the pool without
        // throwing.
        if(player == null){
            gameObject.PutBack();
            return;
        }
        Vector3 rayStart = player.position;
        // The ray and the start point each get their own random x offset, so the throw is usually
        // slanted.
        rayStart.x += UnityEngine.Random.Range(-randomizationRange,randomizationRange);
        var hit = Physics2D.Raycast(rayStart,Vector2.down,int.MaxValue, mask);

        if(hit.collider == null){
            gameObject.PutBack();
            return;
        }

        javelin.transform.position = CalcJavelinStart(player);

        var end = CalcJavelinEnd(hit);
        var ang = Vector3.Angle(end - javelin.transform.position, Vector3.up);

        javelin.transform.rotation = Quaternion.Euler(new Vector3(0,0,-ang));
        breakJavelin.gameObject.transform.rotation = Quaternion.Euler(new Vector3(0,0,-ang));

        breakJavelin.gameObject.transform.position = end;

        // fallTime must be set before AnimateTo, which reads it as the tween duration.
        javelin.fallTime = javelinTime;
        javelin.gameObject.SetActive(true);
        javelin.AnimateTo(end);
        mark.transform.position = end;
        // Uses the same duration as the fall, so the break effect appears as the javelin lands.
        Invoke("DestroyJavelin", javelinTime);

    }

    private Vector3 CalcJavelinStart(Transform player)
    {
        float y = player.position.y;
        float x = player.position.x + UnityEngine.Random.Range(-randomizationRange,randomizationRange);
        return new Vector3(x, y, transform.position.z) + throwOffset;
    }

    private Vector3 CalcJavelinEnd(RaycastHit2D hit)
    {
        return hit.point;
    }

    private void Animate(Vector3 toPoint)
    {
        mark.transform.position = toPoint;
    }

    private void DestroyJavelin()
    {
        javelin.gameObject.SetActive(false);
        breakJavelin.animationTime = destructionTime;
        breakJavelin.gameObject.SetActive(true);
        Invoke("PutBack", destructionTime);
    }

    private void PutBack()
    {
        // Skips objects already deactivated before the delayed call ran.
        if(!gameObject.activeSelf)
            return;
        gameObject.PutBack();
    }

}
