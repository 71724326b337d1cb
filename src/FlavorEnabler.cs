/*
 * On each enable, activates exactly one object, chosen by (flavor + offset) % count: flavour 2,
 * offset 1 and two objects pick index 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlavorEnabler : MonoBehaviour {
	
	public List<GameObject> objects;
	public int offset;

	private void OnEnable() {
		LevelFlavor flavor = SingletonBehaviour<Chunks>.Instance.currentLevel.flavor;
		int index = ((int)flavor+offset) % objects.Count;

		for(int i = 0; i < objects.Count; i++) {
			objects[i].SetActive(i == index);
		}
	}
}
