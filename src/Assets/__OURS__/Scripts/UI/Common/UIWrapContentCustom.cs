/*
 * Extends NGUI's UIWrapContent so that a fixed pool of CreateTempleteCount template copies, rather
 * than one object per data row, is recycled through a scroll view of any length. Initialize runs
 * once from Start: it builds the pool, measures how many items fit into showCount, sets the index
 * limit and hooks the panel's clip-move event to OnMove. SetTotalItemCount is called whenever the
 * data length changes. It activates and renames enough pooled items, refreshes them, may scroll
 * the panel with ForceMovePanel, and resizes the index limit and two invisible dummy widgets that
 * stretch the content to the full list length for the scroll bar. OnMove records the panel's first
 * position as the origin for forced scrolling and skips one wrap right after SetTotalItemCount.
 */
using UnityEngine;
using System.Collections.Generic;
// ReSharper disable InconsistentNaming

// 기존 UIWrapContent 에서 세부 수정
// 1. 컨텐츠 데이터 개수 만큼 아이템을 생성하지 않는다.
// 2. 뷰어 표시 갯수 계산으로 필요한 갯수를 먼저 맞춰준다.
// 3. 원하는 갯수로 맞추려면 SetItemSize 를 호출해 조절할수도 있다.


/// <summary>
/// Have you ever wanted to be able to create a list of items that could be scrolled through endlessly (or at least seemingly endlessly)? Attach this script to a panel and it will do just that. Warning: approx. 2x slower than Grids and Tables.
/// </summary>
/// 
[AddComponentMenu("NGUI/Interaction/Wrap Content Custom")]
public class UIWrapContentCustom : UIWrapContent
{
    public GameObject Templete;
    /// <summary>
    /// Number of template copies made once in Initialize; this is the pool size and the starting
    /// limit for the index range.
    /// </summary>
    public int CreateTempleteCount = 0;
    /// <summary>
    /// Prefix for pooled item names; names end in a two-digit number so that sorting by name
    /// follows slot order.
    /// </summary>
    public string TempletePrefix = null;

    // 뷰에 보여지는 갯수
    private int showCount = 0;
    
    //외부용 스크롤 초기화 관련 플래그
    bool customSetFlag = false;
    /// <summary>
    /// Set by SetTotalItemCount when the last placed item sits before the requested count; while
    /// true, UpdateItemAll refreshes items without repositioning them.
    /// </summary>
    bool isNeedMoveItem = false;

    /// <summary>
    /// Two invisible spacer widgets: index 0 at the content origin, index 1 at the last item slot.
    /// </summary>
    GameObject[] DummyObject = new GameObject[2];

    /// <summary>
    /// Panel local position captured on the first OnMove; ForceMovePanel offsets from it.
    /// </summary>
    Vector3 savePanelPosition = Vector3.zero;
    bool isSaveInitPosition = false;
    bool isInitialize = false;

    bool UseScrollBar
    {
        get 
        {
            if (mScroll)
            {
                // A scroll bar on either axis counts; the dummies are only kept when one exists.
                return mScroll.verticalScrollBar != null || mScroll.horizontalScrollBar != null;
            }
            return false;
        }
    }

    private void Awake()
    {
    }

    protected override void Start()
    {
        // Initialize is guarded, so if it was already called from outside this does nothing.
        Initialize();
    }

    // 초기화(UIWrapContentCutom)
    protected override void OnMove(UIPanel panel)        
    {
        // Only the first move stores the panel origin; later moves keep that value.
        if (mPanel != null && !isSaveInitPosition)
        {
            isSaveInitPosition = true;
            savePanelPosition = mPanel.transform.localPosition;
        }

        // Consumes the flag set by SetTotalItemCount so that the clip move it triggers does not
        // re-wrap freshly placed items; exactly one move is skipped, then wrapping resumes.
        if( customSetFlag )
        {
            customSetFlag = false;
            return;
        }

        WrapContent();
    }

    // 리밋 인덱스 지정
    void SetLimitIndex(int count)
    {
        // Only one bound is written: horizontal indices run 0, 1, 2 to the right and vertical ones
        // 0, -1, -2 downward, so a count of 10 gives maxIndex 9 horizontally or minIndex -9
        // vertically.
        if (mHorizontal)
        {
            maxIndex = count - 1;
        }
        else
        {
            minIndex = 1 - count;
        }
    }

    int GetLastChildrenIndex()
    {
        int lastIndex = 0;


        if (mChildren != null && mChildren.Count > 0)
        {

            // Sorting a copy keeps mChildren's own order untouched; after the sort the last entry
            // is the rightmost item horizontally or the lowest one vertically.
            List<Transform> childList = new List<Transform>(mChildren);

            if (mHorizontal)
            {
                lastIndex = int.MinValue;

                childList.Sort(UIGrid.SortHorizontal);

                Transform lastItem = childList[childList.Count - 1];

                // The slot index is position divided by itemSize, so y = -300 with itemSize 100
                // gives -3; an empty list returns 0.
                lastIndex = Mathf.RoundToInt(lastItem.localPosition.x / itemSize);
            }
            else
            {
                lastIndex = int.MaxValue;

                childList.Sort(UIGrid.SortVertical);

                Transform lastItem = childList[childList.Count - 1];

                lastIndex = Mathf.RoundToInt(lastItem.localPosition.y / itemSize);

            }
        }

        return lastIndex;
    }

    // 뷰어 표시 갯수 계산
    public void Initialize()
    {
        if (isInitialize)
            return;

        //항상 켜짐.
        hideInactive = true;

        //UIWrapContent
        cullContent = true;

        // CacheScrollView fills mPanel and mScroll, which the view measurement and the onClipMove
        // hook below read.
        CacheScrollView();

        CreateTemplete();

        // 목록 개수 제한
        SetLimitIndex(CreateTempleteCount);

        if (mPanel != null)
        {
            // 패널의 뷰영역 가져옴
            var corners = mPanel.worldCorners;
            // Corners are moved into this transform's space, then measured along the diagonal from
            // corner 0 to corner 2, so width and height both add in: a 300 by 400 view gives 500
            // units, and with itemSize 100 showCount becomes 5.
            for (int i = 0; i < 4; ++i)
            {
                var v = corners[i];
                v = mTrans.InverseTransformPoint(v);
                corners[i] = v;
            }

            //스크롤 뷰 볼륨에서 보여지는 목록갯수 체크
            showCount = Mathf.FloorToInt(Vector3.Magnitude(corners[2] - corners[0]) / itemSize);
        }
    
        CheckDummy();
    
        // Dummies are first placed for the pool size; SetTotalItemCount moves them to the real
        // count later.
        RepositionDummy(CreateTempleteCount);

		SortAlphabetically();

		// 스크롤 내용 갱신 아이템(목록) 갯수 만큼
		WrapContent();
        
        //패널에 OnMove 이벤트 추가
        if (mScroll != null)
            mScroll.GetComponent<UIPanel>().onClipMove = OnMove;
    
        mFirstTime = false;
        isInitialize = true;
    }

    // 외부 호출용 스크롤 개체 갯수 지정
    public void SetTotalItemCount(int totalCount)
    {
        // 초기화 이전에 호출된 경우 무시
        if (!isInitialize)
            return;

        // 뷰어 갯수 계산후 스크롤뷰 내용이 바뀌어서 호출하는 곳 이후 호출되는 OnMove 에서 대한 플래그
        customSetFlag = true;


        //현재 배치된 자식카드 개수 
        int childrenCount = Mathf.Abs(GetLastChildrenIndex())+1;

        // childrenCount comes from the last item's slot, not from mChildren.Count: a last item at
        // slot -3 means four slots are in use.
        isNeedMoveItem = childrenCount < totalCount;

        // When the pool is big enough, every child is renamed 01, 02 and so on in hierarchy order
        // and hidden, then only the first totalCount are shown and taken as mChildren; a pool of 8
        // with a total of 5 shows five items and leaves three hidden.
        if (totalCount <= mTrans.childCount)
        {
            for (int i = 0; i < mTrans.childCount; ++i)
            {
                mTrans.GetChild(i).name = TempleteItemName(i + 1);   
                NGUITools.SetActive(mTrans.GetChild(i).gameObject, false);
            }
            // 켜지는 템플릿들이 있다면 아이템 위치 변경             
            mChildren.Clear();
            for (int i = 0; i < totalCount; ++i)
            {
                Transform t = mTrans.GetChild(i);
                NGUITools.SetActive(t.gameObject, true);
                mChildren.Add(t);
            }
            
            // 엑셀 데이터 순서대로 보여지게함.
            mChildren.Sort(UIGrid.SortByName);

            // 아이템 변경으로 인한 갱신사항
            UpdateItemAll();            
        }
        else if (totalCount > mTrans.childCount)
        {
            // When the data outgrows the pool, all pooled items are used and UpdateItemAll gets
            // the surplus as startIndex; a pool of 8 with 20 rows gives 12, which shifts the
            // layout by 12 slots unless isNeedMoveItem keeps the positions as they are.
            mChildren.Clear();
            for (int i=0; i<mTrans.childCount; ++i)
            {
                Transform t = mTrans.GetChild(i);
                NGUITools.SetActive(t.gameObject, true);
                mChildren.Add(t);
            }

            UpdateItemAll((totalCount-mTrans.childCount));
        }

        // 카드 사라짐 현상 임시 처리
        if (IsAreaOut())
        {
            // If at most one item is inside the view after the change, the panel is scrolled so
            // that the last row, totalCount - 1, comes into view.
            ForceMovePanel(totalCount-1);
        }

        // Dummies and the index limit are resized after the items, so the scroll range matches the
        // new count.
        CheckDummy();
        SetLimitIndex(totalCount);
        RepositionDummy(totalCount);

        // 스크롤뷰 update
        if ((bool)mScroll && UseScrollBar)
        {
            UIProgressBar bar = null;

            if (mHorizontal)
            {
                bar = mScroll.horizontalScrollBar;
            }
            else
            {
                bar = mScroll.verticalScrollBar;
            }

            // ForceUpdate makes the bar reflect the new content size right away.
            if ((bool)bar)
                bar.ForceUpdate();
        }
    }

    public void Renew()
    {
        // Re-runs UpdateItem on every current item in list order without moving any of them,
        // refreshing content in place.
        for (int i = 0, imax = mChildren.Count; i < imax; ++i)
        {
            Transform t = mChildren[i];
            UpdateItem(t, i);
        }
    }

    // 현재 스크롤을 처음 위치로 이동
    public void ForceReset()
    {
        if(isInitialize)
        {
            // Scrolls to the start and lays the items back at slots 0, 1, 2 and onward from the
            // origin.
            ForceMovePanel(0);

            for (int i = 0, imax = mChildren.Count; i < imax; ++i)
            {
                Transform t = mChildren[i];
                t.localPosition = mHorizontal ? new Vector3(i * itemSize, 0.0f, 0.0f) : new Vector3(0.0f, -i * itemSize, 0.0f);
            }
        }
    }

    public void SetActiveAllChild(bool sw)
    {
        if (mTrans == null)
        {
            return;
        }

        // Walks every child of this transform, including hidden pool items, not only mChildren.
        for (int i = 0; i < mTrans.childCount; ++i)
        {
            mTrans.GetChild(i).gameObject.SetActive(sw);
        }
    }

    void ForceMovePanel(int targetItemOrder)
    {
        // Puts the target row at the bottom of the visible window: with showCount 5, a target of
        // 12 becomes 8, while any target below 5 scrolls to the top.
        if( targetItemOrder < showCount )
            targetItemOrder = 0;
        else
            targetItemOrder -= (showCount - 1);


        if (mHorizontal)
        {
            Vector3 panelLocalPosition = mPanel.transform.localPosition;
            // Panel position and clipOffset move by equal and opposite amounts from the saved
            // origin, so the clip area stays fixed on screen while the content shifts; horizontal
            // content moves left and vertical content moves up.
            panelLocalPosition.x = savePanelPosition.x - targetItemOrder * itemSize;
            mPanel.transform.localPosition = panelLocalPosition;

            Vector2 clipOffset = mPanel.clipOffset;
            clipOffset.x = -savePanelPosition.x + targetItemOrder * itemSize;
            mPanel.clipOffset = clipOffset;
        }
        else
        {
            Vector3 panelLocalPosition = mPanel.transform.localPosition;
            panelLocalPosition.y = savePanelPosition.y + targetItemOrder * itemSize;
            mPanel.transform.localPosition = panelLocalPosition;

            Vector2 clipOffset = mPanel.clipOffset;
            clipOffset.y = -savePanelPosition.y - targetItemOrder * itemSize;
            mPanel.clipOffset = clipOffset;
        }
    }

    bool IsAreaOut()
    {
        int cnt = -1;
        // 뷰어영역
        var corners = mPanel.worldCorners;
        for (int i = 0; i < 4; ++i)
        {
            var v = corners[i];
            v = mTrans.InverseTransformPoint(v);
            corners[i] = v;
        }

        // 뷰어 영역 차단선
        var center = Vector3.Lerp(corners[0], corners[2], 0.5f);
        // An item counts as inside when its offset from the view centre along the scroll axis is
        // within 0.6 of the view diagonal.
        float cornerSize = Vector3.Magnitude(corners[2] - corners[0])*0.6f;

        if( mHorizontal )
        {
            for (int i = 0, imax = mChildren.Count; i < imax; ++i)
            {
                Transform t = mChildren[i];

                float xVal = t.localPosition.x - center.x;

                if( xVal < -cornerSize )
                    continue;
                if( xVal > cornerSize )
                    continue;

                cnt++;
            }
        }
        else
        {
            for (int i = 0, imax = mChildren.Count; i < imax; ++i)
            {
                Transform t = mChildren[i];

                float yVal = t.localPosition.y - center.y;

                if( yVal < -cornerSize )
                    continue;
                if( yVal > cornerSize )
                    continue;

                cnt++;
            }
        }

        // cnt starts at -1, so this returns true when zero or one item lies inside the band.
        return cnt <= 0;
    }

    void UpdateItemAll(int startIndex = 0)
    {
        for (int i = 0, imax = mChildren.Count; i < imax; ++i)
        {
            Transform t = mChildren[i];

            // Items go to slot i + startIndex; when isNeedMoveItem is set, positions are kept and
            // only the content is refreshed.
            if (!isNeedMoveItem)
                t.localPosition = mHorizontal ? new Vector3((i + startIndex) * itemSize, 0.0f, 0.0f) : new Vector3(0.0f, -(i + startIndex) * itemSize, 0.0f);

            UpdateItem(t, i);
        }
    }


    void CheckDummy()
    {
        // 필요하면 생성 아니면 파괴
        if (mPanel && UseScrollBar)
        {
            for (int i = 0; i < DummyObject.Length; i++)
            {
                if (DummyObject[i] != null)
                    continue;

                // Each dummy is a fully transparent itemSize square texture under the panel, so it
                // adds to the content bounds without being visible.
                DummyObject[i] = new GameObject();
                DummyObject[i].transform.parent = mPanel.transform;
                DummyObject[i].transform.localScale = Vector3.one;
                DummyObject[i].transform.localPosition = Vector3.zero;

                UITexture uTexture = DummyObject[i].AddComponent<UITexture>();
                uTexture.alpha = 0;
                uTexture.width = uTexture.height = itemSize;
                uTexture.mainTexture = new Texture2D(itemSize, itemSize);
            }

            DummyObject[0].name = "DummyTop";
            DummyObject[1].name = "DummyBottom";
        }
        else
        {
            // Without a scroll bar the dummies are destroyed.
            for (int i = 0; i < DummyObject.Length; i++)
            {
                if (DummyObject[i] != null)
                    Destroy(DummyObject[i]);
            }
        }
    }

    void RepositionDummy(int totlaCount)
    {
        if (DummyObject[1] != null)
        {
            if (mHorizontal)
            {
                // The bottom dummy goes to the last item slot: 10 rows with itemSize 100 puts it
                // at 900 horizontally or -900 vertically.
                DummyObject[1].transform.localPosition = new Vector3(itemSize * (totlaCount-1), 0);
            }                
            else
            {
                DummyObject[1].transform.localPosition = new Vector3(0, -1 * itemSize * (totlaCount-1));
            }                
        }        
    }
    
    string TempleteItemName(int index)
    {
        // Two-digit padding, so index 3 with prefix Item gives Item03.
        return string.Format("{0}{1:00}", TempletePrefix, index);
    }

    void CreateTemplete()
    {
        for (int i = 0; i < CreateTempleteCount; ++i)
        {
            // Copies are placed in consecutive slots from the origin and named from 01, so name
            // order equals slot order.
            GameObject go = Instantiate(Templete);
            go.SetActive(true);
            go.transform.parent = mTrans;
            go.transform.localScale = Templete.transform.localScale;            
            go.transform.localPosition = mHorizontal ? new Vector3(i * itemSize, 0.0f, 0.0f) : new Vector3(0.0f, -i * itemSize, 0.0f);
            go.name = TempleteItemName(i+1);
        }
    }
}
