/*
 * Each frame keeps the linked behaviour's enabled flag matching the canvas group's interactable
 * flag, so turning off interaction also turns off the control.
 */
using UnityEngine;

public class PlayerControlCanvasGroupInteraction : MonoBehaviour
{
    public Behaviour playerControl;
    public CanvasGroup group;

	void Update ()
	{
		if(group.interactable && !playerControl.enabled)
        {
            playerControl.enabled = true;
        }
		else if(!group.interactable && playerControl.enabled)
        {
            playerControl.enabled = false;
        }
	}
}
