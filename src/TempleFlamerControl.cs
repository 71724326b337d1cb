using UnityEngine;
using System.Collections.Generic;

public class TempleFlamerControl : ObstacleEmmiterControl
{
	public List<ParticleSystem> particles;

	public SoundClip flamer;

	protected override void Trigger (bool turnOn)
	{
		if(turnOn)
			SingletonBehaviour<Sounds>.Instance.Play (flamer, transform.position, true);
		
		foreach(ParticleSystem particle in particles)
		{
			if(turnOn)
				particle.Play();
			else
				particle.Stop ();
		}
	}

	/// <summary>
	/// Reports on while the first particle system is playing; needs at least one entry.
	/// </summary>
	protected override bool IsOn ()
	{
		return particles [0].isPlaying;
	}
}
