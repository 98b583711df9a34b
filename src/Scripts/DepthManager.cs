/*
 * Orders UIPanel depths inside six layers of GameObjects, each layer a list with a base depth from
 * 0 up to 50000 in steps of 10000. Initialize must run first to create the lists. InsertFromBack
 * (and MoveToFront) places an object in its layer's list, then InsertProcess renumbers from the
 * first changed position, so list order sets draw order. Position i adds base + (i+1)*100 to every
 * UIPanel under the object. Each DepthManagerData remembers the amount it added, so the next
 * renumbering can take it off before adding the new one.
 */
using UnityEngine;
using System.Collections.Generic;

public class DepthManager : MonoSingleton<DepthManager>
{
    private List<DepthManagerData> Background;
    private List<DepthManagerData> UI;
    private List<DepthManagerData> Popup;
    private List<DepthManagerData> Notification;
    private List<DepthManagerData> Toast;
    private List<DepthManagerData> Loading;

    /// <summary>
    /// Gap between neighbouring positions within one layer.
    /// </summary>
    private const int seperateDepthBy = 100;

    /// <summary>
    /// The values equal the base depths that getBaseDepth returns for each list.
    /// </summary>
    public enum ListCategory 
    {
        Background = 0,
        UI = 10000,
        Popup = 20000,
        Notification = 30000,
        Toast = 40000,
        Loading = 50000,
    }

    public bool Initialize()
    {
        gameObject.hideFlags = HideFlags.HideInHierarchy;
        Background = new List<DepthManagerData>();
        UI = new List<DepthManagerData>();
        Popup = new List<DepthManagerData>();
        Notification = new List<DepthManagerData>();
        Toast = new List<DepthManagerData>();
        Loading = new List<DepthManagerData>();
        return true;
    }

    public void MoveToFront(GameObject moveToFrontObject, ListCategory listCategory)
    {
        InsertFromBack(moveToFrontObject, listCategory, 0);
    }

    /// <summary>
    /// offsetIndex counts positions from the end of the list. Offset 0 puts the object last, which
    /// gets the highest depth; with 3 other entries, offset 1 gives index 2. An offset larger than
    /// the count clamps to index 0.
    /// </summary>
    public void InsertFromBack(GameObject insertedObject, ListCategory listCategory, int offsetIndex)
    {
        List<DepthManagerData> thisCategory = GetCategory(listCategory);

        int firstGameDepthExceed = removeNullGameObjects(thisCategory);
        int tempIndex = 0;
        DepthManagerData tempData = null;
        // Taking the object out first makes a repeated insert move it rather than add a duplicate.
        // It also keeps the old addedDepth so that amount can be subtracted.
        removeObjectIfInList(insertedObject, thisCategory, out tempData, out tempIndex);

        int insertIndex = thisCategory.Count - offsetIndex;
        if (insertIndex < 0)
        {
            insertIndex = 0;
        }

        if (tempData != null)
        {
            thisCategory.Insert(insertIndex, tempData);
        }
        else
        {
            thisCategory.Insert(insertIndex, new DepthManagerData(insertedObject, 0));
        }

        // Renumbering starts at the lowest changed position. tempIndex is 0 when the object was
        // not in the list, so a new object renumbers the whole list. An object moved from index 2,
        // with no removed entries, starts at min(2, insertIndex).
        InsertProcess(insertedObject, thisCategory, Mathf.Min((firstGameDepthExceed < tempIndex ? firstGameDepthExceed : tempIndex), insertIndex));
    }

    /// <summary>
    /// An unlisted enum value returns a new empty list that is stored nowhere, and getBaseDepth
    /// gives it 0.
    /// </summary>
    private List<DepthManagerData> GetCategory(ListCategory listCategory)
    {
        List<DepthManagerData> thisCategory = new List<DepthManagerData>();
        switch (listCategory)
        {
            case ListCategory.Background:
                thisCategory = Background;
                break;

            case ListCategory.UI:
                thisCategory = UI;
                break;

            case ListCategory.Popup:
                thisCategory = Popup;
                break;

            case ListCategory.Notification:
                thisCategory = Notification;
                break;

            case ListCategory.Toast:
                thisCategory = Toast;
                break;

            case ListCategory.Loading:
                thisCategory = Loading;
                break;

            default:
                break;
        }
        return thisCategory;
    }

	/// <summary>
	/// Identifies the layer by list reference, not by content.
	/// </summary>
	int getBaseDepth( List<DepthManagerData> thisCategory)
	{
		int baseDepth = 0;
		
		if(thisCategory == Background)
		{
			baseDepth = 0;
		}
		else if(thisCategory == UI)
		{
			baseDepth = 10000;
		}
		else if(thisCategory == Popup)
		{
			baseDepth = 20000;
		}
		else if(thisCategory == Notification)
		{
			baseDepth = 30000;
		}
		else if(thisCategory == Toast)
		{
			baseDepth = 40000;
		}
		else if(thisCategory == Loading)
		{
			baseDepth = 50000;
		}
		
		return baseDepth;
	}
    
    private void InsertProcess(GameObject insertedObject, List<DepthManagerData> thisCategory, int sortStartIndex)
    {
        for (int index = sortStartIndex; index < thisCategory.Count; index++)
        {
            // Entries whose object has no UIPanel anywhere below it (inactive ones included, since
            // true is passed) are skipped and keep their old addedDepth.
            if (thisCategory[index].gameObject.GetComponentsInChildren<UIPanel>(true).Length > 0)
            {
                foreach (UIPanel tempP in thisCategory[index].gameObject.GetComponentsInChildren<UIPanel>(true))
                {
                    tempP.depth -= thisCategory[index].addedDepth;
                    // Example: the entry at index 1 of the Popup list gets 20000 + 2*100 = 20200
                    // added to each panel's own depth.
                    tempP.depth += getBaseDepth(thisCategory) + (index + 1) * seperateDepthBy;
                }

				thisCategory[index].addedDepth = getBaseDepth(thisCategory) + (index + 1) * seperateDepthBy;
            }
        }
    }

    /// <summary>
    /// Returns the lowest index holding a destroyed or inactive object, or int.MaxValue if there is
    /// none. Only destroyed (null) entries are then removed; inactive ones stay in place.
    /// </summary>
    private int removeNullGameObjects(List<DepthManagerData> thisCategory)
    {
        int tempFirstExceed = int.MaxValue;

        foreach (DepthManagerData data in thisCategory)
        {
            if (data.gameObject == null || data.gameObject.activeSelf == false)
            {
                int tempExceed = thisCategory.IndexOf(data);

                if (tempFirstExceed > tempExceed)
                {
                    tempFirstExceed = tempExceed;
                }
            }

        }
        thisCategory.RemoveAll(q => q.gameObject == null);
        return tempFirstExceed;
    }

    /// <summary>
    /// Outputs null and 0 when the object is not in the list.
    /// </summary>
    private void removeObjectIfInList(GameObject checkThisObject, List<DepthManagerData> thisCategory, out DepthManagerData finderData, out int finderIndex)
    {
        int index = thisCategory.FindIndex(bg => bg.gameObject == checkThisObject);

        finderData = null;
        finderIndex = 0;

        if (index >= 0)
        {
            finderData = thisCategory[index];
            finderIndex = index;
            thisCategory.RemoveAt(index);
        }
    }
}

public class DepthManagerData
{
    public GameObject gameObject;
    public int addedDepth;

    public DepthManagerData(GameObject go, int depthAdded)
    {
        gameObject = go;
        addedDepth = depthAdded;
    }
}
