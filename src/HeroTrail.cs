using UnityEngine;

public class HeroTrail : MonoBehaviour
{
    // The speed lines based on Trail Renderers on the Hero

	public TrailRenderer trail;

    // Script that details how the Hero 'player' moves

	public Player player;

    // The longest the speed lines can get

	public float maxTrail;
    // since the lines are animated with in-out they'll appear gone, this is to detect when it's gone to not repeat animations, thus saving resources

	bool dontAnim;

	bool oldJumping;

	void Awake()
	{
        // Remember the trail time set on the renderer as the maximum
		maxTrail = trail.time;
	}
		
	void OnEnable()
	{
		trail.material = Heroes.Instance.current.trailMaterial;
		trail.sortingLayerName = "Game";
		trail.sortingOrder = -1;

		// Only max-level heroes get the animated trail. Others have it zeroed and frozen.
		if(Heroes.Instance.current.GetHeroLevel() != HeroData.maxLevel)
        {
			trail.time = 0f;
			dontAnim = true;
		} else
			dontAnim = false;
	}

	void Update ()
	{
		if (dontAnim)
			return;
		
        // Add to the time of lines since the Hero is in the air
		if (player.jumping)
        {
			// The trail grows three units per second in the air and shrinks two per second on the
			// ground, clamped between 0 and maxTrail.
			AnimTrail (3f * Time.deltaTime); 
		} else
        {
            // Minus time of lines since Hero grounded thusly, speed lines are decreased
			AnimTrail (-2f * Time.deltaTime);	
		}
	}

	void AnimTrail(float amount)
	{
		float time = trail.time;
		time += amount;
		time = Mathf.Clamp (time, 0f, maxTrail);
		trail.time = time;
	}
		
}
