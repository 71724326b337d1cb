using UnityEngine;
using System.Collections.Generic;

public class CastleBonusHardActivator : MonoBehaviour
{
	//sets the active state of objects already in the scene
    public List<GameObject> hard;
	public List<GameObject> notHard;

	void OnEnable()
    {
        // Exactly one of the two lists is active, depending on whether difficulty is HARD.
        bool isHard = Levels.Instance.CurrentDifficulty() == HeroDifficulty.HARD;

        hard.ForEach(h => h.SetActive(isHard));
        notHard.ForEach(nh => nh.SetActive(! isHard));
    }
}
