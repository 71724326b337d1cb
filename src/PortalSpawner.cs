/*
 * On enable, swaps in a fresh pooled portal for the current level, placed at this object's origin
 * with unit scale and set as entrance or exit; an exit also records its x with LastDisplay.
 */
using UnityEngine;

public class PortalSpawner : MonoBehaviour {

	public bool isEnterance;

	private void OnEnable() {
		if(!isEnterance) SingletonBehaviour<LastDisplay>.Instance.SetLastMaxPlace(transform.position.x);

		gameObject.PutBackChildren();

		GameObject portalGO = SingletonBehaviour<ObjectPool>.Instance.GetObject(SingletonBehaviour<Chunks>.Instance.currentLevel.portalName);
		portalGO.transform.SetParent(transform, true);
		portalGO.transform.localPosition = Vector3.zero;
		portalGO.transform.localScale = Vector3.one;
		portalGO.GetComponent<PortalPath>().SetAs(isEnterance);
		portalGO.SetActive(true);
	}
}
