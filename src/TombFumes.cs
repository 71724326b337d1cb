using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Every interval seconds, toggles the next particle system in fumes and wraps around the list, so
/// passes alternately turn the systems on and off.
/// </summary>
public class TombFumes : MonoBehaviour
{
	public List<ParticleSystem> fumes;

	public float interval;

	private IEnumerator<ParticleSystem> enumer;


	void OnEnable()
	{

		foreach(ParticleSystem ps in fumes)
		{
			ps.Stop ();
		}

		StartFume ();
	}

	void OnDisable()
	{
		CancelInvoke ();
	}

	void StartFume()
	{
		// An exhausted enumerator restarts at the first entry; fumes needs at least one entry.
		if (enumer == null || !enumer.MoveNext ()){
			enumer = fumes.GetEnumerator ();
			enumer.MoveNext ();
		}

		ParticleSystem ps  = enumer.Current;

		if (ps.isEmitting)
			ps.Stop ();
		else
			ps.Play ();

		Invoke ("StartFume", interval);
	}
}
