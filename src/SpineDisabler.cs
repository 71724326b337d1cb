/*
 * Keeps a spine object active only within two positions of the highlighted item. RefreshSpine
 * compares the highlighted item's sibling index with myIndex: 5 against 3 gives distance 2 and
 * stays shown, while 6 against 3 hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpineDisabler : MonoBehaviour
{
    public Transform mySibling;
    public SelectItem selectItem;
    public GameObject spine;
    GameObject lastHighlightedGameObject;
    public int myIndex;

    void OnEnable() {
    }


    void Update()
    {
       
    }

    void RefreshSpine()
    {
        lastHighlightedGameObject = selectItem.highlightedItem;
        int indexHightlighted = lastHighlightedGameObject.transform.GetSiblingIndex();
        int distance = Mathf.Abs(indexHightlighted - myIndex);

        bool show = distance < 3;

        if (spine.activeSelf != show)
            spine.SetActive(show);
    }  
    
}
