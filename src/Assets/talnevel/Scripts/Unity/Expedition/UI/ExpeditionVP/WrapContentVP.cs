/*
 * Holds the parts of a scrolling list and marks its extent with two dummy objects. StartDummy
 * parents the dummies under the wrap content, puts the top one at the origin and the bottom one at
 * minIndex times itemSize on the scroll axis, then reveals the list, refreshes the scrollbars and
 * raises StartDummyFinish. RestartDummy only reveals the list and refreshes the scrollbars.
 */
using System.Collections;
using UnityEngine;

public class WrapContentVP : ViewPresentation
{
	public delegate void _StartDummyFinish();

	[Header("Wrap Content")]
	public UIWidget ScrollParent;

	public Transform ScrollParentTransform;

	public UIPanel ScrollViewPanel;

	public UIScrollView ScrollView;

	public UIWrapContent WrapContent;

	public Transform WrapContentTransform;

	public GameObject LoadingAnimation;

	public GameObject TopDummy;

	public GameObject BotDummy;

	private Transform[] wrapContentChildren;

	private bool firstTimeRestart = true;

	private bool firstTimeStart = true;

	private Vector3 botDummyPos = Vector3.zero;

	public event _StartDummyFinish StartDummyFinish;

	public bool Horizontal()
	{
		// Any movement other than Horizontal counts as vertical.
		if (ScrollView.movement == UIScrollView.Movement.Horizontal)
		{
			return true;
		}
		if (ScrollView.movement == UIScrollView.Movement.Vertical)
		{
			return false;
		}
		return false;
	}

	public Transform[] WrapContentChildren()
	{
		// Built once and cached, so children added or removed later are not reflected.
		if (wrapContentChildren != null)
		{
			return wrapContentChildren;
		}
		wrapContentChildren = new Transform[WrapContentTransform.childCount];
		for (int i = 0; i < WrapContentTransform.childCount; i++)
		{
			wrapContentChildren[i] = WrapContentTransform.GetChild(i);
		}
		return wrapContentChildren;
	}

	public void InitDummy()
	{
		// Coroutines cannot start on an inactive object, so in that case only the loading
		// indicator is hidden.
		if (base.gameObject.activeSelf)
		{
			StartCoroutine(StartDummy());
		}
		else
		{
			LoadingAnimation.SetActive(value: false);
		}
	}

	public void ResetDummy()
	{
		if (base.gameObject.activeSelf)
		{
			StartCoroutine(RestartDummy());
		}
		else
		{
			LoadingAnimation.SetActive(value: false);
		}
	}

	private IEnumerator StartDummy()
	{
		// Only the first run waits a frame before placing the dummies; later runs act at once.
		if (firstTimeStart)
		{
			firstTimeStart = false;
			yield return 0;
		}
		TopDummy.transform.parent = WrapContentTransform;
		BotDummy.transform.parent = WrapContentTransform;
		TopDummy.transform.localPosition = Vector3.zero;
		if (Horizontal())
		{
			// With minIndex -9 and itemSize 100, the bottom dummy sits at -900.
			botDummyPos.x = WrapContent.minIndex * WrapContent.itemSize;
		}
		else
		{
			botDummyPos.y = WrapContent.minIndex * WrapContent.itemSize;
		}
		BotDummy.transform.localPosition = botDummyPos;
		LoadingAnimation.SetActive(value: false);
		ScrollParent.alpha = 1f;
		ScrollView.UpdateScrollbars();
		if (this.StartDummyFinish != null)
		{
			this.StartDummyFinish();
		}
		yield return null;
	}

	private IEnumerator RestartDummy()
	{
		if (firstTimeRestart)
		{
			firstTimeRestart = false;
			yield return 0;
		}
		LoadingAnimation.SetActive(value: false);
		ScrollParent.alpha = 1f;
		ScrollView.UpdateScrollbars();
		yield return null;
	}
}
