using UnityEngine;

/// <summary>
/// One action placed on a GameObject, run by whoever holds a link to it.
/// </summary>
public abstract class Command : MonoBehaviour
{
	public abstract void Execute ();
}
