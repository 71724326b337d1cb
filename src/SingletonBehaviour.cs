using UnityEngine;

/// <summary>
/// One shared instance per type. Instance finds the object on first use, so other objects can
/// reach it from their own Awake or OnEnable, before this one's Awake has run.
/// </summary>
public class SingletonBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	static T instance;

	public static T Instance {
		get {
			// A destroyed instance compares equal to null, so a new scene finds its own object.
			if (instance == null) {
				instance = Object.FindObjectOfType<T> ();
			}
			return instance;
		}
	}

	protected virtual void Awake () {
		instance = this as T;
	}
}
