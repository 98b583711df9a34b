/*
 * Drives a WrapContentVP list. The constructor subscribes SetItemData to the wrap content's item
 * callback, and subclasses set dataCount and override SetData to fill each row; Unsubscribe must
 * run before the controller is dropped. InitData shows the loading indicator and hides the list.
 * PopulateListData then lays the list out and leaves revealing it to the view's dummy coroutines.
 */
using UnityEngine;

public class WrapContentController
{
	protected WrapContentVP wrapContentVP;

	protected int dataCount;

	protected int scrollIndex;

	public WrapContentController(WrapContentVP wrapContentVP)
	{
		this.wrapContentVP = wrapContentVP;
		wrapContentVP.WrapContent.onInitializeItem += SetItemData;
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
		wrapContentVP.LoadingAnimation.SetActive(value: true);
		wrapContentVP.WrapContent.enabled = false;
		wrapContentVP.ScrollParent.alpha = 0f;
	}

	public virtual void PopulateListData()
	{
		PopulateData();
	}

	protected virtual void PopulateData()
	{
		// The dummies move out of the wrap content first, so childCount counts only the pooled
		// rows.
		wrapContentVP.TopDummy.transform.parent = wrapContentVP.ScrollParentTransform;
		wrapContentVP.BotDummy.transform.parent = wrapContentVP.ScrollParentTransform;
		wrapContentVP.WrapContent.enabled = true;
		// Rows are indexed from 0 down to -(dataCount-1), so with 10 items minIndex is -9.
		wrapContentVP.WrapContent.minIndex = -dataCount + 1;
		wrapContentVP.WrapContent.maxIndex = 0;
		// With fewer items than pooled rows, wrapping is turned off and rows are placed by hand
		// one itemSize apart; itemSize 100 puts row 2 at -201. Surplus rows are hidden.
		if (dataCount < wrapContentVP.WrapContentTransform.childCount)
		{
			for (int i = 0; i < wrapContentVP.WrapContentTransform.childCount; i++)
			{
				if (i >= dataCount)
				{
					wrapContentVP.WrapContentTransform.GetChild(i).gameObject.SetActive(value: false);
					continue;
				}
				Transform child = wrapContentVP.WrapContentTransform.GetChild(i);
				if (wrapContentVP.Horizontal())
				{
					child.localPosition = new Vector3(-wrapContentVP.WrapContent.itemSize * i - 1, 0f, 0f);
				}
				else if (!wrapContentVP.Horizontal())
				{
					child.localPosition = new Vector3(0f, -wrapContentVP.WrapContent.itemSize * i - 1, 0f);
				}
				child.gameObject.SetActive(value: true);
				SetData(child, i, i);
			}
			wrapContentVP.WrapContent.enabled = false;
			wrapContentVP.ResetDummy();
		}
		else
		{
			wrapContentVP.WrapContent.ReStart();
			wrapContentVP.InitDummy();
		}
		if (wrapContentVP.ScrollView.verticalScrollBar != null && dataCount == 0)
		{
			((UIScrollBar)wrapContentVP.ScrollView.verticalScrollBar).barSize = 1f;
		}
	}

	protected virtual void PopulateTransform()
	{
		wrapContentVP.TopDummy.transform.parent = wrapContentVP.ScrollParentTransform;
		wrapContentVP.BotDummy.transform.parent = wrapContentVP.ScrollParentTransform;
	}

	protected virtual void SetItemData(GameObject go, int wrapIndex, int realIndex)
	{
		if (wrapContentVP.WrapContent.enabled)
		{
			scrollIndex = realIndex;
			// Negative indices from the wrap content become positive data indices, so -3 fills
			// item 3.
			if (realIndex < 0)
			{
				scrollIndex = -realIndex;
			}
			SetData(go.transform, wrapIndex, scrollIndex);
		}
	}

	protected virtual void SetData(Transform scrollItemTransform, int wrapIndex, int realIndex)
	{
	}

	public virtual void ResetToTop()
	{
	}
}
