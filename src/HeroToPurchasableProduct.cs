using UnityEngine;

/// <summary>
/// Names the store product that unlocks a hero; Purchasing prices and sells heroes by this id.
/// </summary>
public class HeroToPurchasableProduct : SingletonBehaviour<HeroToPurchasableProduct>
{
	public string productPrefix = "character_";

	public string GetProduct (HeroData hero)
	{
		return productPrefix + Heroes.Instance.GetHeroIndex (hero);
	}
}
