using UnityEngine;

/// <summary>
/// Places short effects taken from the pool under this object. Coin gains, fireflies, flyers and
/// splashes put themselves back when done; hit effects stay until Clear, which the next level calls.
/// </summary>
public class SpecialEffects : SingletonBehaviour<SpecialEffects>
{
	public string coinGainPrefab;
	public string fireFlyPrefab;
	public string hitEffectPrefab;
	public string splashPrefab;

	public void AddCoinGain(Vector3 position)
	{
		Add(coinGainPrefab, position);
	}

	public void AddFireFly(Vector3 position)
	{
		Add(fireFlyPrefab, position);
	}

	public void AddFlyer(Vector3 position, string flyerName)
	{
		Add(flyerName, position);
	}

	public void AddHitEffect(Vector2 point)
	{
		Add(hitEffectPrefab, point).GetComponent<ParticleSystem>().Play();
	}

	public void AddSplash(Vector2 position)
	{
		Add(splashPrefab, position);
	}

	public void Clear()
	{
		gameObject.PutBackChildren();
	}

	GameObject Add(string prefabName, Vector3 position)
	{
		var effect = SingletonBehaviour<ObjectPool>.Instance.GetObject(prefabName);
		effect.transform.SetParent(transform);
		effect.transform.position = position;
		effect.SetActive(true);
		return effect;
	}
}
