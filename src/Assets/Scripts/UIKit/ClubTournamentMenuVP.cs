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

	private int selectedMatch = -1;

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

	// 대진표 칸 클릭 : 버튼 이름 "라운드_시드"
	public void OnClickMatch()
	{
		string[] names = UIButton.current.name.Split('_');
		SelectMatch(int.Parse(names[0]), int.Parse(names[1]));
		ReferenceManager.ShowObserverRoom(true, null);
	}

	public void SelectMatch(int tier, int seed)
	{
		RoomMatchTier = tier;
		selectedMatch = -1;

		rs_clubmtr_match_info info = LordeTec.NetData.Instant.clubTournamentMatchInfo;
		if (info.matchSeed == null)
			return;

		for (int i = 0; i < info.matchSeed.Count; i++)
		{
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
		return list != null && list.Count > 0 ? list[0] : null;
	}
}
