/*
 * Editor-created asset holding a chunk's segment sets, a name string and a difficulty value.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Chunk Description", menuName = "Chunk Description")]
public class ChunkDescription : ScriptableObject
{
    public Segments[] segments;
    public string hurryUpperName;
    public ChunkDifficulties difficulty;
}
