/*
 * Lays out a segment of up to three slots from left to right: a first platform, an optional
 * elevator and a second platform, each narrow or wide depending on the level. It then sizes the
 * end marker, palisade and influence zone to the total width.
 */
using UnityEngine;
using System.Collections.Generic;

public class ElevatorSegment : Segment {

	public List<Transform> widePlatform;
	public List<Transform> narrowPlatform;
	public Transform elevator;
	public FlavoredStrechablePalisade palisade;
	public Transform influenceZone;

	public float highPoint;
	public float lowPoint;
	public float narrowWidth;
	public float wideWidth;

	public bool random;

	public override void Prepare(int segmentIndex, int chunkIndex) {
		// With random set, a pseudorandom level from Range(7,15) replaces the current one, so the
		// layout varies.
		int level = random ? SingletonBehaviour<Pseudorandom>.Instance.Range(7,15) : SingletonBehaviour<Levels>.Instance.currentLevel;
		
		bool elevatorPresence = SingletonBehaviour<Pseudorandom>.Instance.Value() > 0.5f;

		float lastWidth = 0;

		if(level > 7) {
			widePlatform[0].gameObject.SetActive(false);
			MakePlatform(false, false, narrowPlatform[0], lastWidth);
			lastWidth += narrowWidth;
		} else {
			narrowPlatform[0].gameObject.SetActive(false);
			MakePlatform(true, false, widePlatform[0], lastWidth);
			lastWidth += wideWidth;
		}

		if(elevatorPresence) {
			MakeElevatorPlatform(lastWidth);
			lastWidth += narrowWidth;
		} else {
			elevator.gameObject.SetActive(false);
		}

		if(level > 10) {
			widePlatform[1].gameObject.SetActive(false);
			// The second platform sits at highPoint only when the elevator is there.
			MakePlatform(false, elevatorPresence, narrowPlatform[1], lastWidth);
			lastWidth += narrowWidth;
		} else {
			narrowPlatform[1].gameObject.SetActive(false);
			MakePlatform(true, elevatorPresence, widePlatform[1], lastWidth);
			lastWidth += wideWidth;
		}

		// Example: narrow 3, wide 6 and level 9 with an elevator give 3 + 3 + 6 = 12, with slot
		// centres at 1.5, 4.5 and 9.
		end.transform.localPosition = begin.transform.localPosition + Vector3.right * lastWidth;

		palisade.Set(lastWidth+0.1f, lastWidth*0.5f);

		influenceZone.localScale = new Vector3(lastWidth, 1, 1);
		influenceZone.localPosition = new Vector3(lastWidth*0.5f, 3.5f, 1);
	}

	public override float GetLocalBottom() {
		return 0f;
	}

	void MakeElevatorPlatform(float slotStart) {
		MakePlatform(false, false, elevator, slotStart);
	}

	void MakePlatform(bool wide, bool high, Transform platform, float slotStart) {
		// Places the platform at its slot's centre, so a wide slot starting at 6 with wideWidth 6
		// puts it at x 9.
		float x = slotStart + (wide ? wideWidth*0.5f : narrowWidth * 0.5f);
		float y = high ? highPoint : lowPoint;

		platform.localPosition = new Vector3(x, y, platform.localPosition.z);

		platform.gameObject.SetActive(true);
	}
}
