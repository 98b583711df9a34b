// Stand-in for NGUI's layout and scrolling (UIGrid, UITable, UIScrollView, UIDragScrollView, UIWrapContent, UICenterOnChild, UITextList): children are placed by cell size, panels move by their clip offset.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
	public enum Arrangement { Horizontal, Vertical, CellSnap }
	public enum Sorting { None, Alphabetic, Horizontal, Vertical, Custom }
	public delegate void OnReposition();

	public Arrangement arrangement = Arrangement.Horizontal;
	public Sorting sorting = Sorting.None;
	public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool animateSmoothly;
	public bool hideInactive;
	public bool keepWithinPanel;
	[NonSerialized] public OnReposition onReposition;
	[NonSerialized] public Comparison<Transform> onCustomSort;

	[NonSerialized] protected bool mReposition;

	public bool repositionNow { set { if (value) { mReposition = true; enabled = true; } } }

	protected void Start() { Reposition(); }
	protected void Update() { if (mReposition) Reposition(); }

	public static int SortByName(Transform a, Transform b) { return string.CompareOrdinal(a.name, b.name); }
	public static int SortHorizontal(Transform a, Transform b) { return a.localPosition.x.CompareTo(b.localPosition.x); }
	public static int SortVertical(Transform a, Transform b) { return b.localPosition.y.CompareTo(a.localPosition.y); }

	/// <summary>
	/// An insertion sort that keeps children that compare equal in their current order, whereas
	/// NGUI's grid sorts with List.Sort, which may reorder equal children.
	/// </summary>
	internal static void StableSort(List<Transform> list, Comparison<Transform> cmp)
	{
		for (int i = 1; i < list.Count; ++i)
		{
			Transform v = list[i]; int j = i - 1;
			while (j >= 0 && cmp(list[j], v) > 0) { list[j + 1] = list[j]; --j; }
			list[j + 1] = v;
		}
	}

	protected virtual void Sort(List<Transform> list)
	{
		if (sorting == Sorting.Alphabetic) StableSort(list, SortByName);
		else if (sorting == Sorting.Horizontal) StableSort(list, SortHorizontal);
		else if (sorting == Sorting.Vertical) StableSort(list, SortVertical);
		else if (sorting == Sorting.Custom && onCustomSort != null) StableSort(list, onCustomSort);
	}

	List<Transform> Children(bool activeOnly)
	{
		List<Transform> list = new List<Transform>();
		Transform t = transform;
		for (int i = 0; i < t.childCount; ++i)
		{
			Transform c = t.GetChild(i);
			if (!activeOnly || c.gameObject.activeSelf) list.Add(c);
		}
		Sort(list);
		return list;
	}

	public List<Transform> GetChildList() { return Children(hideInactive); }

	public Transform GetChild(int index)
	{
		List<Transform> list = GetChildList();
		return index >= 0 && index < list.Count ? list[index] : null;
	}

	public int GetIndex(Transform trans) { return GetChildList().IndexOf(trans); }

	public void AddChild(Transform trans) { if (trans != null) { trans.parent = transform; Reposition(); } }
	public bool RemoveChild(Transform t) { if (t == null || t.parent != transform) return false; t.parent = null; Reposition(); return true; }

	// Places the active children cell by cell (maxPerLine per line), then shifts them by the pivot.
	[ContextMenu("Execute")]
	public virtual void Reposition()
	{
		mReposition = false;
		// Always takes only the active children, whatever hideInactive says, while NGUI's grid
		// also places inactive children when hideInactive is off; animateSmoothly and
		// keepWithinPanel are never read, and CellSnap is laid out as Horizontal.
		List<Transform> list = Children(true);
		int x = 0, y = 0;
		float maxX = 0f, maxY = 0f;
		Vector3[] pos = new Vector3[list.Count];
		for (int i = 0; i < list.Count; ++i)
		{
			float z = list[i].localPosition.z;
			pos[i] = arrangement == Arrangement.Vertical ? new Vector3(cellWidth * y, -cellHeight * x, z) : new Vector3(cellWidth * x, -cellHeight * y, z);
			maxX = Mathf.Max(maxX, Mathf.Abs(pos[i].x));
			maxY = Mathf.Max(maxY, Mathf.Abs(pos[i].y));
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
		Vector2 po = NGUIMath.GetPivotOffset(pivot);
		float fx = Mathf.Lerp(0f, maxX, po.x), fy = Mathf.Lerp(-maxY, 0f, po.y);
		for (int i = 0; i < list.Count; ++i) list[i].localPosition = new Vector3(pos[i].x - fx, pos[i].y - fy, pos[i].z);
		if (onReposition != null) onReposition();
	}
}

public class UITable : UIWidgetContainer
{
	public enum Direction { Down, Up }
	public enum Sorting { None, Alphabetic, Horizontal, Vertical, Custom }
	public delegate void OnReposition();

	public int columns;
	public Direction direction = Direction.Down;
	public Sorting sorting = Sorting.None;
	public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
	public bool hideInactive = true;
	public bool keepWithinPanel;
	public Vector2 padding = Vector2.zero;
	[NonSerialized] public OnReposition onReposition;
	[NonSerialized] public Comparison<Transform> onCustomSort;

	[NonSerialized] protected bool mReposition;

	public bool repositionNow { set { if (value) { mReposition = true; enabled = true; } } }

	protected void Start() { Reposition(); }
	protected void Update() { if (mReposition) Reposition(); }

	public List<Transform> GetChildList()
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform c = transform.GetChild(i);
			if (!hideInactive || c.gameObject.activeSelf) list.Add(c);
		}
		if (sorting == Sorting.Alphabetic) UIGrid.StableSort(list, UIGrid.SortByName);
		else if (sorting == Sorting.Horizontal) UIGrid.StableSort(list, UIGrid.SortHorizontal);
		else if (sorting == Sorting.Vertical) UIGrid.StableSort(list, UIGrid.SortVertical);
		else if (sorting == Sorting.Custom && onCustomSort != null) UIGrid.StableSort(list, onCustomSort);
		return list;
	}

	// Places the children in rows and columns sized by their widgets' bounds.
	public virtual void Reposition()
	{
		mReposition = false;
		// pivot and keepWithinPanel are never read here, so the table always grows right and down
		// (or up) from its own origin; NGUI's table shifts its rows by the pivot and can keep
		// itself within the panel.
		List<Transform> list = GetChildList();
		int cols = columns > 0 ? columns : Mathf.Max(list.Count, 1);
		int rows = (list.Count + cols - 1) / cols;
		Bounds[] b = new Bounds[list.Count];
		float[] colW = new float[cols], rowH = new float[Mathf.Max(rows, 1)];
		for (int i = 0; i < list.Count; ++i)
		{
			b[i] = NGUIMath.CalculateRelativeWidgetBounds(list[i]);
			colW[i % cols] = Mathf.Max(colW[i % cols], b[i].size.x);
			rowH[i / cols] = Mathf.Max(rowH[i / cols], b[i].size.y);
		}
		float y = 0f;
		for (int r = 0; r < rows; ++r)
		{
			float x = 0f;
			for (int c = 0; c < cols; ++c)
			{
				int i = r * cols + c;
				if (i >= list.Count) break;
				Vector3 p = list[i].localPosition;
				p.x = x + padding.x - b[i].min.x;
				p.y = direction == Direction.Down ? -y - padding.y - b[i].max.y : y + padding.y - b[i].min.y;
				list[i].localPosition = p;
				x += colW[c] + padding.x * 2f;
			}
			y += rowH[r] + padding.y * 2f;
		}
		if (onReposition != null) onReposition();
	}
}

// A scroll view moves the panel it sits on.
[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted, Custom }
	public enum DragEffect { None, Momentum, MomentumAndSpring }
	public enum ShowCondition { Always, OnlyIfNeeded, WhenDragging }
	public delegate void OnDragNotification();

	public static BetterList<UIScrollView> list = new BetterList<UIScrollView>();

	public Movement movement = Movement.Horizontal;
	public DragEffect dragEffect = DragEffect.MomentumAndSpring;
	public bool restrictWithinPanel = true;
	public bool disableDragIfFits;
	public bool smoothDragStart = true;
	public bool iOSDragEmulation = true;
	public float scrollWheelFactor = 0.25f;
	public float momentumAmount = 35f;
	public float dampenStrength = 9f;
	/// <summary>
	/// Not serialized in this stub, unlike NGUI, so the scroll bars cannot be set in the Inspector
	/// and have to be assigned from code.
	/// </summary>
	[NonSerialized] public UIProgressBar horizontalScrollBar;
	[NonSerialized] public UIProgressBar verticalScrollBar;
	/// <summary>
	/// Never read here, so bars are neither shown nor hidden by it, whereas NGUI's scroll view
	/// fades them in and out by this condition.
	/// </summary>
	public ShowCondition showScrollBars = ShowCondition.OnlyIfNeeded;
	public Vector2 customMovement = new Vector2(1f, 0f);
	public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;
	[NonSerialized] public OnDragNotification onDragStarted, onDragFinished, onMomentumMove, onStoppedMoving;
	[NonSerialized] public UICenterOnChild centerOnChild;

	/// <summary>
	/// mScroll and mMomentum are only stored and reset in this stub: it has no LateUpdate, so
	/// momentum and wheel input never move the panel, unlike NGUI, which applies both each frame.
	/// </summary>
	[NonSerialized] public float mScroll;
	[NonSerialized] public Vector3 mMomentum = Vector3.zero;
	[NonSerialized] public bool mShouldMove;
	[NonSerialized] public bool mPressed;
	[NonSerialized] public bool mDragStarted;

	[NonSerialized] bool mStartKept;
	[NonSerialized] Vector3 mStartPos;
	[NonSerialized] Vector2 mStartOffset;

	public UIPanel panel { get { return GetComponent<UIPanel>(); } }
	public bool isDragging { get { return mPressed && mDragStarted; } }
	public Bounds bounds { get { return NGUIMath.CalculateRelativeWidgetBounds(transform, transform); } }
	public Vector3 currentMomentum { get { return mMomentum; } set { mMomentum = value; mShouldMove = true; } }

	public bool canMoveHorizontally { get { return movement == Movement.Horizontal || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.x != 0f); } }
	public bool canMoveVertically { get { return movement == Movement.Vertical || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.y != 0f); } }

	public virtual bool shouldMoveHorizontally { get { UIPanel p = panel; return p != null && bounds.size.x > p.GetViewSize().x; } }
	public virtual bool shouldMoveVertically { get { UIPanel p = panel; return p != null && bounds.size.y > p.GetViewSize().y; } }
	protected virtual bool shouldMove
	{
		get
		{
			if (!disableDragIfFits) return true;
			return (canMoveHorizontally && shouldMoveHorizontally) || (canMoveVertically && shouldMoveVertically);
		}
	}

	void KeepStart()
	{
		if (mStartKept) return;
		mStartKept = true;
		mStartPos = transform.localPosition;
		UIPanel p = panel;
		mStartOffset = p != null ? p.clipOffset : Vector2.zero;
	}

	protected void Awake() { KeepStart(); }
	protected void OnEnable() { if (!list.Contains(this)) list.Add(this); }
	protected void OnDisable() { list.Remove(this); }

	// Puts the panel back where it was when the scroll view was created.
	internal void ReturnToStart()
	{
		KeepStart();
		DisableSpring();
		mMomentum = Vector3.zero;
		mScroll = 0f;
		transform.localPosition = mStartPos;
		UIPanel p = panel;
		if (p != null) p.clipOffset = mStartOffset;
	}

	public void DisableSpring()
	{
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null) sp.enabled = false;
	}

	static float Constrain(float cMin, float cMax, float vMin, float vMax, bool alignMax)
	{
		if (cMax - cMin <= vMax - vMin) return alignMax ? vMax - cMax : vMin - cMin;
		if (cMin > vMin) return vMin - cMin;
		if (cMax < vMax) return vMax - cMax;
		return 0f;
	}

	public bool RestrictWithinBounds(bool instant) { return RestrictWithinBounds(instant, true, true); }

	public bool RestrictWithinBounds(bool instant, bool horizontal, bool vertical)
	{
		UIPanel p = panel;
		if (p == null) return false;
		Bounds b = bounds;
		if (b.size.x == 0f && b.size.y == 0f) return false;
		Vector4 clip = p.finalClipRegion;
		Vector2 size = p.GetViewSize();
		Vector3 off = Vector3.zero;
		if (horizontal && canMoveHorizontally) off.x = Constrain(b.min.x, b.max.x, clip.x - size.x * 0.5f, clip.x + size.x * 0.5f, false);
		if (vertical && canMoveVertically) off.y = Constrain(b.min.y, b.max.y, clip.y - size.y * 0.5f, clip.y + size.y * 0.5f, true);
		if (off.sqrMagnitude <= 0.1f) return false;
		if (instant) { MoveRelative(off); mMomentum = Vector3.zero; mScroll = 0f; }
		else SpringPanel.Begin(gameObject, transform.localPosition + off, 13f);
		return true;
	}

	// x, y: 0 = left/top edge of the content at the view's edge, 1 = right/bottom.
	public virtual void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		UIPanel p = panel;
		if (p == null) return;
		DisableSpring();
		Bounds b = bounds;
		if (b.min.x == b.max.x || b.min.y == b.max.y) return;
		Vector4 clip = p.finalClipRegion;
		Vector2 size = p.GetViewSize();
		float hx = size.x * 0.5f, hy = size.y * 0.5f;
		float left = b.min.x + hx, right = b.max.x - hx, bottom = b.min.y + hy, top = b.max.y - hy;
		if (right < left) right = left;
		if (bottom > top) bottom = top;
		float ox = Mathf.Lerp(left, right, x), oy = Mathf.Lerp(top, bottom, y);
		Vector3 rel = Vector3.zero;
		if (canMoveHorizontally) rel.x = clip.x - ox;
		if (canMoveVertically) rel.y = clip.y - oy;
		MoveRelative(rel);
		if (updateScrollbars) UpdateScrollbars(false);
	}

	[ContextMenu("Reset Clipping Position")]
	public void ResetPosition()
	{
		mMomentum = Vector3.zero;
		mScroll = 0f;
		Vector2 pv = NGUIMath.GetPivotOffset(contentPivot);
		SetDragAmount(pv.x, 1f - pv.y, false);
		SetDragAmount(pv.x, 1f - pv.y, true);
	}

	public void UpdatePosition() { ResetPosition(); }
	/// <summary>
	/// Empty here because bounds is computed again on every read, whereas NGUI caches the bounds
	/// and this call marks them to be recalculated.
	/// </summary>
	public void InvalidateBounds() { }

	public void UpdateScrollbars() { UpdateScrollbars(true); }

	public virtual void UpdateScrollbars(bool recalculateBounds)
	{
		UIPanel p = panel;
		if (p == null || (horizontalScrollBar == null && verticalScrollBar == null)) return;
		Bounds b = bounds;
		Vector4 clip = p.finalClipRegion;
		Vector2 size = p.GetViewSize();
		if (horizontalScrollBar != null) SetBar(horizontalScrollBar, b.size.x, size.x, (clip.x - size.x * 0.5f) - b.min.x);
		if (verticalScrollBar != null) SetBar(verticalScrollBar, b.size.y, size.y, b.max.y - (clip.y + size.y * 0.5f));
	}

	static void SetBar(UIProgressBar bar, float content, float view, float scrolled)
	{
		UIScrollBar sb = bar as UIScrollBar;
		if (sb != null) sb.barSize = content > 0f ? Mathf.Clamp01(view / content) : 1f;
		bar.value = content > view ? Mathf.Clamp01(scrolled / (content - view)) : 0f;
	}

	public virtual void MoveRelative(Vector3 relative)
	{
		KeepStart();
		transform.localPosition += relative;
		UIPanel p = panel;
		if (p != null)
		{
			Vector2 co = p.clipOffset;
			co.x -= relative.x;
			co.y -= relative.y;
			p.clipOffset = co;
		}
		UpdateScrollbars(false);
	}

	public void MoveAbsolute(Vector3 absolute)
	{
		Vector3 a = transform.InverseTransformPoint(absolute);
		Vector3 b = transform.InverseTransformPoint(Vector3.zero);
		MoveRelative(a - b);
	}

	// Moves the panel to the given local position at once (SpringPanel.Begin's target, without the spring).
	public void MoveTo(Vector3 pos)
	{
		DisableSpring();
		mMomentum = Vector3.zero;
		MoveRelative(pos - transform.localPosition);
	}

	public void Press(bool pressed)
	{
		if (!shouldMove && pressed) return;
		mPressed = pressed;
		if (pressed)
		{
			mMomentum = Vector3.zero;
			mScroll = 0f;
			mDragStarted = false;
			DisableSpring();
		}
		else
		{
			if (restrictWithinPanel && dragEffect == DragEffect.MomentumAndSpring) RestrictWithinBounds(false);
			if (mDragStarted && onDragFinished != null) onDragFinished();
			mDragStarted = false;
			if (centerOnChild != null) centerOnChild.Recenter();
		}
	}

	public void Drag(Vector2 delta)
	{
		// The delta is added to the panel's local position as it is; NGUI's scroll view instead
		// projects the pointer movement onto the panel's plane through the camera and builds
		// momentum from it.
		if (!mPressed || !shouldMove) return;
		if (!mDragStarted)
		{
			mDragStarted = true;
			if (onDragStarted != null) onDragStarted();
		}
		Vector3 rel = new Vector3(canMoveHorizontally ? delta.x : 0f, canMoveVertically ? delta.y : 0f, 0f);
		if (movement == Movement.Custom) { rel.x *= customMovement.x; rel.y *= customMovement.y; }
		MoveRelative(rel);
	}

	public void Scroll(float delta)
	{
		if (!enabled || !shouldMove) return;
		// Only adds to mScroll; nothing in this stub turns it into movement.
		mScroll += delta * scrollWheelFactor;
	}
}

public class UIDragScrollView : MonoBehaviour
{
	[NonSerialized] public UIScrollView scrollView;

	UIScrollView target
	{
		get { if (scrollView == null) scrollView = NGUITools.FindInParents<UIScrollView>(gameObject); return scrollView; }
	}

	public void OnPress(bool pressed) { UIScrollView sv = target; if (sv != null && enabled && gameObject.activeInHierarchy) sv.Press(pressed); }
	public void OnDrag(Vector2 delta) { UIScrollView sv = target; if (sv != null && enabled) sv.Drag(delta); }
	public void OnScroll(float delta) { UIScrollView sv = target; if (sv != null && enabled) sv.Scroll(delta); }
}

public class UIWrapContent : MonoBehaviour
{
	public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

	public int itemSize = 100;
	public bool cullContent = true;
	public int minIndex;
	public int maxIndex;
	public bool hideInactive;
	public int TopLeniency;
	public int BotLeniency;
	[NonSerialized] public OnInitializeItem onInitializeItem;

	[NonSerialized] public Transform mTrans;
	[NonSerialized] public UIPanel mPanel;
	[NonSerialized] public UIScrollView mScroll;
	[NonSerialized] public bool mHorizontal;
	[NonSerialized] public bool mFirstTime = true;
	[NonSerialized] public List<Transform> mChildren = new List<Transform>();

	protected virtual void Start()
	{
		SortBasedOnScrollMovement();
		WrapContent();
		if (mScroll != null) mScroll.GetComponent<UIPanel>().onClipMove = OnMove;
		mFirstTime = false;
	}

	protected virtual void OnMove(UIPanel panel) { WrapContent(); }

	[ContextMenu("Sort Based on Scroll Movement")]
	public void SortBasedOnScrollMovement()
	{
		if (!CacheScrollView()) return;
		GatherChildren();
		UIGrid.StableSort(mChildren, mHorizontal ? (Comparison<Transform>)UIGrid.SortHorizontal : UIGrid.SortVertical);
		ResetChildPositions();
	}

	[ContextMenu("Sort Alphabetically")]
	public void SortAlphabetically()
	{
		if (!CacheScrollView()) return;
		GatherChildren();
		UIGrid.StableSort(mChildren, UIGrid.SortByName);
		ResetChildPositions();
	}

	void GatherChildren()
	{
		mChildren.Clear();
		for (int i = 0; i < mTrans.childCount; ++i)
		{
			Transform t = mTrans.GetChild(i);
			if (hideInactive && !t.gameObject.activeInHierarchy) continue;
			mChildren.Add(t);
		}
	}

	public bool CacheScrollView()
	{
		mTrans = transform;
		mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
		mScroll = mPanel != null ? mPanel.GetComponent<UIScrollView>() : null;
		if (mScroll == null) return false;
		if (mScroll.movement == UIScrollView.Movement.Horizontal) mHorizontal = true;
		else if (mScroll.movement == UIScrollView.Movement.Vertical) mHorizontal = false;
		else return false;
		return true;
	}

	protected void ResetChildPositions()
	{
		for (int i = 0; i < mChildren.Count; ++i)
		{
			Transform t = mChildren[i];
			t.localPosition = mHorizontal ? new Vector3(i * itemSize, 0f, 0f) : new Vector3(0f, -i * itemSize, 0f);
			UpdateItem(t, i);
		}
	}

	// Puts the view back at its start and lays the items out again from the first one.
	public void ReStart()
	{
		if (!CacheScrollView()) return;
		mScroll.ReturnToStart();
		mFirstTime = true;
		SortBasedOnScrollMovement();
		WrapContent();
		mFirstTime = false;
	}

	// Moves the items that left the view to the other end (within minIndex..maxIndex) and re-initialises them.
	public virtual void WrapContent()
	{
		if (mPanel == null || mTrans == null || mChildren.Count == 0 || itemSize == 0) return;
		float extents = itemSize * mChildren.Count * 0.5f, ext2 = extents * 2f;
		Vector3[] corners = mPanel.worldCorners;
		for (int i = 0; i < 4; ++i) corners[i] = mTrans.InverseTransformPoint(corners[i]);
		Vector3 center = Vector3.Lerp(corners[0], corners[2], 0.5f);
		bool allWithinRange = true;
		int axis = mHorizontal ? 0 : 1;
		float lo = Mathf.Min(corners[0][axis], corners[2][axis]) - itemSize - BotLeniency;
		float hi = Mathf.Max(corners[0][axis], corners[2][axis]) + itemSize + TopLeniency;

		for (int i = 0; i < mChildren.Count; ++i)
		{
			Transform t = mChildren[i];
			Vector3 pos = t.localPosition;
			float distance = pos[axis] - center[axis];
			if (distance < -extents || distance > extents)
			{
				pos[axis] += distance < -extents ? ext2 : -ext2;
				int realIndex = Mathf.RoundToInt(pos[axis] / itemSize);
				if (minIndex == maxIndex || (minIndex <= realIndex && realIndex <= maxIndex))
				{
					t.localPosition = pos;
					UpdateItem(t, i);
				}
				else allWithinRange = false;
			}
			else if (mFirstTime) UpdateItem(t, i);

			if (cullContent)
			{
				float p = t.localPosition[axis];
				NGUITools.SetActive(t.gameObject, p > lo && p < hi, false);
			}
		}
		mScroll.restrictWithinPanel = !allWithinRange;
	}

	protected virtual void UpdateItem(Transform item, int index)
	{
		if (onInitializeItem == null) return;
		int realIndex = mHorizontal ? Mathf.RoundToInt(item.localPosition.x / itemSize) : Mathf.RoundToInt(item.localPosition.y / itemSize);
		onInitializeItem(item.gameObject, index, realIndex);
	}
}

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public float springStrength = 8f;
	/// <summary>
	/// Never read in this stub; NGUI's version uses it to move to the next child after a drag past
	/// this distance.
	/// </summary>
	public float nextPageThreshold;
	[NonSerialized] public SpringPanel.OnFinished onFinished;
	[NonSerialized] public OnCenterCallback onCenter;
	[NonSerialized] public GameObject mCenteredObject;
	[NonSerialized] UIScrollView mScrollView;

	public GameObject centeredObject { get { return mCenteredObject; } }

	protected void Start() { Recenter(); }

	UIScrollView scrollView
	{
		get
		{
			if (mScrollView == null)
			{
				mScrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
				if (mScrollView != null) mScrollView.centerOnChild = this;
			}
			return mScrollView;
		}
	}

	[ContextMenu("Center on child")]
	public void Recenter()
	{
		UIScrollView sv = scrollView;
		if (sv == null || sv.panel == null) return;
		Vector3[] corners = sv.panel.worldCorners;
		Vector3 panelCenter = (corners[2] + corners[0]) * 0.5f;
		float min = float.MaxValue;
		Transform closest = null;
		Transform trans = transform;
		for (int i = 0; i < trans.childCount; ++i)
		{
			Transform t = trans.GetChild(i);
			if (!t.gameObject.activeInHierarchy) continue;
			float sqr = (t.position - panelCenter).sqrMagnitude;
			if (sqr < min) { min = sqr; closest = t; }
		}
		CenterOn(closest);
	}

	public void CenterOn(Transform target)
	{
		UIScrollView sv = scrollView;
		if (target != null && sv != null && sv.panel != null)
		{
			Transform pt = sv.panel.cachedTransform;
			Vector3[] corners = sv.panel.worldCorners;
			Vector3 panelCenter = (corners[2] + corners[0]) * 0.5f;
			mCenteredObject = target.gameObject;
			Vector3 offset = pt.InverseTransformPoint(target.position) - pt.InverseTransformPoint(panelCenter);
			if (!sv.canMoveHorizontally) offset.x = 0f;
			if (!sv.canMoveVertically) offset.y = 0f;
			offset.z = 0f;
			SpringPanel.Begin(sv.panel.cachedGameObject, pt.localPosition - offset, springStrength).onFinished = onFinished;
		}
		else mCenteredObject = null;
		if (onCenter != null) onCenter(mCenteredObject);
	}
}

public class UITextList : MonoBehaviour
{
	public enum Style { Text, Chat }

	public UILabel textLabel;
	/// <summary>
	/// Not serialized in this stub, unlike NGUI, so the bar cannot be set in the Inspector.
	/// </summary>
	[NonSerialized] public UIProgressBar scrollBar;
	public Style style = Style.Text;
	public int paragraphHistory = 100;

	[NonSerialized] protected List<string> mParagraphs = new List<string>();
	[NonSerialized] protected float mScroll;

	public float scrollValue { get { return mScroll; } set { mScroll = Mathf.Clamp01(value); if (scrollBar != null) scrollBar.value = mScroll; } }
	public bool isValid { get { return textLabel != null; } }

	public void Clear() { mParagraphs.Clear(); Rebuild(); }

	public void Add(string text)
	{
		if (mParagraphs.Count >= paragraphHistory && mParagraphs.Count > 0) mParagraphs.RemoveAt(0);
		mParagraphs.Add(text);
		Rebuild();
	}

	public void Rebuild()
	{
		if (textLabel == null) textLabel = GetComponent<UILabel>();
		// Shows every kept paragraph joined by new lines; style and scrollValue change nothing
		// shown here, while NGUI's text list wraps the text to the label and shows only the lines
		// the scroll value selects.
		if (textLabel != null) textLabel.text = string.Join("\n", mParagraphs.ToArray());
	}
}
