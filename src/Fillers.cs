/*
 * Spawns ground fill and decorations under a chunk, and clears them all when the level ends. Fill
 * sizes and colours one pooled GroundFiller from the chunk's begin and end points and the current
 * level's ground colour. It then adds one background deco per name in the level's groundBgs list,
 * and about one in-ground deco per two units of chunk width. Every spawned object is parented to
 * fillersContainer, so End can hand them all back at once.
 */
using UnityEngine;

public class Fillers : MonoBehaviour
{
    public Transform fillersContainer;
    public string fillerPrefabName;

    public void End()
    {
        fillersContainer.gameObject.PutBackChildren();
    }

    /// <summary>
    /// Example: begin x 10, end x 30, levelBottom -20, chunk bottom -2: size is (20, -18, 1) and
    /// location is (20, -2, 0), centred across the chunk at its bottom.
    /// </summary>
    public void Fill(AbstractChunk chunk, float levelBottom)
    {
        var obj = SingletonBehaviour<ObjectPool>.Instance.GetObject(fillerPrefabName);
        obj.transform.SetParent(fillersContainer);
        var filler = obj.GetComponent<GroundFiller>();
        var color = SingletonBehaviour<Chunks>.Instance.currentLevel.groundColor;
        var size = new Vector3(chunk.end.transform.position.x - chunk.begin.transform.position.x, levelBottom - chunk.BottomPosition(), 1);
        var location = new Vector3(chunk.begin.transform.position.x + (size.x / 2), chunk.BottomPosition(), 0);
        filler.Set(location, size, color);
        obj.SetActive(true);

        foreach (var groundBg in SingletonBehaviour<Chunks>.Instance.currentLevel.groundBgs)
        {
            AddGroundDeco(groundBg, chunk);
        }

        // Width is truncated to whole pairs of units, so a chunk 7 units wide gets 3 decos and one
        // under 2 units wide gets none.
        var decoCount = (int)((chunk.end.position.x - chunk.begin.position.x) / 2);
        for (var i = 0; i < decoCount; i++)
        {
            AddDeco(chunk);
        }
    }

    void AddDeco(AbstractChunk toChunk)
    {
        // The same roll picks the prefab name; the rotating prefab, and only it, gets rotation.
        var random = UnityEngine.Random.value;
        var chosenName = (random > 0.5f) ? SingletonBehaviour<Chunks>.Instance.currentLevel.ingroundDecoName : SingletonBehaviour<Chunks>.Instance.currentLevel.ingroundDecoNameNoRotate;
        var otherName = (random <= 0.5f) ? SingletonBehaviour<Chunks>.Instance.currentLevel.ingroundDecoName : SingletonBehaviour<Chunks>.Instance.currentLevel.ingroundDecoNameNoRotate;
        var finalName = chosenName;
        // Falls back to the other prefab name when the rolled one is null or empty; if both are,
        // nothing is spawned.
        if (finalName == null || finalName.Length == 0)
        {
            finalName = otherName;
        }
        if (finalName == null || finalName.Length == 0)
        {
            return;
        }

        AddDecoWithPrefabName(toChunk, finalName, finalName == SingletonBehaviour<Chunks>.Instance.currentLevel.ingroundDecoName);
    }

    void AddDecoWithPrefabName(AbstractChunk toChunk, string prefabName, bool doRotate)
    {
        // Decos sit between 1.3 and 5.3 units below the lower of the chunk's two ends. With begin
        // y 2 and end y -1, y falls in [-6.3, -2.3], and x falls anywhere across the chunk.
        var height = Mathf.Min(toChunk.begin.position.y, toChunk.end.position.y);
        var position = (UnityEngine.Random.Range(height - 5.3f, height - 1.3f) * Vector3.up) + (UnityEngine.Random.Range(toChunk.begin.position.x , toChunk.end.position.x) * Vector3.right);
        var obj = SingletonBehaviour<ObjectPool>.Instance.GetObject(prefabName);
        obj.transform.SetParent(fillersContainer);
        obj.transform.position = position;

        if (doRotate)
        {
            // Tilt of up to 30 degrees either way about z, plus a uniform scale between 0.8 and
            // 1.2.
            obj.transform.rotation = Quaternion.Euler(Vector3.forward * UnityEngine.Random.Range(-30f, 30f));
            obj.transform.localScale = UnityEngine.Random.Range(0.8f, 1.2f) * Vector3.one;
        }

        obj.SetActive(true);
    }

    void AddGroundDeco(string name, AbstractChunk forChunk)
    {
        var obj = SingletonBehaviour<ObjectPool>.Instance.GetObject(name);
        obj.transform.SetParent(fillersContainer);
        // Background decos use a fixed world height of 30 and a random x within the chunk.
        obj.transform.position = Vector3.up * 30 + Vector3.right * UnityEngine.Random.Range(forChunk.begin.position.x, forChunk.end.position.x);
        obj.SetActive(true);
    }
}
