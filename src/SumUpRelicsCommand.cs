using UnityEngine;

public class SumUpRelicsCommand : MonoBehaviour {

  void Start () {
  
  }
  
  void Update () {
  
  }
}
