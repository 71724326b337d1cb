/*
 * Tracks which hero the selection carousel should center on and maps between heroes and list item
 * positions. On TV, every index is shifted by one for a leading item, and HeroForListItem undoes
 * that shift. A temporary highlight set through SetHighlighted wins over the current hero for one
 * read, because GetHighlightedIndex returns it and then clears it.
 */
using UnityEngine;
using System.Linq;

public class HeroSelect : SingletonBehaviour<HeroSelect> 
{
    public HeroData toHighlight;
    public int toHighlightIndex;
    public HeroData toHighlightTemp;
    public int toHighlightTempIndex;

    public int GetHighlightedIndex(bool canBeTemp = true)
    {
        if (canBeTemp && toHighlightTemp != null)
        {
            // Clearing here makes the temporary highlight single-use. Pass canBeTemp as false to
            // read the current hero's index without consuming it.
            toHighlightTemp = null;
            return toHighlightTempIndex;
        }

        if (!TVDetect.Instance.isTV)
        {
            // IndexOf gives -1 when current is not in the list, or 0 after the TV shift.
            return Heroes.Instance.heroes.IndexOf(Heroes.Instance.current);
        }
        else
        {
            return Heroes.Instance.heroes.IndexOf(Heroes.Instance.current) + 1;
        }
    }

    public void HighlightCurrent()
    {
        SetHighlighted(Heroes.Instance.heroes.Where(hero => hero == Heroes.Instance.current).FirstOrDefault(), false);
    }

    public void SetHighlighted(HeroData dat, bool temporary)
    {
        if (temporary)
        {
            toHighlightTemp = dat;           
            if (!TVDetect.Instance.isTV)
            {
                toHighlightTempIndex = Heroes.Instance.heroes.IndexOf(toHighlightTemp);
            }
            else
            {
                toHighlightTempIndex = Heroes.Instance.heroes.IndexOf(toHighlightTemp) + 1;
            }
        }
        else
        {
            toHighlight = dat;
            if(!TVDetect.Instance.isTV)
            {
                toHighlightIndex = Heroes.Instance.heroes.IndexOf(toHighlight);
            }
            else
            {
                toHighlightIndex = Heroes.Instance.heroes.IndexOf(toHighlight) + 1;
            }
        }        
    }

    public HeroData HeroForListItem(Transform listItem)
    {
        int index = listItem.GetSiblingIndex();
        if(TVDetect.Instance.isTV)
        {
            index--;
        }

        // A negative index, such as sibling 0 on TV, yields null rather than a hero.
        if (index < 0)
            return null;

        if(index >= Heroes.Instance.heroes.Count)
        {
            Debug.Log("Warning - heroes count overflow returning last hero for index " + index + " where max possible index " +
                    (Heroes.Instance.heroes.Count-1));
            // Overflow clamps to the last hero: with 5 heroes, index 7 returns heroes[4].
            index = Heroes.Instance.heroes.Count - 1;
        }
        return Heroes.Instance.heroes[index];
    }

    /// <summary>
    /// Counts the list positions between two items, e.g. siblings 2 and 5 are 3 apart.
    /// </summary>
    public int DistanceBetweenItems(Transform itemA, Transform itemB)
    {
        return Mathf.Abs(itemA.GetSiblingIndex() - itemB.GetSiblingIndex());
    }
}
