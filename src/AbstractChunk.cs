using UnityEngine;

/// <summary>
/// This class provides a base for which all different chunk behaviours are derived from.
/// It holds a pointer to where the chunk begins (begin) and when the chunk ends (end).
/// Its build function takes care of placing things into their correct position and its
/// tear down function undoes what has been done while building.
/// </summary>
public abstract class AbstractChunk : MonoBehaviour
{
	//! This pointer indicates where this chunk begins during the game.
	public Transform begin;
	//! This pointer indicates where this chunk ends during the game.
	public Transform end;

    /// <summary>
    /// Vertical position of the chunk's lowest point, as each subclass defines it.
    /// </summary>
    public abstract float BottomPosition();

    //! Build the ground chunk.
    public abstract void Build(int chunkIndex);
    //! Tear down the ground chunk into its base state.
    public abstract void TearDown();
}
