/*
 * Example savable whose fields yes, no and book persist through the base JSON.
 */
using UnityEngine;

public class SomeSavableComp : SavableBehaviour<SomeSavableComp> {
    public bool yes;
    public bool no;
    public string book;
	void Update () {
	
	}

    void Awake() {
        
    }

    void OnDestroy() {
        
    }
}
