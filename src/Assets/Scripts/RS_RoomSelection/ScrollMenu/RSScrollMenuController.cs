/*
 * Runs the room-selection carousel on top of ScrollMenuController. The constructor subscribes to
 * stage-list and race-event notifications, and Init adds an active cross-promotion table before
 * the base builds one card per table. ShowView(enterType) scrolls to a room chosen from how the
 * player arrived, and showing also requests the stage event list. Incoming stage lists lock cards
 * against the highest affordable room and refresh player counts. Race-mode and cross-promotion
 * card updates are applied only while the controller is active.
 */
using System.Collections.Generic;
using UnityEngine;
using LordeTec;

public class RSScrollMenuController : ScrollMenuController
{
	public RSScrollMenuVP RSScrollMenuVP;

	private MainLobbyModel mainLobbyData;
	private CrossPromotionModel crossPromotionData;
    /// <summary>
    /// Bounds for the top-down table scans. As initialised, both are 0, so the scans only examine
    /// table index 0 unless they are changed elsewhere.
    /// </summary>
    protected int TopIndex = 0;
    protected int LowIndex = 0;

	private const float AnimationDuration = 0.2f;
	private const int ChildsInvolved = 2;
	private const float IncreScale = 0.45f;

	private Vector3 increasedScale = new Vector3(IncreScale, IncreScale, 0.0f);

    /// <summary>
    /// Shared by SetScroll and GetStandardGoldRoom, and cleared at the start of each use.
    /// </summary>
    private List<BS_GAMETABLE> roomTableBuffer = new List<BS_GAMETABLE>();

	public RSScrollMenuController(RSScrollMenuVP VP) : base(VP)
	{
        ReferenceManager.StageListData += UpdateOnlinePlayers;
        ReferenceManager.RaceEventData += RaceModeCheck;

		this.RSScrollMenuVP = VP;
		this.RSScrollMenuVP.Init();

		mainLobbyData = UIModelManager.MainLobbyModel;
		crossPromotionData = UIModelManager.CrossPromotionModel;
	}

	protected override void Init()
	{
		this.RSScrollMenuVP.ScaleOnCenter.scaleIncreaseBy = increasedScale;
		this.RSScrollMenuVP.ScaleOnCenter.childsInvolved = ChildsInvolved;

		// Must run before base.Init, because CreateRooms builds cards from GameTableList. The
		// Contains check keeps the table from being added twice.
		if (crossPromotionData.CrossPromotionActive && !GameTableList.Contains(crossPromotionData.CrossPromotionTable))
			GameTableList.Add(crossPromotionData.CrossPromotionTable);

        base.Init();
	}

    public override void Unsubscribe()
    {
        ReferenceManager.StageListData -= UpdateOnlinePlayers;
        ReferenceManager.RaceEventData -= RaceModeCheck;

        base.Unsubscribe();
    }

	public void ShowView(EnterType enterType)
	{
        // Scrolling first places the target card before the view is shown.
        SetScroll(enterType);
		ShowView();
	}

	public override void ShowView()
	{
        MonoSingleton<NetworkSession>.Instant.On_rq_stage_event_list();
		base.ShowView();
	}

	public override void HideView()
	{
		base.HideView();
	}

	protected override void InitData()
	{
		// Race and cross-promotion card states are refreshed before the base data setup runs.
		RaceModeCheck();
		CrossPromotionCheck();

		base.InitData();
	}

	protected override void ResetData()
	{
		RoomMenuReturnToFrontSide();

		base.ResetData();
	}

	protected override void MoveInAnimation()
	{
		TweenUtils.Set(this.RSScrollMenuVP.PositionAnimation, this.RSScrollMenuVP.OutsidePos, this.RSScrollMenuVP.InsidePos, AnimationDuration, UITweener.Method.EaseInOut);
		// The final true makes the callback one-shot, so repeated shows do not stack AfterMoveIn
		// handlers.
		EventDelegate.Add(this.RSScrollMenuVP.PositionAnimation.onFinished, AfterMoveIn, true);
		base.MoveInAnimation();
	}

	protected virtual void AfterMoveIn()
	{
	}

	protected virtual void AfterMoveOut()
	{
		this.RSScrollMenuVP.Hide();
	}

	protected override void MoveOutAnimation()
	{
		TweenUtils.Set(this.RSScrollMenuVP.PositionAnimation, this.RSScrollMenuVP.InsidePos, this.RSScrollMenuVP.OutsidePos, AnimationDuration, UITweener.Method.EaseInOut);
		EventDelegate.Add(this.RSScrollMenuVP.PositionAnimation.onFinished, AfterMoveOut, true);
		base.MoveOutAnimation();
	}

    // 게임 종료시 scroll position 설정
    private void SetScroll(EnterType enterType)
	{
		// When returning from matching during a race, the carousel scrolls only if the current
		// room is the event stage, and then to its original room; otherwise it stays put. Without
		// a race, it scrolls straight to the current room.
		switch (enterType)
		{
			case EnterType.MatchingMenu:
				if (mainLobbyData.IsRaceModeEventActive)
				{
                    if(GlobalGameData.Instant.CurrentRoomIndex == mainLobbyData.RaceModeData.TargetStageIndex)
                    {
                        SetScrollToItem(mainLobbyData.RaceModeData.OriginialStageIndex);
                    }
				}
				else
				{
					SetScrollToItem(GlobalGameData.Instant.CurrentRoomIndex);
				}
				break;
			case EnterType.MainLobby:
				// The list runs from TopIndex down to LowIndex, skipping missing tables. It finds
				// the first affordable room that is not a service room and scrolls one entry
				// further down the list, or to that room if it is last. For example, with buffer
				// 5,4,3,2,1 and room 3 the first affordable one, it scrolls to 2. If none is
				// affordable, it does not scroll.
				roomTableBuffer.Clear();
				for (int i = TopIndex; i >= LowIndex; i--)
				{
					var gameTableData = TableUtil.gameTable(i);
					if(gameTableData == null)
						continue;
					roomTableBuffer.Add(gameTableData);
				}

				for (int i = 0; i < roomTableBuffer.Count; i++)
				{
					var target = roomTableBuffer[i];
					if (target.game_RoomEntranceMoney <= NetData.Instant.AccountProfile.money.Coin &&
						!target.game_ServiceType)
					{
						if (i < roomTableBuffer.Count - 1)
						{
							SetScrollToItem(roomTableBuffer[i + 1].index);

						}
						else
						{
							SetScrollToItem(target.index);
						}
						break;
					}
				}
				break;
		}
	}

    /// <summary>
    /// Finds the card's offset from the panel centre in panel-local space and shifts ScrollMenu and
    /// clipOffset by the opposite x, so the card lands centred. The y position is forced to 0. The
    /// index must be a key in roomMenuByIndex.
    /// </summary>
    private void SetScrollToItem(int i)
    {
        Vector3[] tempPanelWorldCorners = RSScrollMenuVP.ScrollMenuPanel.worldCorners;

        Transform cachedTransform = RSScrollMenuVP.ScrollMenuPanel.cachedTransform;

        Vector3 targetPos = cachedTransform.InverseTransformPoint(roomMenuByIndex[i].gameObject.transform.position)
            - cachedTransform.InverseTransformPoint((tempPanelWorldCorners[2] + tempPanelWorldCorners[0]) * 0.5f);
        Vector3 targetPos_ = cachedTransform.localPosition - targetPos;

        RSScrollMenuVP.ScrollMenu.localPosition = new Vector3(targetPos_.x, 0.0f, 0.0f);
        RSScrollMenuVP.ScrollMenuPanel.clipOffset = new Vector3(-targetPos_.x, 0.0f, 0.0f);

        GameInfoUI.Instant.UpdateInfo(i);
    }

    private void UpdateOnlinePlayers(rs_stage_list Data)
    {
        // Counts are written only for room keys other than 0. Each room index, and during a race
        // the target stage, must appear in Data.stageIndex for the lookups to succeed.
        if (!IsActive)
        {
            // active 값 변경시 차이가 없으면 업데이트 되지 않는 문제로 인해 setActive 사용x
            // IsActive(=enable) 상태 일 때만 변경
            return;
        }
        LockRooms();
		int onlinePlayers;
#region PlayerCount
        foreach (int i in roomMenuByIndex.Keys)
        {
			if (i == 0)
				continue;

			if (mainLobbyData.IsRaceModeEventActive && mainLobbyData.RaceModeData.OriginialStageIndex == i)
			{
				// The race's original room shows its own count plus the event stage's count.
				onlinePlayers = Data.userCount[Data.stageIndex.IndexOf(mainLobbyData.RaceModeData.TargetStageIndex)] + Data.userCount[Data.stageIndex.IndexOf(i)];
			}
			else
			{
				onlinePlayers = Data.userCount[Data.stageIndex.IndexOf(i)];
			}

            ((RoomMenuNormalVP)roomMenuByIndex[i]).OnlinePlayersLabel.text = onlinePlayers.ToString();
        }
#endregion
    }

    /// <summary>
    /// Position of a table in GameTableList by its table index, or -1 if it is not listed.
    /// </summary>
    private int GetRoomArrayIndex(int tableIndex)
    {
        for (int i = 0; i < GameTableList.Count; i++)
        {
            if (GameTableList[i].index == tableIndex)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Each card receives the standard room index and its list distance from that room: standard
    /// position minus card position, positive for cards listed before it.
    /// </summary>
    private void LockRooms()
    {
        int gsIndex = GetStandardGoldRoom();
        int gsArrayIndex = GetRoomArrayIndex(gsIndex);

        foreach (var roomMenu in roomMenuByIndex)
        {
			int currTableArrayIndex = GetRoomArrayIndex(roomMenu.Key);

			((RoomMenuNormalVP)roomMenu.Value).LockRoom(gsIndex, gsArrayIndex - currTableArrayIndex);
		}
    }
    // 소지금에 따른 알맞는 최고 방번호 반환
    private int GetStandardGoldRoom()
    {
        // With no coins (zero or less), LowIndex+1 is returned without scanning. Otherwise it
        // returns the first affordable non-service room scanning downward from TopIndex, or 0 if
        // none qualifies.
        if (NetData.Instant.AccountProfile.money.Coin <= 0)
        {
            return LowIndex + 1;
        }
        roomTableBuffer.Clear();
        for (int i = TopIndex; i >= LowIndex; i--)
        {
            var gameTableData = TableUtil.gameTable(i);
            if (gameTableData == null)
                continue;
            roomTableBuffer.Add(gameTableData);
        }
        for (int i = 0; i < roomTableBuffer.Count; i++)
        {
            var target = roomTableBuffer[i];
            if (target.game_RoomEntranceMoney <= NetData.Instant.AccountProfile.money.Coin &&
                !target.game_ServiceType)
            {
                return target.index;
            }
        }
        return 0;
    }

    private void RaceModeCheck()
	{
		if (!IsActive)
		{
			// active 값 변경시 차이가 없으면 업데이트 되지 않는 문제로 인해 setActive 사용x
			// IsActive(=enable) 상태 일 때만 변경
			return;
		}
		// Cards recheck race state only when the race's original room has a card. Every card is
		// cast to RoomMenuNormalVP.
		if (roomMenuByIndex.ContainsKey(mainLobbyData.RaceModeData.OriginialStageIndex))
		{
			foreach (RoomMenuVP roomMenu in roomMenuByIndex.Values)
			{
				((RoomMenuNormalVP)roomMenu).RaceModeCheck();
			}
		}
	}

	private void CrossPromotionCheck()
	{
		if (!IsActive)
		{
			// active 값 변경시 차이가 없으면 업데이트 되지 않는 문제로 인해 setActive 사용x
			// IsActive(=enable) 상태 일 때만 변경
			return;
		}
		// Key 0 is the card whose cross-promotion state is refreshed.
		if (roomMenuByIndex.ContainsKey(0))
		{
			((RoomMenuNormalVP)roomMenuByIndex[0]).UpdateCrossPromotion();
		}
	}


	private void RoomMenuReturnToFrontSide()
	{
		// If the centred card is showing its back side, it plays the return animation so it faces
		// front again after a reset.
		if (RSScrollMenuVP.CenterOnChild.mCenteredObject == null)
			return;

		var targetRoomMenuVP = RSScrollMenuVP.CenterOnChild.mCenteredObject.GetComponent<RoomMenuNormalVP>();

		if (targetRoomMenuVP == null)
			return;

		if (targetRoomMenuVP.Back.activeSelf)
		{
			targetRoomMenuVP.ReturnAnimation();
		}
	}
}
