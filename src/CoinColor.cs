/*
 * Switches a coin between normal and special looks by swapping the animator's frame animation, and
 * records the choice in isSpecial, which CoinView reads to pick a sound.
 */
using UnityEngine;

public class CoinColor : MonoBehaviour {
	
	public CoinFrameAnimator animator;
	public FrameAnimation normal;
	public FrameAnimation special;
	public bool isSpecial;
	
	public void SetColor(bool specialColor)
	{
		animator.frameAnimation = specialColor ? special : normal;
		isSpecial = specialColor;
	}
}
