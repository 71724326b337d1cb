using UnityEngine;

/// <summary>
/// The object maker of the saves scene; Persistence only keeps a link to it.
/// </summary>
public class MakeObjects : MonoBehaviour {
}
