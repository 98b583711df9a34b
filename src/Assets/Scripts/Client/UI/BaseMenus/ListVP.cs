/*
 * Wraps a scroll view and the grid under its first child. FullReset stops scrolling, momentum and
 * any SpringPanel before SoftReset repositions the grid and resets the view's position.
 */
using UnityEngine;

public class ListVP : ViewPresentation
{
	public UIScrollView ScrollView;
	public Transform ScrollViewTransform;
	public UIGrid Grid;
	public Transform GridTransform;

	protected SpringPanel sp;

	/// <summary>
	/// Unity's editor Reset fills only unset fields and takes child 0 as the grid.
	/// </summary>
	void Reset()
	{
		if(!ScrollView)
			ScrollView = GetComponent<UIScrollView>();
		if(!ScrollViewTransform)
			ScrollViewTransform = transform;
		if(!Grid)
			Grid = transform.GetChild(0).GetComponent<UIGrid>();
		if(!GridTransform)
			GridTransform = transform.GetChild(0);
	}
	public void FullReset()
	{
		ScrollView.mScroll = 0f;
		ScrollView.mMomentum = Vector3.zero;
		if (sp == null)
			sp = ScrollView.GetComponent<SpringPanel>();
		if (sp != null)
			sp.enabled = false;
		ScrollView.mShouldMove = false;
		SoftReset();
	}

	public void SoftReset()
	{
		Grid.Reposition();
		ScrollView.ResetPosition();
	}
}
