/*
 * Drives a WrapContentVP list with an optional infinite mode. The constructor subscribes
 * SetItemData to the wrap content's item callback and records the scroll view's position and clip
 * offset so ResetToTop can return to them. SetWrapcontent must set the counts before
 * PopulateListData, which activates only the rows that have data and reveals the list itself. As
 * rows near the end of the loaded data, SetData calls addData, a hook for subclasses to load more.
 */
using UnityEngine;

public class WrapContentController2
{
	private WrapContentVP wrapContentVP;

	private Vector3 defultPos;

	private Vector2 defultOffset;

	protected int dataCount;

	protected int dataCountLimit;

	protected int scrollIndex;

	protected bool isInfiniteScroll;

	public WrapContentController2(WrapContentVP wrapContentVP)
	{
		this.wrapContentVP = wrapContentVP;
		wrapContentVP.WrapContent.onInitializeItem += SetItemData;
		Vector2 vector = wrapContentVP.ScrollView.transform.localPosition;
		// The z component is dropped here, so ResetToTop always restores z as 0.
		defultPos = new Vector3(vector.x, vector.y);
		Vector2 clipOffset = wrapContentVP.ScrollView.GetComponent<UIPanel>().clipOffset;
		defultOffset = new Vector2(clipOffset.x, clipOffset.y);
	}

	public virtual void Unsubscribe()
	{
		if (!(wrapContentVP == null))
		{
			wrapContentVP.WrapContent.onInitializeItem -= SetItemData;
		}
	}

	public virtual void ShowView()
	{
		wrapContentVP.Show();
	}

	public virtual void HideView()
	{
		wrapContentVP.Hide();
	}

	public virtual void InitData()
	{
		wrapContentVP.WrapContent.enabled = false;
		wrapContentVP.ScrollParent.alpha = 0f;
	}

	public virtual void PopulateListData()
	{
		PopulateData();
	}

	public virtual void SetWrapcontent(int dataCount, int itemCount)
	{
		this.dataCount = dataCount;
		dataCountLimit = itemCount;
	}

	public virtual void SetWrapcontent(int dataCount, int itemCount, bool isInfinity)
	{
		this.dataCount = dataCount;
		dataCountLimit = itemCount;
		isInfiniteScroll = isInfinity;
	}

	protected virtual void SetItemData(GameObject go, int wrapIndex, int realIndex)
	{
		if (wrapContentVP.WrapContent.enabled)
		{
			scrollIndex = realIndex;
			if (realIndex < 0)
			{
				scrollIndex = -realIndex;
			}
			SetData(go.transform, wrapIndex, scrollIndex);
		}
	}

	protected virtual void SetData(Transform scrollItemTransform, int wrapIndex, int realIndex)
	{
		// Loading more is triggered only when more than dataCountLimit items exist and realIndex
		// reaches dataCount minus half the limit, using integer division; with 40 items and a
		// limit of 20 that is index 30. Overrides must call this base method to keep the trigger.
		if (dataCountLimit > 0 && dataCount - dataCountLimit > 0 && dataCount - dataCountLimit / 2 <= realIndex)
		{
			addData();
		}
	}

	protected virtual void PopulateData()
	{
		if (isInfiniteScroll)
		{
			wrapContentVP.WrapContent.enabled = true;
			// Equal min and max indices leave the NGUI wrap content without index bounds.
			wrapContentVP.WrapContent.minIndex = 0;
			wrapContentVP.WrapContent.maxIndex = 0;
		}
		else
		{
			wrapContentVP.WrapContent.hideInactive = true;
			wrapContentVP.WrapContent.enabled = true;
			wrapContentVP.WrapContent.minIndex = -dataCount + 1;
			wrapContentVP.WrapContent.maxIndex = 0;
			for (int i = 0; i < wrapContentVP.WrapContentTransform.childCount; i++)
			{
				if (i >= dataCount)
				{
					wrapContentVP.WrapContentTransform.GetChild(i).gameObject.SetActive(value: false);
				}
				else
				{
					wrapContentVP.WrapContentTransform.GetChild(i).gameObject.SetActive(value: true);
				}
			}
			// A list shorter than the limit gets its rows re-sorted and cannot be dragged while it
			// fits.
			if (dataCount < dataCountLimit)
			{
				wrapContentVP.WrapContent.SortAlphabetically();
				wrapContentVP.ScrollView.disableDragIfFits = true;
			}
			else
			{
				wrapContentVP.ScrollView.disableDragIfFits = false;
			}
		}
		wrapContentVP.ScrollParent.alpha = 1f;
		wrapContentVP.LoadingAnimation.SetActive(value: false);
	}

	public virtual void ResetToTop()
	{
		wrapContentVP.ScrollView.ResetPosition();
		wrapContentVP.ScrollView.transform.localPosition = defultPos;
		wrapContentVP.ScrollView.GetComponent<UIPanel>().clipOffset = defultOffset;
		wrapContentVP.WrapContent.ReStart();
		wrapContentVP.WrapContent.SortAlphabetically();
	}

	protected virtual void addData()
	{
	}
}
