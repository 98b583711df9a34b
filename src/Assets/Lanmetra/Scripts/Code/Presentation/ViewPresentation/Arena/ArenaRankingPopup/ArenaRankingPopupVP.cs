/*
 * Shows the arena ranking popup: one tab per arena, a remaining-time line, the ranked list and the
 * player's own card. Picking a tab sends two rank list requests for that arena and one arena info
 * request. While the popup is shown, Net_rs_arena_rank_list takes the responses. It fills the own
 * card directly when start is -1, and otherwise raises GridResetEvent so the controller
 * repopulates the list. Update refreshes the time text and pins the own card to its fixed position
 * every frame.
 */
using UnityEngine;
using System;
using LordeTec;

/// <summary>
/// Arena ranking popup vp.
/// </summary>
public class ArenaRankingPopupVP : WrapContentVP
{
	
	#region Top UI Item
	[Header("Top UI")]
	public UILabel currArenaTitle;      //현재 진행 중인 아레나 타이틀
	public UILabel remainTimeLabel;     //아레나 시간 라벨
	public UILabel arenaInfoTitleLabel;   //아레나 정보 타이틀 라벨 (날짜별 정보)
	public UILabel arenaDayLabel;           //당일의 시즌 [몇월 몇일]을 나타내는 부분
	public UILabel arenaRankingLabel;       //아레나 내 랭킹 라벨
	public UISprite rewardBoxImg;           //1, 2차 아레나시에만 변경됨 , 군중 미션 Reward 아이콘
	public UILabel noticeLabel;             //데이터 없을 시 공지할 라벨
	#endregion
	
	[Header("View Presentation")]
	public ArenaBattleMenuVP arenaVP;//본 UI에 리스트 정보 제공
	
	#region Ranking Item
	[Header("Scroll View Grid Items")]
	public Transform[] GridItem;//(Wrap안에 Grid품음)
	#endregion
	[Header("My Rank Card Pos")]
	public Transform MyRankCardTransform;//내 카드 포지션
	[HideInInspector]
	public Transform myRankCardShadowTransform;//내 카드 그림자 카드 포지션
	[HideInInspector]
	public ArenaStatus Tapstatu;//탭상태 설정
	
	[HideInInspector]
	public bool updateMyRankCard = false;
	public delegate void _GridResetEvent();//wrapcontent 리셋 타이밍을 위한 델리게이트
    /// <summary>
    /// Raised for each list response whose start is not -1; ArenaRankingPopupController subscribes
    /// its PopulateData here.
    /// </summary>
    public event _GridResetEvent GridResetEvent;
	
	const float X = 743.2f;//카드 x
	const float Y = -560.5f;//카드 y
	private Vector2 defaultMyCardPos;//내 카드 Vector

    [Header("Tap Menu")]
    public Transform[] TapMenu = new Transform[3];//탭 메뉴
	
	Vector3 temp;//스크롤 뷰 위치 임시 값
	void Start () {
	
		string tab1 = Localization.Get("22030206");//임펄스 아레나
		string tab2 = Localization.Get("22030207");//오버드라이브 아레나
		string tab3 = Localization.Get("22030208");//글로벌 챔피언십
		
		currArenaTitle.text = Localization.Get("22030351");
		TapMenu[0].FindChild("title").GetComponent<UILabel>().text = tab1;
		TapMenu[0].FindChild("Select/title").GetComponent<UILabel>().text = tab1;
		 
		TapMenu[1].FindChild("title").GetComponent<UILabel>().text = tab2;
		TapMenu[1].FindChild("Select/title").GetComponent<UILabel>().text = tab2;
		 
		TapMenu[2].FindChild("title").GetComponent<UILabel>().text = tab3;
		TapMenu[2].FindChild("Select/title").GetComponent<UILabel>().text = tab3;
	}
	void Update ()
	{
		// While an arena runs, the text counts down clientTime, or shows the season-end text once
		// clientTime reaches zero. In the Arena2 and Arena3 ready states it formats the negated
		// myInfo.elapsedOpenTime, so -3600 is passed to ParseTime as 3600.
		if(arenaVP.currStatus != ArenaStatus.Out_Of_Season && arenaVP.currStatus != ArenaStatus.Arena2_Ready && arenaVP.currStatus != ArenaStatus.Arena3_Ready)
		{
			if(arenaVP.clientTime <= 0)
				remainTimeLabel.text = Localization.Get("22030231");//시즌 종료
			else                    //진행될때는 카운트다운
				remainTimeLabel.text = string.Format(Localization.Get("22030236"),GeneralUtils.ParseTime(arenaVP.clientTime));
		}
		else if (arenaVP.currStatus == ArenaStatus.Arena2_Ready || arenaVP.currStatus == ArenaStatus.Arena3_Ready)
		{
			remainTimeLabel.text = string.Format(Localization.Get("22030253"),GeneralUtils.ParseTime(-arenaVP.myInfo.elapsedOpenTime));
		}
		else
		{
			remainTimeLabel.text = Localization.Get("22030231");//시즌 종료
		}
		
		//내 카드 포지션 세팅
		if(MyRankCardTransform.gameObject.activeSelf)
			MyRankCardTransform.localPosition = DefaultMyCardPos();
	}
	public override void Show ()
	{
		base.Show ();
		
		// Ranking responses are handled only while the popup is shown; Hide removes the handler
		// again.
		NetworkSession.Instant.Event.rs_arena_rank_list_event += Net_rs_arena_rank_list;
	}
	
	public override void Hide ()
	{
		base.Hide ();
		
		NetworkSession.Instant.Event.rs_arena_rank_list_event -= Net_rs_arena_rank_list;
	}
	
	public void ToggleArenaTap (UIToggle toggle)
	{
		if (toggle.value)				//선택할때만 작동
		{
			GeneralUtils.StopIfMoving(ScrollView);			//실행 중 이였으면 강제로 취소시킴
			ResetToTop();			//시작지점으로 WrapContent가 리셋됨
			
			// Toggle objects must carry the tab number after their first underscore. For example,
			// a name ending in _2 gives 2, which is cast to ArenaStatus for both Tapstatu and the
			// switch. A name with no underscore or a non-numeric part throws here.
			int name = int.Parse(toggle.name.Split('_')[1]);					//명명 규칙에 따른 탭 번호
			Tapstatu = (ArenaStatus)name;						//탭 상태 설정
			
			switch((ArenaStatus)name)
			{
				case ArenaStatus.Arena1:		//임펄스 아레나
					// The first call passes 0 and 51 and the second passes -1.
					// Net_rs_arena_rank_list fills the own card only for responses whose start is
					// -1, and treats all other responses as list data.
					NetworkSession.Instant.On_rq_arena_rank_list(1,0,51);
					NetworkSession.Instant.On_rq_arena_rank_list(1,-1,1);
					rewardBoxImg.spriteName = "arena_rewardbox1"; 
					break;
				
				case ArenaStatus.Arena2:		//오버 드라이브 아레나
					NetworkSession.Instant.On_rq_arena_rank_list(2,0,51);
					NetworkSession.Instant.On_rq_arena_rank_list(2,-1,0);
					rewardBoxImg.spriteName = "arena_rewardbox2"; 
					break;
				
				case ArenaStatus.Arena3:		//글로벌 챔피언 쉽
					NetworkSession.Instant.On_rq_arena_rank_list(3,0,51); 
					NetworkSession.Instant.On_rq_arena_rank_list(3,-1,0);
					rewardBoxImg.spriteName = "arena_rewardbox3"; 
					break;
			}
			
			NetworkSession.Instant.On_rq_arena_info();
		}
	}
	/// <summary>
	/// Inits the setting tap menu.
	/// </summary>
	public void InitSettingTapMenu()
	{
		int i = 0;
		for( i = 0; i<TapMenu.Length; i++)
		{
			// optionCanBeNone is raised only while clearing, which lets a toggle in a group be set
			// to false even when it is the active one. It is lowered again so that one tab stays
			// selected afterwards.
			TapMenu[i].GetComponent<UIToggle>().optionCanBeNone = true;
			TapMenu[i].GetComponent<UIToggle>().value = false;
			TapMenu[i].GetComponent<UIToggle>().optionCanBeNone = false;
		}
		
		// Order matters here. The tabs are cleared first, then OnOff_Toggle_Menu enables and
		// selects the tabs for the current status, and then SettingTapMenu updates the date label
		// and grid items.
		OnOff_Toggle_Menu();
		SettingTapMenu();
	}
	
	/// <summary>
	/// Settings the tap menu.
	/// </summary>
	public void SettingTapMenu()
	{
		// openTime is read as seconds after 1970-01-01. For example, 86400 gives January 2, and
		// the label is filled with 1.2.
		System.DateTime timeReSult = new System.DateTime(1970, 1, 1).AddSeconds(arenaVP.myInfo.openTime);
		arenaDayLabel.text = string.Format(Localization.Get("22030233"),
			string.Format("{0}.{1}", 
			timeReSult.Month, timeReSult.Day));
		
		//내부 Setting
		if(arenaVP.rankList.arenaRank.Count < GridItem.Length)		
		{
			int rankCount = arenaVP.rankList.arenaRank.Count;
			
			for(int i=0; i < GridItem.Length; i++)
			{
				if(i < rankCount)
					GridItem[i].gameObject.SetActive(true);
				else
					GridItem[i].gameObject.SetActive(false);
			}
		}
		else
		{
			for(int j=0; j < GridItem.Length; j++)
			{
				GridItem[j].gameObject.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Ons the off_ toggle_ menu.
	/// </summary>
	void OnOff_Toggle_Menu()
	{
		// Out of season, all tabs are enabled and the last one is selected. Arena2_Ready shows the
		// first two tabs and selects the second. Arena3_Ready shows all three and selects the
		// third.
		if(arenaVP.currStatus == ArenaStatus.Out_Of_Season)
		{
			int i = 0;
			for(i = 0; i < TapMenu.Length; i++)
			{
				TapMenu[i].gameObject.SetActive(true);
			}
			TapMenu[TapMenu.Length-1].GetComponent<UIToggle>().value = true;
		}
		else if(arenaVP.currStatus == ArenaStatus.Arena2_Ready)
		{
			TapMenu[0].gameObject.SetActive(true);
			TapMenu[1].gameObject.SetActive(true);
			TapMenu[2].gameObject.SetActive(false);
			TapMenu[1].GetComponent<UIToggle>().value = true;
		}
		else if(arenaVP.currStatus == ArenaStatus.Arena3_Ready)
		{
			TapMenu[0].gameObject.SetActive(true);
			TapMenu[1].gameObject.SetActive(true);
			TapMenu[2].gameObject.SetActive(true);
			TapMenu[2].GetComponent<UIToggle>().value = true;
		}
		else
		{
			// Any other status is used as a tab count. If currStatus converts to 2, tabs 0 and 1
			// are active and tab 1 is selected. The status must convert to a value from 1 to
			// TapMenu.Length, or the selection index falls outside the array.
			for(int i = 0 ; i < TapMenu.Length ; i++)
			{
				if(i < (int)arenaVP.currStatus)
					TapMenu[i].gameObject.SetActive(true);
				else
					TapMenu[i].gameObject.SetActive(false);
			}
			
			if(TapMenu.Length > 1)
				TapMenu[(int)arenaVP.currStatus-1].GetComponent<UIToggle>().value = true;
			else
				TapMenu[0].GetComponent<UIToggle>().value = true;
		}
	}
	
	public void Net_rs_arena_rank_list(rs_arena_rank_list Protocol)
	{
		if(Protocol.start == -1)
		{
			Profile accountProfile = NetData.Instant.AccountProfile;
			
			if(Protocol.arenaRank.Count != 0)
			{
				// A negative own rank and a rank of 0 each get their own fixed text, while a
				// positive rank shows both the rank and a percentage.
				if(Protocol.arenaRank[0] < 0)
				{
					MyRankCardTransform.GetComponent<ArenaCardVP>().playerRanking.text = Localization.Get("22030240");
					arenaRankingLabel.text = Localization.Get("22030240");
				}
				else if(Protocol.arenaRank[0] == 0)
				{
					MyRankCardTransform.GetComponent<ArenaCardVP>().playerRanking.text = Localization.Get("22030237");
					arenaRankingLabel.text = Localization.Get("22030237");
				}
				else
				{
					MyRankCardTransform.GetComponent<ArenaCardVP>().playerRanking.text = string.Format(Localization.Get("22000572"),Protocol.arenaRank[0]);
					
					// arenaRankRate is divided by 10 with integer division and then raised to at
					// least 1. So 235 gives 23, and 7 gives 0, which becomes 1.
					int percent = Protocol.arenaRankRate[0]/10;
					
					if(percent <= 1)
					{
						percent = 1;
					}
					arenaRankingLabel.text = string.Format(Localization.Get("22030239"),Protocol.arenaRank[0],percent.ToString());
				}
				
				MyRankCardTransform.GetComponent<ArenaCardVP>().playerScore.text = Protocol.arenaScore[0].ToString();
			}
			else
			{
				
				// An empty response shows the rank-0 text with a score of 0.
				MyRankCardTransform.GetComponent<ArenaCardVP>().playerRanking.text = Localization.Get("22030237");
				MyRankCardTransform.GetComponent<ArenaCardVP>().playerScore.text = "0";
				arenaRankingLabel.text = Localization.Get("22030237");
			}
			
			// Picture, level, grade, title, location and name come from the local account profile,
			// not from the response.
			NetData.Instant.GetMyMainPicture(MyRankCardTransform.GetComponent<ArenaCardVP>().playerImg);
			MyRankCardTransform.GetComponent<ArenaCardVP>().playerLv.text = accountProfile.account.lv.ToString();
			MyRankCardTransform.GetComponent<ArenaCardVP>().playerLvImg.spriteName = GeneralUtils.GradeSprite(accountProfile.account.grade); //Grade 1~6
			MyRankCardTransform.GetComponent<ArenaCardVP>().playerRank.text = TableUtil.lvlTable(accountProfile.account.lv).lvl_Title;
			MyRankCardTransform.GetComponent<ArenaCardVP>().playerLocation.text = GeneralUtils.ProcessLocation(accountProfile.account.location);
			MyRankCardTransform.GetComponent<ArenaCardVP>().playerName.text = accountProfile.account.nickName;
		}
		
		else
		{
			// Repopulates the list through the subscribed controller, then updates grid item
			// visibility for the new row count.
			if(GridResetEvent != null)
				GridResetEvent();
			
			SettingTapMenu();
		}
	}
	
	/// <summary>
	/// Defaults the my card position.
	/// </summary>
	/// <returns>The my card position.</returns>
	public Vector2 DefaultMyCardPos()
	{
		// Vector2.zero doubles as "not yet set", so the position is built from X and Y once and
		// then cached.
		if(!defaultMyCardPos.Equals(Vector2.zero))
		{
			return defaultMyCardPos;
		}
		else
		{
			return defaultMyCardPos = new Vector2(X,Y);
		}
	}
	
	/// <summary>
	/// Resets the position.
	/// </summary>
	void ResetToTop()
	{
		// Moves the scroll view back to its start height and sets the panel clip offset with it,
		// so the wrap content starts again from the top row.
		temp = ScrollView.transform.localPosition;
		temp.y = -187.5f;//강제로 Wrap콘텐츠 초기화
		ScrollView.transform.localPosition = temp;
		ScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(-35,-225.5f);
	}
}
