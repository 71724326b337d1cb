/*
 * Pushes a fixed velocity into a PhysicsObject each frame; only move.x has effect, since
 * PhysicsObject.FixedUpdate reads only targetVelocity.x.
 */
using UnityEngine;

public class AutoMove : MonoBehaviour {
	
	public PhysicsObject toMove;
	public Vector2 move;
	
	void Update()
	{
		toMove.targetVelocity = move;
	}
}
