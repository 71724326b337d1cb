// The scene's objects for issue 4-5 (blank art).
using UnityEngine;

public static class HeroesScene {
	public static void Build() {
		BuildHeroesAndCoins();
		BuildHeroSelect();
	}

	// Heroes and their achievements, coins, sounds and music (issue 4).
	public static void BuildHeroesAndCoins() {
	}

	// Hero select views (issue 5).
	public static void BuildHeroSelect() {
		// The outside services' stand-ins (stubs/services).
		var services = Scene.Add("Services", null);
		Scene.Add("Purchasing", services.transform, typeof(Purchasing));
		Scene.Add("Ads", services.transform, typeof(Ads));
		Scene.Add("Community", services.transform, typeof(Community));
		Scene.Add("SocialLocalUpdater", services.transform, typeof(SocialLocalUpdater));
		Scene.Add("ShowFacebook", services.transform, typeof(ShowFacebook));
	}
}
