/*
 * Base for emitters that stay off until the player comes within 5 units, then alternate between on
 * for the flame time and off for the delay, both shortened with difficulty.
 */
using UnityEngine;

public abstract class ObstacleEmmiterControl : MonoBehaviour {

	public float flameTime;
	public float delay;

	protected bool started;
	protected float countdown;

	void OnEnable() {
		started = false;
		// Re-enabling resets the emitter to off and waits for the player again.
		Trigger(false);
	}

	protected abstract void Trigger(bool turnOn);

	protected abstract bool IsOn();

	void Update() {
		if(started) {
			countdown -= Time.deltaTime;
			if(countdown <= 0) {
				bool isOn = !IsOn();
				// Turns the emitter to the other state; the next wait is the on-time if it is
				// now on.
				Trigger(isOn);
				countdown = isOn ? GetFlameTime() : GetDelayTime();
			}
		} else {
			float dist = Vector3.Distance(transform.position, SingletonBehaviour<PlayerControl>.Instance.GetPlayerTransform().position);
			if(dist < 5) {
				Trigger(true);
				started = true;
				countdown = GetFlameTime();
			}
		}
	}

	float GetFlameTime() {
		// Each difficulty step cuts 5%: a flameTime of 2 at difficulty 3 gives 1.7.
		return flameTime - flameTime*0.05f*(int)SingletonBehaviour<Levels>.Instance.CurrentDifficulty();
	}

	float GetDelayTime() {
		return delay - delay*0.05f*(int)SingletonBehaviour<Levels>.Instance.CurrentDifficulty();
	}
}
