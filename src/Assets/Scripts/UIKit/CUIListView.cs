/*
 * Builds a list from a hidden template. Refresh asks OnGetItemCount for the count and clones the
 * template under Grid, or under this object, until enough items exist. It shows the first count
 * items, passes each to OnUpdateItem, hides the rest and repositions the grid. Items are reused,
 * never destroyed. Init hides the template once and then calls Reset.
 */
using System.Collections.Generic;
using UnityEngine;

// 항목 템플릿으로 Grid 를 채우는 리스트뷰 (OnGetItemCount 개수, OnUpdateItem 으로 내용 갱신)
public class CUIListView : MonoBehaviour
{
	public delegate void UpdateItemCallback(int index, GameObject go);
	public delegate int GetItemCountCallback();

	public GameObject ItemTemplate;
	public UIGrid Grid;
	public UIScrollView ScrollView;

	public UpdateItemCallback OnUpdateItem;
	public GetItemCountCallback OnGetItemCount;

	private List<GameObject> items = new List<GameObject>();
	private bool initialized;

	public void Init()
	{
		if (!initialized)
		{
			initialized = true;
			if (ItemTemplate != null)
				ItemTemplate.SetActive(false);
		}
		Reset();
	}

	// 개수를 다시 읽어 항목을 만들고 처음 위치로
	public void Reset()
	{
		Refresh();
		if (ScrollView != null)
			ScrollView.ResetPosition();
	}

	// 스크롤 위치는 그대로 두고 항목 내용만 갱신
	public void Refresh()
	{
		int count = OnGetItemCount != null ? OnGetItemCount() : 0;

		while (items.Count < count)
		{
			GameObject item = Instantiate(ItemTemplate) as GameObject;
			Transform parent = Grid != null ? Grid.transform : transform;
			item.transform.parent = parent;
			item.transform.localScale = Vector3.one;
			item.transform.localPosition = Vector3.zero;
			items.Add(item);
		}

		for (int i = 0; i < items.Count; i++)
		{
			bool active = i < count;
			items[i].SetActive(active);
			if (active)
			{
				// Zero-padded names keep items sorted in index order.
				items[i].name = string.Format("Item_{0:D4}", i);
				if (OnUpdateItem != null)
					OnUpdateItem(i, items[i]);
			}
		}

		if (Grid != null)
			Grid.Reposition();
	}
}
