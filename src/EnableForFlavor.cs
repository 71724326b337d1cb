/*
 * On each enable, shows the target only if the current level's flavour matches.
 */
using UnityEngine;

public class EnableForFlavor : MonoBehaviour {

	public LevelFlavor enableForFlavor;
	public GameObject target;

	private void OnEnable() {
		target.SetActive(SingletonBehaviour<Chunks>.Instance.currentLevel.flavor == enableForFlavor);
	}
}
