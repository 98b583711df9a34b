/*
 * Club tournament bracket menu. While shown it listens for registration, preliminary-ranking and
 * info responses, and Show asks for tournament info; Hide removes the listeners. A bracket click
 * selects a match from NetData's clubTournamentMatchInfo and opens the observer room, which reads
 * it through the Get_ accessors. Room numbers and observer limits come from the first
 * BS_CLUB_TOURNAMENT row, by tier. "My match" registers for a room, and a successful response
 * starts the game.
 */
using System.Collections.Generic;
using UnityEngine;
using LordeTec;

// 클럽 토너먼트 대진표. 선택한 경기의 정보를 관전방 팝업에 넘긴다
public class ClubTournamentMenuVP : ComponentMenuVP
{
	[Header("Club Tournament")]
	public Texture BasicProfile;

	// 입력을 막는 팝업이 떠 있는 동안 메뉴를 닫지 않는다
	public GameObject BlockPopup { get; set; }

	// 선택한 경기의 라운드 (0:예선, 1:32강 ~ 5:결승)
	[HideInInspector] public int RoomMatchTier;

	/// <summary>
	/// Index into the parallel lists of clubTournamentMatchInfo; -1 means no match is selected, and
	/// the Get_ accessors then return 0.
	/// </summary>
	private int selectedMatch = -1;

	// 토너먼트 진행 상태 (rs_clubtm_info, 1:예선 진행 중)
	private int tournamentState;

	// 진행중인 라운드
	public int CurrMatchTier
	{
		get { return LordeTec.NetData.Instant.TournamentMatchNum; }
	}

	public int MaxObserverNum
	{
		get
		{
			BS_CLUB_TOURNAMENT table = TournamentTable();
			if (table == null)
				return 0;
			// Tier 0 (preliminary) and any unknown tier have no observer limit entry and return 0.
			switch (RoomMatchTier)
			{
				case 1: return table._32RoundObserver;
				case 2: return table._16RoundObserver;
				case 3: return table._8RoundObserver;
				case 4: return table._4RoundObserver;
				case 5: return table._2RoundObserver;
				default: return 0;
			}
		}
	}

	public override void Show()
	{
		base.Show();

		// Handlers added here must stay paired with the removals in Hide; without them, each Show
		// would add another copy of each handler.
		NetworkSession.Instant.Event.rs_clubmtr_register_event += NET_RS_CLUBMTR_REGISTER;
		NetworkSession.Instant.Event.rs_clubtm_pre_rank_list_event += NET_RS_CLUBTM_PRE_RANK_LIST;
		NetworkSession.Instant.Event.rs_clubtm_info_event += NET_RS_CLUBTM_INFO;
		NetworkSession.Instant.On_rq_clubtm_info();
	}

	public override void Hide()
	{
		base.Hide();

		NetworkSession.Instant.Event.rs_clubmtr_register_event -= NET_RS_CLUBMTR_REGISTER;
		NetworkSession.Instant.Event.rs_clubtm_pre_rank_list_event -= NET_RS_CLUBTM_PRE_RANK_LIST;
		NetworkSession.Instant.Event.rs_clubtm_info_event -= NET_RS_CLUBTM_INFO;
	}

	// 대표 클럽원 메뉴 : 메뉴가 나간 뒤 ComponentMenuController.AfterMoveOut 이 연다
	public void OnClick_ClubRepresentMenu()
	{
		MonoSingleton<BackButtonManager>.Instant.ClubBattleMenuSwitch = BackButtonManager.ClubBattleMenu.ClubRepresentMenu;
		UIControllerManager.Instant.ClubTournamentMenuController.HideView();
	}

	// 시즌 챔피언 메뉴
	public void OnClick_ClubSeasonCampMenu()
	{
		MonoSingleton<BackButtonManager>.Instant.ClubBattleMenuSwitch = BackButtonManager.ClubBattleMenu.ClubSeasonCampinonMenu;
		UIControllerManager.Instant.ClubTournamentMenuController.HideView();
	}

	// 예선 랭킹 : 창을 열고 목록을 요청한다
	public void OnClick_PrematchRanking()
	{
		UIControllerManager.Instant.ClubPrematchRankingController.ShowView();
		NetworkSession.Instant.On_rq_clubtm_pre_rank_list(0, 50);
	}

	// 내 경기 : 진행중인 라운드 (예선 중이면 예선)의 경기방으로 등록
	public void OnClick_MyMatch()
	{
		// tournamentState stays 0 until the info response arrives, so before that the current
		// tier's room is used.
		RoomMatchTier = tournamentState == 1 ? 0 : CurrMatchTier;
		NetworkSession.Instant.On_rq_clubmtr_register((int)Get_RoomNumber());
	}

	void NET_RS_CLUBMTR_REGISTER(rs_clubmtr_register Protocol)
	{
		// Result 0 is success; any other code is shown in a toast with the number appended.
		if (Protocol.result == 0)
		{
			GlobalGameData.Instant.CurrentRoomIndex = (int)Get_RoomNumber();
			GlobalGameData.Instant.matchType = MatchType.ClubTournament;
			RoomUtils.SetGameInfo((int)Get_RoomNumber());
			GeneralUtils.GameStart(false, false);
		}
		else
		{
			MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22040042") + "RESULT = " + Protocol.result);
		}
	}

	void NET_RS_CLUBTM_INFO(rs_clubtm_info Protocol)
	{
		tournamentState = Protocol.state;
	}

	void NET_RS_CLUBTM_PRE_RANK_LIST(rs_clubtm_pre_rank_list Protocol)
	{
		ClubPrematchRankingVP ranking = UIControllerManager.Instant.ClubPrematchRankingVP;
		ranking.ClubPreMatchData.Clear();
		// The response's lists are parallel and read by the userSerial count, so every other list
		// must be at least that long.
		for (int i = 0; i < Protocol.userSerial.Count; i++)
		{
			ranking.ClubPreMatchData.Add(new ClubPrematchData
			{
				prematchRank = Protocol.rank[i], clubSerial = Protocol.guildSerial[i], clubLevel = Protocol.level[i],
				clubName = Protocol.name[i], userSerial = Protocol.userSerial[i], profileURL = Protocol.profile[i],
				userName = Protocol.nickname[i], lapTime = Protocol.record[i], profileBorder = Protocol.profileBorder[i],
				avatar = Protocol.avatar[i]
			});
		}
		UIControllerManager.Instant.ClubPrematchRankingController.PopulateData();
	}

	// 대진표 칸 클릭 : 버튼 이름 "라운드_시드"
	public void OnClickMatch()
	{
		// A button named "3_2" selects tier 3, seed 2; a name not in that form makes int.Parse
		// throw.
		string[] names = UIButton.current.name.Split('_');
		SelectMatch(int.Parse(names[0]), int.Parse(names[1]));
		ReferenceManager.ShowObserverRoom(true, null);
	}

	public void SelectMatch(int tier, int seed)
	{
		RoomMatchTier = tier;
		// Cleared first, so a lookup that finds nothing leaves no match selected.
		selectedMatch = -1;

		rs_clubmtr_match_info info = LordeTec.NetData.Instant.clubTournamentMatchInfo;
		if (info.matchSeed == null)
			return;

		for (int i = 0; i < info.matchSeed.Count; i++)
		{
			// Takes the first entry whose tier and seed both match.
			if (info.tournamentTier[i] == tier && info.matchSeed[i] == seed)
			{
				selectedMatch = i;
				break;
			}
		}
	}

	// 0:대기, 1:경기중, 2:종료
	public int Get_MatchState()
	{
		return selectedMatch < 0 ? 0 : LordeTec.NetData.Instant.clubTournamentMatchInfo.state[selectedMatch];
	}

	public int Get_MatchSerial()
	{
		return selectedMatch < 0 ? 0 : LordeTec.NetData.Instant.clubTournamentMatchInfo.matchSeed[selectedMatch];
	}

	public long Get_player1_serial()
	{
		return selectedMatch < 0 ? 0 : LordeTec.NetData.Instant.clubTournamentMatchInfo.userSerial1[selectedMatch];
	}

	public long Get_player2_serial()
	{
		return selectedMatch < 0 ? 0 : LordeTec.NetData.Instant.clubTournamentMatchInfo.userSerial2[selectedMatch];
	}

	// 선택한 라운드의 경기방 번호
	public long Get_RoomNumber()
	{
		BS_CLUB_TOURNAMENT table = TournamentTable();
		if (table == null)
			return 0;
		// Unlike MaxObserverNum, tier 0 has a room: the preliminary room.
		switch (RoomMatchTier)
		{
			case 0: return table._preRoundIndex;
			case 1: return table._32RoundIndex;
			case 2: return table._16RoundIndex;
			case 3: return table._8RoundIndex;
			case 4: return table._4RoundIndex;
			case 5: return table._2RoundIndex;
			default: return 0;
		}
	}

	private BS_CLUB_TOURNAMENT TournamentTable()
	{
		List<BS_CLUB_TOURNAMENT> list = MonoSingleton<Document>.Instant.Table.FindList<BS_CLUB_TOURNAMENT>();
		// Only the first table row is used; an empty or missing table gives null, and callers then
		// return 0.
		return list != null && list.Count > 0 ? list[0] : null;
	}
}
