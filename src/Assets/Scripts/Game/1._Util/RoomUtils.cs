/*
 * Turns the game-table row for a room index into the global match settings and answers questions
 * about the current or a given room: its rule family, entry checks, prize text, logo and trophy
 * textures, and race-event time text. SetGameInfo must run first, since it stores the room index
 * and writes matchType, gameMode and the table-size flags into GlobalGameData, which most
 * parameterless queries here read back. Parameterless room queries go through currentGameTable,
 * which keeps the last looked-up row in a static field. Logo and trophy lookups scan texture
 * arrays held by MenuSelectRoom and keep each hit in a per-room-index dictionary, so later calls
 * for that index skip the scan.
 */
using UnityEngine;
using LordeTec;

using System.Collections.Generic;
using System.Text;

public static class RoomUtils
{
	/// <summary>
	/// Last row returned by currentGameTable; it is reused while its index still equals
	/// GlobalGameData.Instant.CurrentRoomIndex.
	/// </summary>
	static BS_GAMETABLE gameTable;
	/// <summary>
	/// Scratch reference to whichever logo array the current RoomLogoTexture call scans; it is
	/// overwritten on every uncached call.
	/// </summary>
	static Texture2D[] logoTexture;
	static Texture2D[] trophyTexture;

	/// <summary>
	/// Room index to logo texture, shared by all three RoomLogoTexture overloads, so whichever
	/// overload first caches an index decides the texture the others return for it.
	/// </summary>
	static Dictionary<int, Texture2D> cachedLogo = new Dictionary<int, UnityEngine.Texture2D>();
    static Dictionary<int, Texture2D> cachedTrophy = new Dictionary<int, UnityEngine.Texture2D>();

	/// <summary>
	/// Scratch copy of the index being looked up by the logo and trophy methods; it holds no state
	/// between calls.
	/// </summary>
	static int roomIndex;

	/// <summary>
	/// Shared buffer for RaceEventTime's duration text, cleared at the start of each use.
	/// </summary>
	static StringBuilder builder = new StringBuilder();

	/// <summary>
	/// Returns null when no room is set (index 0) or the index is 10000 or above, without touching
	/// the cache. A lookup that finds no row leaves the cache null and shows a debug popup, so the
	/// next call retries the lookup.
	/// </summary>
	static BS_GAMETABLE currentGameTable()
	{
        if (gameTable != null && gameTable.index == GlobalGameData.Instant.CurrentRoomIndex)
		{
			return gameTable;
		}

		if (GlobalGameData.Instant.CurrentRoomIndex == 0 || GlobalGameData.Instant.CurrentRoomIndex >= 10000)
		{
			return null;
		}

		gameTable = TableUtil.gameTable(GlobalGameData.Instant.CurrentRoomIndex);

		if (gameTable == null)
		{
			GeneralUtils.DebugPopup("CurrentRoomIndex 값 에러");
		}

		return gameTable;
	}

	//////////  이하 함수명에서 gameMode는 오해의 소지가 있습니다. gameMode는 gameTable에서 가져오는 정보이며
	//////////  GlobalGameData.Instant.gameMode는 현재 내가 플레이중인 모드입니다. 이러한 혼란을 피하기 위해 기존 gameMode 대신
	//////////	RoomRule1 이라고 바꿔주는 작업을 했습니다. 추후 참고하시기 바랍니다.

	/// <summary>
	/// Sets the game info.
	/// </summary>
	/// <param name="roomNumber">Room number.</param>
	public static void SetGameInfo(int roomNumber)
	{
        // Indexes of 10000 and above return before CurrentRoomIndex is written, so the previous
        // room stays current.
        if (roomNumber >= 10000)
		{
			return;
		}

        // The index is stored even for 0, which currentGameTable then treats as no room.
        GlobalGameData.Instant.CurrentRoomIndex = roomNumber;

		// Local lookup that shadows the static cache; currentGameTable refreshes its own copy on
		// its next call because the stored index has changed.
		BS_GAMETABLE gameTable = TableUtil.gameTable(roomNumber);

		if (roomNumber == 0 || roomNumber >= 10000)
		{
			return;
		}

		// [ 180410 TASK 2.1 : 3쿠션 / 당구 정보 ] 3쿠션일시 Mode3Cushion / 8구일시 mode8Ball로 변경
		if (gameTable == null)
		{
			Debug.LogError("SetGameInfo: room not found " + roomNumber);
			return;
		}

		// SetMatchType
		switch (gameTable.game_RoomType)
		{
			case BS_DATA.EGAME_ROOM_TYPE._3CUSHION_1V1:
			case BS_DATA.EGAME_ROOM_TYPE._8BALL_1V1:
				GlobalGameData.Instant.matchType = MatchType.OneVSOne;
				break;
			case BS_DATA.EGAME_ROOM_TYPE._3CUSHION_RACE:
				GlobalGameData.Instant.matchType = MatchType.Race;
				break;
			case BS_DATA.EGAME_ROOM_TYPE._8BALL_TOURNAMENT:
				GlobalGameData.Instant.matchType = MatchType.Tournament;
				break;
            case BS_DATA.EGAME_ROOM_TYPE._CLUB_TOURNAMENT_PREMATCH:
                GlobalGameData.Instant.matchType = MatchType.ClubTournamentPrematch;
                break;
            case BS_DATA.EGAME_ROOM_TYPE._CLUB_TOURNAMENT_MATCH:
                GlobalGameData.Instant.matchType = MatchType.ClubTournament;
                break;
			case BS_DATA.EGAME_ROOM_TYPE._3CUSHION_PRACTICE:
			case BS_DATA.EGAME_ROOM_TYPE._8BALL_PRACTICE:
				GlobalGameData.Instant.matchType = MatchType.Exercise;
				break;
		}

		// SetGameMode
		switch (gameTable.game_RoomType)
		{
			case BS_DATA.EGAME_ROOM_TYPE._3CUSHION_1V1:
			case BS_DATA.EGAME_ROOM_TYPE._3CUSHION_RACE:
			case BS_DATA.EGAME_ROOM_TYPE._3CUSHION_PRACTICE:
            case BS_DATA.EGAME_ROOM_TYPE._CLUB_TOURNAMENT_PREMATCH:
            case BS_DATA.EGAME_ROOM_TYPE._CLUB_TOURNAMENT_MATCH:
            {
                // Club tournament and 3-cushion room types share this branch, and the rule decides
                // the mode: a 3-cushion rule gives Mode3Cushion and any other rule gives
                // Mode4Ball.
                if (gameTable.Is3Cushion())
                    {
                    GlobalGameData.Instant.gameMode = GameMode.Mode3Cushion;
                    }
				else
					{
					GlobalGameData.Instant.gameMode = GameMode.Mode4Ball;
					}
			}
			break;
			case BS_DATA.EGAME_ROOM_TYPE._8BALL_1V1:
			case BS_DATA.EGAME_ROOM_TYPE._8BALL_TOURNAMENT:
			case BS_DATA.EGAME_ROOM_TYPE._8BALL_PRACTICE:
			{
				GlobalGameData.Instant.gameMode = GameMode.Mode8Ball;
			}
			break;
		}

		//All_In으로 고정
		if(gameTable.IsAllIn())
		{
			GlobalGameData.Instant.matchType = MatchType.AllIn;
		}

		GlobalGameData.Instant.isGeoMatch = gameTable.game_GeoMatch;
		GlobalGameData.Instant.isArenaMatch = IsArenaMode(roomNumber);

		// Reset first so a large table from a previous room does not carry over; arena rooms
		// always get the large table, whatever their table mode.
		GlobalGameData.Instant.bigTableMode = false;
		if (GlobalGameData.Instant.isArenaMatch || gameTable.game_Table_Mode == BS_DATA.EGAME_TABLE_MODE.EGAME_TALBE_LARGE)
		{
			GlobalGameData.Instant.bigTableMode = true;
		}
	}

	/// <summary>
	/// Sets the club league info.
	/// </summary>
	/// <param name="leagueState">League state.</param>
	public static void SetClubLeague(int leagueState)
	{
		// Sets the mode from the club-league rule and the match type to ClubRace.
		BS_CLUB_LEAGUE data = TableUtil.clubLeagueTable(leagueState);
		// The result is read straight from the lookup, with no null check here.
		switch (data.GameRule1)
		{
			case BS_DATA.ClubLeague_Rule1.Standard_8Ball:
			case BS_DATA.ClubLeague_Rule1.Call_8Ball:
			case BS_DATA.ClubLeague_Rule1.AllBallsCall_8Ball:
				GlobalGameData.Instant.gameMode = GameMode.Mode8Ball;
				break;
			case BS_DATA.ClubLeague_Rule1.NoCushion_4Ball:
			case BS_DATA.ClubLeague_Rule1.YesCushion_4Ball:
				GlobalGameData.Instant.gameMode = GameMode.Mode4Ball;
				break;
			case BS_DATA.ClubLeague_Rule1.Standard_3Cushion:
			case BS_DATA.ClubLeague_Rule1.Jukbang_3Cushion:
			case BS_DATA.ClubLeague_Rule1.Garak_3Cushion:
				GlobalGameData.Instant.gameMode = GameMode.Mode3Cushion;
				break;
			default:
				// An unknown rule only shows the popup and leaves gameMode unchanged, but
				// matchType below is still set to ClubRace.
				GeneralUtils.DebugPopup("클럽 리그 GameType 에러");
				break;
		}

		GlobalGameData.Instant.matchType = MatchType.ClubRace;
	}

	/// <summary>
	/// Converts the room rule to game mode.
	/// </summary>
	/// <returns>The rule to game mode.</returns>
	/// <param name="roomRule">Room rule.</param>
	public static GameMode RoomRuleToGameMode(BS_DATA.EGAME_ROOM_RULE1 roomRule)
	{
		// Any rule not listed, such as _3CUSHION_BETTING_CARD or _3CUSHION_CHAMPION_RANDOM, falls
		// to the default and also maps to Mode3Cushion.
		switch (roomRule)
		{
			case BS_DATA.EGAME_ROOM_RULE1._8BALL_STANDARD:
			case BS_DATA.EGAME_ROOM_RULE1._8BALL_CALL:
			case BS_DATA.EGAME_ROOM_RULE1._8BALL_ALLCALL:
				return GameMode.Mode8Ball;
			case BS_DATA.EGAME_ROOM_RULE1._4BALL_NO_CUSHION:
            case BS_DATA.EGAME_ROOM_RULE1._4BALL_END_WITH_3CUSHION:
				return GameMode.Mode4Ball;
			case BS_DATA.EGAME_ROOM_RULE1._3CUSHION_STANDARD:
			case BS_DATA.EGAME_ROOM_RULE1._3CUSHION_BETTING:
			case BS_DATA.EGAME_ROOM_RULE1._3CUSHION_BETTING_OUTSIDERAIL_END:
			case BS_DATA.EGAME_ROOM_RULE1._3CUSHION_STANDARD_OUTSIDERAIL:
			case BS_DATA.EGAME_ROOM_RULE1._3CUSHION_BETTING_OUTSIDERAIL:
            case BS_DATA.EGAME_ROOM_RULE1._3CUSHION_BETTING_EQUALINNINGS:
            case BS_DATA.EGAME_ROOM_RULE1._3CUSHION_STANDARD_EQUALINNINGS:
            case BS_DATA.EGAME_ROOM_RULE1._3CUSHION_BETTING_OUTSIDERAIL_EQUALINNINGS:
				return GameMode.Mode3Cushion;
			default:
				return GameMode.Mode3Cushion;
		}
	}

	/// <summary>
	/// Determines whether this instance is carom match.
	/// </summary>
	/// <returns><c>true</c> if this instance is carom match; otherwise, <c>false</c>.</returns>
	/// <param name="roomType">Room type.</param>
	public static bool IsCaromMatch(BS_DATA.EGAME_ROOM_TYPE roomType)
	{
		// Only the 1v1 and race 3-cushion room types count here; 3-cushion practice and the club
		// tournament types return false.
		if (roomType == BS_DATA.EGAME_ROOM_TYPE._3CUSHION_1V1 ||
			roomType == BS_DATA.EGAME_ROOM_TYPE._3CUSHION_RACE)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Only 1v1 and tournament count, so 8-ball practice returns false.
	/// </summary>
	public static bool Is8BallMatch(BS_DATA.EGAME_ROOM_TYPE roomType)
	{
		return roomType == BS_DATA.EGAME_ROOM_TYPE._8BALL_1V1 ||
			roomType == BS_DATA.EGAME_ROOM_TYPE._8BALL_TOURNAMENT;
	}

	public static bool Is8BallMatch(this BS_GAMETABLE gameTable)
	{
		return gameTable.game_RoomType == BS_DATA.EGAME_ROOM_TYPE._8BALL_1V1 ||
			gameTable.game_RoomType == BS_DATA.EGAME_ROOM_TYPE._8BALL_TOURNAMENT;
	}

	/// <summary>
	/// Determines whether this instance is carom match.
	/// </summary>
	/// <returns><c>true</c> if this instance is carom match; otherwise, <c>false</c>.</returns>
	/// <param name="gameTable">Game table.</param>
	public static bool IsCaromMatch(this BS_GAMETABLE gameTable)
	{
		if (gameTable.game_RoomType == BS_DATA.EGAME_ROOM_TYPE._3CUSHION_1V1 ||
			gameTable.game_RoomType == BS_DATA.EGAME_ROOM_TYPE._3CUSHION_RACE)
		{
			return true;
		}

		return false;
	}

	public static bool Is3CushionRace(this BS_GAMETABLE gameTable)
	{
		return gameTable.game_RoomType == BS_DATA.EGAME_ROOM_TYPE._3CUSHION_RACE;
	}

	/// <summary>
	/// Determines whether this instance is all in.
	/// </summary>
	/// <returns><c>true</c> if this instance is all in; otherwise, <c>false</c>.</returns>
	/// <param name="gameTable">Game table.</param>
	public static bool IsAllIn(this BS_GAMETABLE gameTable)
	{
		return gameTable.game_RoomPrizeRule == BS_DATA.EGAME_ROOM_PRIZERULE.EGAME_ROOM_PRIZE_RULE_ALLIN;
	}

	/// <summary>
	/// Determines if is 3 cushion.
	/// </summary>
	/// <returns><c>true</c> if this instance is 3 cushion; otherwise, <c>false</c>.</returns>
	/// <param name="gameTable">Game table.</param>
	public static bool Is3Cushion(this BS_GAMETABLE gameTable)
	{
		return RoomUtils.Is3CushionRule(gameTable.game_RoomRule1);
	}

    public static bool Is4Ball(this BS_GAMETABLE gameTable)
    {
        return gameTable.game_RoomRule1 == BS_DATA.EGAME_ROOM_RULE1._4BALL_NO_CUSHION || gameTable.game_RoomRule1 == BS_DATA.EGAME_ROOM_RULE1._4BALL_END_WITH_3CUSHION;
    }

    /// <summary>
    /// Unlike RoomRuleToGameMode, this lists _3CUSHION_BETTING_CARD but not
    /// _3CUSHION_CHAMPION_RANDOM, so a champion-random room gives Mode4Ball in SetGameInfo's
    /// 3-cushion branch.
    /// </summary>
    public static bool Is3CushionRule(BS_DATA.EGAME_ROOM_RULE1 roomRule)
	{
		if (roomRule == BS_DATA.EGAME_ROOM_RULE1._3CUSHION_STANDARD ||
			roomRule == BS_DATA.EGAME_ROOM_RULE1._3CUSHION_BETTING ||
			roomRule == BS_DATA.EGAME_ROOM_RULE1._3CUSHION_BETTING_OUTSIDERAIL_END ||
			roomRule == BS_DATA.EGAME_ROOM_RULE1._3CUSHION_STANDARD_OUTSIDERAIL	||
			roomRule == BS_DATA.EGAME_ROOM_RULE1._3CUSHION_BETTING_OUTSIDERAIL   ||
			roomRule == BS_DATA.EGAME_ROOM_RULE1._3CUSHION_BETTING_CARD	||
            roomRule == BS_DATA.EGAME_ROOM_RULE1._3CUSHION_BETTING_EQUALINNINGS	||
            roomRule == BS_DATA.EGAME_ROOM_RULE1._3CUSHION_STANDARD_EQUALINNINGS ||
            roomRule == BS_DATA.EGAME_ROOM_RULE1._3CUSHION_BETTING_OUTSIDERAIL_EQUALINNINGS)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Determines whether this instance is 3 cushion betting rule the specified roomRule.
	/// </summary>
	/// <returns><c>true</c> if this instance is 3 cushion betting rule the specified roomRule; otherwise, <c>false</c>.</returns>
	/// <param name="roomRule">Room rule.</param>
	public static bool Is3CushionBettingRule(BS_DATA.EGAME_ROOM_RULE1 roomRule)
	{
		// The betting subset of Is3CushionRule: every listed rule is also in that method, and the
		// two standard variants are left out.
		if (roomRule == BS_DATA.EGAME_ROOM_RULE1._3CUSHION_BETTING ||
			roomRule == BS_DATA.EGAME_ROOM_RULE1._3CUSHION_BETTING_OUTSIDERAIL_END ||
			roomRule == BS_DATA.EGAME_ROOM_RULE1._3CUSHION_BETTING_OUTSIDERAIL	||
			roomRule == BS_DATA.EGAME_ROOM_RULE1._3CUSHION_BETTING_CARD	||
            roomRule == BS_DATA.EGAME_ROOM_RULE1._3CUSHION_BETTING_EQUALINNINGS ||
            roomRule == BS_DATA.EGAME_ROOM_RULE1._3CUSHION_BETTING_OUTSIDERAIL_EQUALINNINGS)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Determines the 3 cushion end.
	/// </summary>
	/// <returns><c>true</c> if this instance is 3 cushion end the specified roomRule; otherwise, <c>false</c>.</returns>
	/// <param name="roomRule">Room rule.</param>
	public static bool Is3CushionEnd(BS_DATA.EGAME_ROOM_RULE1 roomRule)
	{
		return roomRule == BS_DATA.EGAME_ROOM_RULE1._4BALL_END_WITH_3CUSHION;
	}

	/// <summary>
	/// Determines whether the current room ends with 3 cushion.
	/// </summary>
	/// <returns><c>true</c> if the current room ends with 3 cushion; otherwise, <c>false</c>.</returns>
	public static bool Is3CushionEnd()
	{
		// The second currentGameTable call is served from its cache, because the index has not
		// changed in between.
		if (currentGameTable() == null)
		{
			return false;
		}

		return Is3CushionEnd(currentGameTable().game_RoomRule1);
	}

	public static bool IsArenaMode(int roomNumber)
	{
		// Both bounds are inclusive, so 11 indexes, 4000 through 4010, count as arena.
		if (roomNumber >= 4000 && roomNumber <= 4010)
		{
			return true;
		}

		return false;
	}

	//3쿠션 챔피언
	public static bool Is3CushionChampion(this BS_GAMETABLE gameTable)
	{
		// Tests the row's index against one fixed index, while the parameterless overload below
		// tests the current room's rule, so the two can disagree.
		return gameTable.index == 2120;
	}

	public static bool Is3CushionChampion()
	{
		// With no current room, RoomRule1 returns _8BALL_STANDARD, so this returns false.
		return RoomRule1() == BS_DATA.EGAME_ROOM_RULE1._3CUSHION_CHAMPION_RANDOM;
	}

	public static bool IsCurrentMatchCarom()
	{
		// Reads the mode stored by SetGameInfo or SetClubLeague, not the table row.
		return GlobalGameData.Instant.gameMode == GameMode.Mode3Cushion ||
			GlobalGameData.Instant.gameMode == GameMode.Mode4Ball;
	}

	public static bool IsCurrentMatchRace()
	{
		// A race also needs a carom mode, so a race match type with Mode8Ball returns false.
		return GlobalGameData.Instant.matchType == MatchType.Race &&
			(GlobalGameData.Instant.gameMode == GameMode.Mode3Cushion || GlobalGameData.Instant.gameMode == GameMode.Mode4Ball);
	}

	public static bool IsCurrentClubTournamentPrematch()
	{
		return GlobalGameData.Instant.matchType == MatchType.ClubTournamentPrematch;
	}

	public static bool IsCurrentClubTournament()
	{
		return GlobalGameData.Instant.matchType == MatchType.ClubTournament;
	}

	public static bool IsCurrentMatchTournament()
	{
		// Requires Mode8Ball as well, so a tournament type with a carom mode returns false.
		return GlobalGameData.Instant.matchType == MatchType.Tournament && GlobalGameData.Instant.gameMode == GameMode.Mode8Ball;
	}

	public static bool IsCurrentMatchOneVSOne()
	{
		return GlobalGameData.Instant.matchType == MatchType.OneVSOne;
	}

	public static bool IsCurrentMatchAllIn()
	{
		// After SetGameInfo this is true for every all-in room, since the all-in step replaces any
		// other match type.
		return GlobalGameData.Instant.matchType == MatchType.AllIn;
	}

	public static bool Is3CushionCardMode(this BS_GAMETABLE gameTable)
	{
		return gameTable.game_RoomRule1 == BS_DATA.EGAME_ROOM_RULE1._3CUSHION_BETTING_CARD;
	}

	public static bool Is3CushionCardMode()
	{
		// Returns false when there is no current room, because of RoomRule1's 8-ball default.
		return RoomRule1() == BS_DATA.EGAME_ROOM_RULE1._3CUSHION_BETTING_CARD;
	}

	#region 처음 레벨 체크
	// api 상 레벨과 가진돈을 체크하는 로직 중 문제 발생 시 오류가 나서 임시로 같은 체크 다른 방식으로 수행하도록 바꿈
	public static bool UserLvCheckToEnter(BS_GAMETABLE gametable)
	{
		// Compares the account level with the row's entrance level; an equal level passes.
		Profile participate = MonoSingleton<NetData>.Instant.AccountProfile;

		bool ret = participate.account.lv >= gametable.game_RoomEntranceLv;
		return ret;
	}
	#endregion


	#region 처음 돈 체크
	// api 상 레벨과 가진돈을 체크하는 로직 중 문제 발생 시 오류가 나서 임시로 같은 체크 다른 방식으로 수행하도록 바꿈
	public static bool UserMoneyCheckToEnter(BS_GAMETABLE gametable)
	{
		Profile participate = MonoSingleton<NetData>.Instant.AccountProfile;

		// An equal coin balance passes.
		bool ret = participate.money.Coin >= gametable.game_RoomEntranceMoney;
		return ret;
	}
	#endregion

	//진입비 체크하는 로직 리팩토링 - 팝업 출력 여부 선택 가능하도록 함.
	public static bool IsEntranceFeeCheckFail(this BS_GAMETABLE gameTable)
	{
		//3쿠션 스테이크맥스모드는 진입비가 2배
		if (gameTable.game_RoomType == BS_DATA.EGAME_ROOM_TYPE._3CUSHION_1V1 &&
			gameTable.game_RoomRule1 == BS_DATA.EGAME_ROOM_RULE1._3CUSHION_BETTING &&
			MonoSingleton<NetData>.Instant.AccountProfile.money.Coin < gameTable.game_RoomEntranceMoney * 2)
		{
			GeneralUtils.NoMoneyPopup3Cushion();
			return true;
		}

		if (MonoSingleton<NetData>.Instant.AccountProfile.money.Coin < gameTable.game_RoomEntranceMoney)
		{
			GeneralUtils.NoMoneyPopup();
			return true;
		}

		return false;
	}

	/// <summary>
	/// With no current room this returns _8BALL_STANDARD rather than failing, and callers read that
	/// default as an ordinary rule.
	/// </summary>
	public static BS_DATA.EGAME_ROOM_RULE1 RoomRule1()
	{
		BS_GAMETABLE gameTable = currentGameTable();

		if (gameTable == null)
		{
			return BS_DATA.EGAME_ROOM_RULE1._8BALL_STANDARD;
		}

		return gameTable.game_RoomRule1;
	}

	/// <summary>
	/// RoomScore, RoomTime and RoomScoreGold return 0 when no room is current.
	/// </summary>
	public static int RoomScore()
	{
		if (currentGameTable() == null)
		{
			return 0;
		}

		return currentGameTable().game_TargetScore;
	}

	public static int RoomTime()
	{
		if (currentGameTable() == null)
		{
			return 0;
		}

		return currentGameTable().game_Time;
	}

	public static int RoomScoreGold()
	{
		if (currentGameTable() == null)
		{
			return 0;
		}

		return currentGameTable().game_RoomScoreGold;
	}

	/// <summary>
	/// Returns the raw number as text, unlike the prize text below, which goes through
	/// MoneyLimitParse.
	/// </summary>
	public static string MatchEntranceFee()
	{
		if (currentGameTable() == null)
		{
			return string.Empty;
		}

		return currentGameTable().game_RoomEntranceMoney.ToString();
	}

	/// <summary>
	/// Non-all-in rooms show the table's fixed prize and ignore entryFee.
	/// </summary>
	public static string MatchPrizeMoneyParse(long entryFee)
	{
		if (currentGameTable() == null)
		{
			return string.Empty;
		}

		if (currentGameTable().game_RoomPrizeRule != BS_DATA.EGAME_ROOM_PRIZERULE.EGAME_ROOM_PRIZE_RULE_ALLIN)
		{
			return GeneralUtils.MoneyLimitParse(currentGameTable().game_RoomPrizeGold);
		}
		else
		{
			// 레이크를 뺀 상금
			return GeneralUtils.MoneyLimitParse(entryFee * 2 - ((entryFee * 2) / 100) * 5);
		}
	}

    #region Image Loader
	/// <summary>
	/// Chooses the array by the current gameMode, so every non-8-ball mode, 4-ball included, scans
	/// the 3-cushion logos.
	/// </summary>
	public static Texture2D RoomLogoTexture()
	{
		roomIndex = GlobalGameData.Instant.CurrentRoomIndex;

		if (cachedLogo.ContainsKey(roomIndex))
		{
			return cachedLogo[roomIndex];
		}

		if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
		{
			logoTexture = MenuSelectRoom.Instant._8BallLogoTextures;
		}
		else
		{
			logoTexture = MenuSelectRoom.Instant._3CushionLogoTextures;
		}

		foreach (Texture2D texture in logoTexture)
		{
			// The row is looked up again on every pass of the loop; a texture whose name equals
			// game_RoomIcon is cached for the index.
			if (texture.name != TableUtil.gameTable(roomIndex).game_RoomIcon)
				continue;

			cachedLogo.Add(roomIndex, texture);
			return texture;
		}

		// No match is not cached, so the scan runs again on the next call.
		return null;
	}

	public static Texture2D RoomLogoTexture(this BS_GAMETABLE gameTable)
	{
		roomIndex = gameTable.index;

		if (cachedLogo.ContainsKey(roomIndex))
		{
			return cachedLogo[roomIndex];
		}

		// Chooses by room type instead of mode: only 3-cushion 1v1 and race use the 3-cushion
		// logos, and every other type, practice and club tournament included, scans the 8-ball
		// logos.
		if (RoomUtils.IsCaromMatch(gameTable.game_RoomType))
		{
			logoTexture = MenuSelectRoom.Instant._3CushionLogoTextures;
		}
		else
		{
			logoTexture = MenuSelectRoom.Instant._8BallLogoTextures;
		}

		foreach (Texture2D texture in logoTexture)
		{
			if (texture.name != gameTable.game_RoomIcon)
				continue;

			cachedLogo.Add(roomIndex, texture);
			return texture;
		}

		return null;
	}

	// [190416 PROJECT ARENA] 아레나 싱글서버에서 3쿠션 경기장만 있을 때. (클럽 리그 이용. 인덱스 사용)
	public static Texture2D RoomLogoTexture(int roomIndex)
	{
		// The parameter shadows the static roomIndex field, and the lookup happens before the
		// cache check.
		BS_GAMETABLE gameTable = TableUtil.gameTable(roomIndex);

		if (cachedLogo.ContainsKey(roomIndex))
		{
			return cachedLogo[roomIndex];
		}

		// Always scans the 3-cushion logos, whatever the row's type.
		foreach (Texture2D texture in MenuSelectRoom.Instant._3CushionLogoTextures)
		{
			if (texture.name != gameTable.game_RoomIcon)
				continue;

			cachedLogo.Add(roomIndex, texture);
			return texture;
		}

		return null;
	}

	public static Texture2D RoomTrophyTexture()
	{
		roomIndex = GlobalGameData.Instant.CurrentRoomIndex;

		// Only race, tournament and club-tournament-prematch matches get a trophy; every other
		// type returns null before the cache is read.
		if (GlobalGameData.Instant.matchType != MatchType.Race &&
			GlobalGameData.Instant.matchType != MatchType.Tournament &&
			GlobalGameData.Instant.matchType != MatchType.ClubTournamentPrematch)
		{
			return null;
		}

		if (cachedTrophy.ContainsKey(roomIndex))
		{
			return cachedTrophy[roomIndex];
		}

		if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
		{
			trophyTexture = MenuSelectRoom.Instant._8BallTrophyTextures;
		}
		else
		{
			trophyTexture = MenuSelectRoom.Instant._3CushionTrophyTextures;
		}

		// No name matching: the loop caches and returns the first texture in the array, and an
		// empty array gives null.
		foreach (Texture2D texture in trophyTexture)
		{
			cachedTrophy.Add(roomIndex, texture);
			return texture;
		}

		return null;
	}

	public static Texture2D RoomTrophyTexture(this BS_GAMETABLE gameTable)
	{
		roomIndex = gameTable.index;

		if (cachedTrophy.ContainsKey(roomIndex))
		{
			return cachedTrophy[roomIndex];
		}

		if (gameTable.game_RoomType == BS_DATA.EGAME_ROOM_TYPE._3CUSHION_RACE)
		{
			trophyTexture = MenuSelectRoom.Instant._3CushionTrophyTextures;
		}
		else if (gameTable.game_RoomType == BS_DATA.EGAME_ROOM_TYPE._8BALL_TOURNAMENT)
		{
			trophyTexture = MenuSelectRoom.Instant._8BallTrophyTextures;
		}

		// Like the parameterless overload, this takes the first element of the chosen array.
		foreach (Texture2D texture in trophyTexture)
		{
			cachedTrophy.Add(roomIndex, texture);
			return texture;
		}

		return null;
	}
    #endregion

	/// <summary>
	/// Builds a localized line from a start time in seconds and a start-to-end duration, for
	/// example StartTime 49500 and EndTime 54900 give 1:45 PM and 1 hour 30 minutes.
	/// </summary>
	public static string RaceEventTime(RaceModeData data)
	{
		string time, time_hangul;

		int time_start = (int)data.StartTime;
		if (time_start < 0)
			time_start = -time_start;         // 절대값 설정

		// Converts to a 12-hour clock: hour 13 becomes 1 PM, hour 12 stays 12 PM, and hour 0 stays
		// 0 AM.
		int time_hour = time_start / 3600;
		if (time_hour >= 12)
		{
			if (time_hour > 12)
				time_hour -= 12;
			time_hangul = UIDefine.PM;
		}
		else
		{
			time_hangul = UIDefine.AM;
		}

		// Minutes use time_start / 3600 rather than time_hour, because time_hour may already have
		// been reduced by 12: 49500 / 60 = 825, minus 13 * 60 = 45.
		int time_min = (time_start / 60 - (time_start / 3600 * 60));
		time = string.Format("{0}:{1}", time_hour, time_min.ToString("00"));

		builder.Length = 0;

		// The duration is taken as an absolute difference, so an end time before the start time
		// still gives a positive length.
		time_start = (int)(data.StartTime - data.EndTime);
		if (time_start < 0)
			time_start = -time_start;         // 절대값 설정

		time_hour = time_start / 3600;
		time_min = (time_start / 60 - (time_hour * 60));

		// Zero hours or zero minutes are left out, so a duration under one minute gives an empty
		// duration string.
		if (time_hour > 0)
		{
			builder.Append(time_hour).Append(Localization.Get("10100032"));    // "시간 "
		}

		if (time_min > 0)
		{
			builder.Append(time_min).Append(Localization.Get("10100033"));    // "분 "
		}

		string pro_time = builder.ToString();

		// The localized format gets the AM/PM label, the clock text and the duration text, in that
		// order.
		return string.Format(Localization.Get("22000408"), time_hangul, time, pro_time);
	}
}
