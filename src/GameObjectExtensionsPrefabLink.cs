/*
 * Extension methods that return objects to the ObjectPool and tag them with the prefab path they
 * came from.
 */
using UnityEngine;

public static class GameObjectExtensionsPrefabLink
{
	public static void PutBackChildren(this GameObject me)
	{
		// Iterates from the last child down, because PutBack reparents each child to the pool and
		// shrinks childCount. With children A, B, C, index 2 goes first and no child is skipped.
		for (int i = me.transform.childCount -1; i >=0;i--) 
			me.transform.GetChild (i).gameObject.PutBack ();
	}

    /// <summary>
    /// Reparenting to the pool and deactivating is what lets ObjectPool.GetObject find this object
    /// again.
    /// </summary>
    public static void PutBack(this GameObject me)
    {
        var pool = SingletonBehaviour<ObjectPool>.Instance;
        pool.PutBackObject(me);
        me.SetActive(false);

    }
    public static void LinkPrefab(this GameObject me, string prefabPath)
    {

        PrefabLink link = me.GetPrefabLink();
        link.Link(prefabPath);

    }

    /// <summary>
    /// Returns the existing PrefabLink, or adds one.
    /// </summary>
    public static PrefabLink GetPrefabLink(this GameObject me)
    {
        var res = me.GetComponent<PrefabLink>();
        if (res == null)
            res = me.AddComponent<PrefabLink>();
        return res;
    
    }

}
