/*
 * Builds a segment of two or more swinging lianes spaced evenly, then sets the segment end, the
 * influence zone and one flavour-chosen palisade to the covered width.
 */
using UnityEngine;
using System.Collections.Generic;

public class LianeSegment : Segment {

	public float widthPerLiane;
	public List<RopeSwingControl> lianes;
	public List<GameObject> objects;
	public List<StretchablePalisade> palisades;
	public Transform influenceZone;
	

	public override void Prepare(int segmentIndex, int chunkIndex) {
		int count = SingletonBehaviour<Pseudorandom>.Instance.Range(2,6);

		// Loops over lianes but also indexes objects, so objects needs at least as many entries.
		for(int i = 0; i < lianes.Count; i++) {
			if(i < count) {
				objects[i].SetActive(true);
				PlaceLiane(lianes[i], objects[i], i);
			}
			else {
				objects[i].SetActive(false);
			}
		}

		// The end moves out by spacing times count, so three lianes 5 apart end 15 past the begin.
		end.transform.localPosition = begin.transform.localPosition + Vector3.right * WidthPerLiane() * count;

		LevelFlavor flavor = SingletonBehaviour<Chunks>.Instance.currentLevel.flavor;
		int index = ((int)flavor) % palisades.Count;

		float w = count * WidthPerLiane();
		influenceZone.localPosition = new Vector3(w*0.5f, 3.5f, 0);
		influenceZone.localScale = new Vector3(w, 1, 1);

		for(int i = 0; i < palisades.Count; i++) {
			palisades[i].gameObject.SetActive(i == index);
			if(i == index) {
				palisades[i].Set(w, w*0.5f-4f);
			}
		}
	}

	public override float GetLocalBottom() {
		return 0;
	}

	void PlaceLiane(RopeSwingControl liane, GameObject gObject, int atIndex) {
		Vector3 place = new Vector3(atIndex * WidthPerLiane(), gObject.transform.localPosition.y, gObject.transform.localPosition.z);
		// Neighbouring lianes swing opposite ways: even indices get -1 and odd indices 1.
		liane.swingDir = atIndex % 2 == 0 ? -1 : 1;
		gObject.transform.localPosition = place;
	}

	float WidthPerLiane() {
		// Spacing grows 3% per difficulty step: a spacing of 5 at difficulty 2 becomes 5.3.
		return widthPerLiane * (1f + 0.03f*(int)SingletonBehaviour<Levels>.Instance.CurrentDifficulty());
	}
}
