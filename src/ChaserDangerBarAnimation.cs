using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Swaps the bar and skull between safe and danger looks when the chaser fraction crosses
/// dangerTreshold.
/// </summary>
public class ChaserDangerBarAnimation : MonoBehaviour
{
	//this script triggers the animation of the danger skull and the disapearing of the safe bar
	public bool inDanger;
	//if the chaser bar fraction is below this, then the danger animation will be triggered
	[Range(0, 1)]
	public float dangerTreshold;
	public Graphic barSafe;
	public Graphic barDanger;
	public Graphic skullSafe;
	public Graphic skullDanger;
	public ChaserDangerTextAnimation dangerText; //attention!!! This one is a child
	public Color transparent;
	public Color white;
	public float animDuration;

    void Update()
    {
        float frac = Chaser.Instance.ChaserBarFrac();
        bool dangerLocal = (frac <= dangerTreshold);
        // Only acts on a change of state, so tweens aren't restarted every frame.
        if (inDanger != dangerLocal)
        {
            UpdateDanger(dangerLocal);
        }
    }
	
	//this function updates the state and the animation of the danger element
	void UpdateDanger(bool dangerLocal)
	{
	    inDanger = dangerLocal;
	    
	    skullSafe.gameObject.SetActive(!inDanger);
	    skullDanger.gameObject.SetActive(inDanger);
	    
	    dangerText.gameObject.SetActive(inDanger);

		// Killing earlier colour tweens first stops a half-finished fade from fighting the new
		// one.
		barSafe.DOKill();
		barSafe.DOColor(inDanger ? transparent : white, animDuration);
		
		barDanger.DOKill();
		barDanger.DOColor(inDanger ? white : transparent, animDuration);
	    
	}
}
