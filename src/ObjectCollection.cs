/*
 * Holds every instance created for one prefab path, active or not.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;


public class ObjectCollection  {

    public List<GameObject> content;

    public ObjectCollection()
    {
        content = new List<GameObject>();
        
    }
    /// <summary>
    /// Returns the first inactive object parented to withParent, or null when there is none.
    /// </summary>
    public GameObject GetInactiveGameObject(Transform  withParent)
    {
        return content.Where(gobject => !gobject.activeSelf && gobject.transform.parent == withParent ).FirstOrDefault();
    }

    public void AddGameObject(GameObject go)
    {
        content.Add(go);
    }

    public int GetObjectCount()
    {
        return content.Count;
    }
}
