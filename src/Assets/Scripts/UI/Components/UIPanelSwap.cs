/*
 * Shows one NGUI panel at a time with fades and a back stack, all kept in static state. Show and
 * Close push the current panel onto the history and the fading list, and GoBack pops the history.
 * A persistent hidden host made on first use runs Update, which fades out the fading panels first
 * and fades in the active one only once none remain.
 */
using UnityEngine;

//============================================================================================================================================================================
// UIPanel 의 Show, Hide 기능을 대신하며 Panel Stack 구조의 UI Manage 기능을 구현한다.
// History 로 Panel Stack 을 유지한다. 
//============================================================================================================================================================================
public class UIPanelSwap : MonoBehaviour
{
	static UIPanelSwap mInst;
	static UIPanel mActive;

	static BetterList<UIPanel> mHistory = new BetterList<UIPanel>();

	static BetterList<UIPanel> mFading = new BetterList<UIPanel>();

	public static UIPanel current { get { return mActive; } }

	/// <summary>
	/// Update runs only on a component, so each panel change first makes sure this host exists.
	/// </summary>
	static void CreateInstance ()
	{
		if (mInst == null)
		{
			GameObject go = new GameObject("_UIWindow");
			mInst = go.AddComponent<UIPanelSwap>();
			GameObject.DontDestroyOnLoad(go);
		}
	}

	public static void Add(UIPanel window)
	{
		if (mActive == window)
			return;

		CreateInstance();

		if (mActive == null)
		{
			mActive = window;
		}
	}

	public static void Show (UIPanel window)
	{
		if (mActive == window)
			return;

		CreateInstance();

		if (mActive != null)
		{
			mFading.Add(mActive);
			mHistory.Add(mActive);
		}

		// A panel found in history was fading out, so it fades back in from its current alpha; a
		// new panel starts at 0.
		if (mHistory.Remove(window))
		{
			mFading.Remove(window);
		}
		else if (window != null)
		{
			window.alpha = 0f;
		}
		mActive = window;

		if (mActive != null)
		{
			mActive.gameObject.SetActive(true);
		}
	}

	public static void GoBack ()
	{
		CreateInstance();
		while (mHistory.size > 0)
		{
			if (mActive != null)
			{
				mFading.Add(mActive);
				mActive = null;
			}

			while (mActive == null && mHistory.size > 0)
			{
				mActive = mHistory.Pop();

				if (mActive != null)
				{
					mActive.alpha = 0f;
					mActive.gameObject.SetActive(true);
					mFading.Remove(mActive);
					break;
				}
			}
			// Ends after one pass, so GoBack steps back to a single non-null panel.
			break;
		}
	}

	// 히스토리를 비우고 Active 를 off 시킨다.
	public static void Close()
	{
		if (mActive != null)
		{
			CreateInstance();
			mFading.Add(mActive);
			mHistory.Add(mActive);
			mActive = null;
		}
		mHistory.Clear();
	}

	void Update ()
	{
		int fadeCount = mFading.size;

		// Walks backwards so RemoveAt never skips an item; at 6 per second a full fade lasts about
		// 1/6 second.
		while (fadeCount > 0)
		{
			UIPanel window = mFading[--fadeCount];
			
			if (window != null)
			{
				window.alpha = Mathf.Clamp01(window.alpha - Time.deltaTime * 6);
				window.transform.localScale = Vector3.Lerp(Vector3.one * 0.9f, Vector3.one, window.alpha);

				if (window.alpha > 0f)
					continue;
			}

			mFading.RemoveAt(fadeCount);
			if (window != null)
				window.gameObject.SetActive(false);
		}

		if (mFading.size == 0 && mActive != null && mActive.alpha < 1f)
		{
			mActive.alpha = Mathf.Clamp01(mActive.alpha + Time.deltaTime * 6);
			Transform t = mActive.transform;
			t.localScale = Vector3.Lerp(Vector3.one * 0.9f, Vector3.one, mActive.alpha);

			// Alpha 0.5 gives -18 + 12 = -6 degrees of Y rotation.
			if (mActive.gameObject.layer == 10)
				t.localRotation = Quaternion.Euler(0f, -18f + mActive.alpha * 24f, 0f);
		}
	}
}
