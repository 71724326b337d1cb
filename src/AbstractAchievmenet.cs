/*
 * Base type for the hero achievements, each tracking a goal and its progress and paying
 * prizeAmount in coins once completed. Subclasses get progress from the running game or from a
 * HeroCounter, and save state as JSON through GetSerialized and InjectSerialized.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public abstract class AbstractAchievmenet : MonoBehaviour
{
	[Header("State")]
	public bool completed = false;

	[Header("Params")]
	public ObscuredInt prizeAmount;

	/// <summary>
	/// Subclasses fold the finished run into stored progress, pay the prize with
	/// AddCoins(prizeAmount, false) on completion, and return true only on the call that completes.
	/// </summary>
	public abstract bool CheckProgress();
	/// <summary>
	/// Read-only counterpart of CheckProgress that adds the running session's values to the stored
	/// ones without changing any field.
	/// </summary>
	public abstract bool LiveCheckProgress();
	public abstract string Description(bool live=false);

	public abstract string Progress();
	public abstract float ProgressFrac();
	public abstract float LiveProgressFrac();
	public abstract string Left(bool live=false);
	public abstract string Goal();

	public abstract string GetPrefabName();

	/// <summary>
	/// Subclasses set progress from the counter's totals rather than from the live level, and pay
	/// the prize with AddCoins(prizeAmount, true).
	/// </summary>
	public abstract void Progress(HeroCounter withHeroCounter);
	public abstract void Subtract (HeroCounter fromHeroCounter);

	public string GetSerialized()
	{
		// Writes the public serializable fields of this component, including completed and the
		// ObscuredInt values, to a JSON string.
		return JsonUtility.ToJson(this);
	}

	public virtual void InjectSerialized(string serializedAchievement)
	{
		// Overwrites fields on this existing instance instead of creating a new one, because a
		// MonoBehaviour cannot be built by JsonUtility.
		JsonUtility.FromJsonOverwrite(serializedAchievement, this);
	}
}
