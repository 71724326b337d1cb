/*
 * On enable, shows the current head sprite of the last stored hero.
 */
using UnityEngine;

public class LastDisplayHeroHead : MonoBehaviour
{

	public SpriteRenderer sprite;

	void OnEnable ()
	{
		HeroData hero = Heroes.Instance.GetHero (SlideboyPrefs.lastHero);
		sprite.sprite = hero.GetCurerntHead ();
	}
}
