/*
 * Component whose Start and Update methods are empty.
 */
using UnityEngine;

public class PlayStartMovieCommand : MonoBehaviour
{
	void Start ()
	{
	}

	void Update ()
	{
	}
}
