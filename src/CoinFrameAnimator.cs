/*
 * Restarts the coin's frame animation at a phase set by the active coin count, using the same
 * stagger formula as CoinFloat.
 */
using UnityEngine;

public class CoinFrameAnimator : SpriteRendererFrameAnimation {
    void OnEnable()
	{
		float delay = Coins.Instance.activeCoins.Count * 0.1f % 1 * frameAnimation.animationTime;
		frameAnimation.RestartAnimation(delay);
	}
}
