/*
 * Shows the stored best distance each time it is enabled, first running the overwrite command when
 * doOverwrite is set, so a best it writes shows at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class BestDisplay : MonoBehaviour {
	
	public Command overwrite;
	public Text display;
	public bool doOverwrite;
	
	void OnEnable()
	{
		if (doOverwrite)
			overwrite.Execute();
		
		display.text = SlideboyPrefs.best.ToString();
	}

}
