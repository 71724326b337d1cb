/*
 * Exposes an inspector-set integer, saveNumber; Start and Update are empty.
 */
using UnityEngine;
using UnityEngine.UI;


public class PersistenceEditControl : MonoBehaviour {
    public int saveNumber;

    private void Start() {
      
    }

    private void Update() {
    
    }
}
