/*
 * Turns server replies about the club league into view-ready state: the league info reply fills
 * BattleStatusData with status, start-time text and joined members, and guild list replies become
 * BattleClubData lists with ranks and pass or fail marks. Handlers are attached to
 * ReferenceManager events in the constructor, and after each parse the model raises
 * ReceivedGuildLeagueInfoData or ReceivedGuildLeagueListData so views can refresh. Order matters:
 * UpdateLeagueState has to run before list parsing, because LeagueState and ClubLeagueTable drive
 * the marks. The info handler does this first and then requests the league guild list. Paged guild
 * lists are fetched through RequestGuildList, with requsetSendCount as the page counter and
 * rankClubList collecting the results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LordeTec;
using DRClubLeagueTableData = LordeTec.BS_CLUB_LEAGUE;

public class ClubBattleMenuModel
{
    /// <summary>
    /// Indexed by (int)ClubBattleListType. The league list handler stores each received list in the
    /// slot named by the reply's type, so a type outside 0..2 would overflow this array.
    /// </summary>
    public List<BattleClubData>[] BattleClubDatas = new List<BattleClubData>[3];
    public List<BattleClubData> CurrClubData;
    public BattleStatusData BattleStatusData = new BattleStatusData();
    public bool IsJoinGameState = false;

    private ProfileAccount myAccount;
    private System.Globalization.DateTimeFormatInfo dateTimeInfo;

    /// <summary>
    /// Raw state from the last info or match-info reply. It starts at GUILD_LEAGUE_BEFORE, so the
    /// mark and next-league checks return early until a reply arrives.
    /// </summary>
    public int LeagueState = (int)GuildLeagueState.GUILD_LEAGUE_BEFORE;
    /// <summary>
    /// Loaded only by UpdateLeagueState, and only for states other than before and finish;
    /// ReachedNextLeagueCheck reads its TargetScore.
    /// </summary>
    public DRClubLeagueTableData ClubLeagueTable;
    /// <summary>
    /// Page size for RequestGuildList, while the next field caps how many clubs rankClubList may
    /// hold; both are read once when the model is built.
    /// </summary>
    public int rankCardRQcount = PAM.Instant.GetClubBattleListReqCount();
    public int renkCardMaxCount = PAM.Instant.GetClubBattleListMaxCount();


    /// <summary>
    /// Keyed by guild serial, filled only from this week's league list and cleared at the start of
    /// every league list reply.
    /// </summary>
    public Dictionary<int, BattleClubData> BattleClubDictionary = new Dictionary<int, BattleClubData>();
    /// <summary>
    /// Collects clubs from every paged guild list reply and is re-sorted and re-ranked after each
    /// page.
    /// </summary>
    public List<BattleClubData> rankClubList = new List<BattleClubData>();

    private ClubMemberData[] joinMemberDataArray;
    /// <summary>
    /// True when the last paged guild list reply contained no clubs.
    /// </summary>
    public bool isEndData = false;
    /// <summary>
    /// Guild serials that reached the next round, each added once with the value false; emptied
    /// when the status is not in progress.
    /// </summary>
    public Dictionary<int, bool> ReachedNextLeagueClubs = new Dictionary<int, bool>();

    private int receiveCount = 0;
    public int requsetCount = 5;
    /// <summary>
    /// Number of paged replies handled so far; RequestGuildList multiplies it by the page size to
    /// get the next offset.
    /// </summary>
    public int requsetSendCount = 0;
    public delegate void _ReceivedGuildLeagueInfoData();
    public event _ReceivedGuildLeagueInfoData ReceivedGuildLeagueInfoData;
    public delegate void _RequestGuildLeagueListData();
    public delegate void _ReceivedGuildLeagueListData(int type);
    public event _ReceivedGuildLeagueListData ReceivedGuildLeagueListData;
    public event _RequestGuildLeagueListData RequestGuildLeagueListData;
    public ClubBattleMenuModel()
    {
        ReferenceManager.GuildLeagueInfoData += ParseGuildLeagueInfoData;
        // The two ParseGuildLeagueListData overloads are picked by the reply type each event
        // carries.
        ReferenceManager.GuildLeagueListData += ParseGuildLeagueListData;
        ReferenceManager.LeagueMatchInfoData += ParseLeagueMatchInfoData;
        ReferenceManager.GuildListData += ParseGuildLeagueListData;

        RequestGuildLeagueListData += RequestGuildList;
        this.myAccount = NetData.Instant.AccountProfile.account;
        this.dateTimeInfo = UIDefine.CultureInfo.DateTimeFormat;
    }

    /// <summary>
    /// Returns the LeagueWinnerData list, or null after a debug popup when no reply has filled that
    /// slot yet.
    /// </summary>
    public List<BattleClubData> RemainingClubsData()
    {
        if (BattleClubDatas[(int)ClubBattleListType.LeagueWinnerData] == null)
        {
            GeneralUtils.DebugPopup("서버로부터 잔존하는 클럽 데이터가 오지 않은 상태에서 정보를 불렸습니다");
            return null;
        }

        return BattleClubDatas[(int)ClubBattleListType.LeagueWinnerData];
    }

    /// <summary>
    /// UpdateLeagueState runs first so that LeagueState and ClubLeagueTable are current before the
    /// status, the info type and the later list marks are derived.
    /// </summary>
    private void ParseGuildLeagueInfoData(rs_guild_league_info Data)
    {
        UpdateLeagueState(Data.leagueState);

        // ParseLeagueState also writes BattleStatus and InProgress itself; its return value, which
        // may be a Progress status, overwrites BattleStatus here.
        BattleStatusData.BattleStatus = ParseLeagueState(Data);

        BattleStatusData.LeagueState = Data.leagueState;
        BattleStatusData.CurrentRank = Data.currRank;
        BattleStatusData.CurrentScore = Data.currScore;
        BattleStatusData.MyScore = Data.myScore;

        BattleStatusData.IsActive = Data.leagueState != (int)GuildLeagueState.GUILD_LEAGUE_BEFORE
            && Data.leagueState != (int)GuildLeagueState.LEAGUE_FINISH;

        BattleStatusData.StartTime = GeneralUtils.GetDate(Data.leagueOpenDate);
        // A start on the hour uses one pair of localized formats and any other minute uses the
        // other pair. Each holds a custom date pattern, and the long form also gets the first
        // letter of the localized weekday through string.Format.
        if (BattleStatusData.StartTime.Minute == 0)
        {
            BattleStatusData.StartTimeString = string.Format(
                BattleStatusData.StartTime.ToString(Localization.Get("22000660")
                , UIDefine.CultureInfo), this.dateTimeInfo.GetDayName(BattleStatusData.StartTime.DayOfWeek).Substring(0, 1));

            BattleStatusData.StartTimeShortString = BattleStatusData.StartTime.ToString(
                Localization.Get("22000702")
                , UIDefine.CultureInfo);
        }
        else
        {
            BattleStatusData.StartTimeString = string.Format(
                BattleStatusData.StartTime.ToString(Localization.Get("22000661")
                , UIDefine.CultureInfo), this.dateTimeInfo.GetDayName(BattleStatusData.StartTime.DayOfWeek).Substring(0, 1));

            BattleStatusData.StartTimeShortString = BattleStatusData.StartTime.ToString(
                Localization.Get("22000703")
                , UIDefine.CultureInfo);
        }

        BattleStatusData.ElapseOpenTime = Data.elapseOpenTime;
        BattleStatusData.RemainTime = Data.remainTime;

        BattleStatusData.BattleInfoShowData = ParseInfoState(Data);


        // Members come from parallel arrays that share an index, so every member array must be at
        // least as long as joinMemberSerial.
        BattleStatusData.JoinMemberCount = Data.joinMemberSerial.Count;
        BattleStatusData.JoinMemberData.Clear();
        for (int i = 0; i < BattleStatusData.JoinMemberCount; i++)
        {
            ClubMemberData MemberData = new ClubMemberData();

            MemberData.UserSerial = Data.joinMemberSerial[i];
            MemberData.Name = Data.memberNickname[i];
            MemberData.ProfileImgURL = Data.memberProfile[i];
            MemberData.Location = GeneralUtils.ProcessLocation(Data.memberLocation[i]);

            // Keeps only the first byte of the int grade, which is the low 8 bits on little-endian
            // machines; for example 105 stays 105 and 261 becomes 5.
            byte[] TempByteArray = BitConverter.GetBytes(Data.memberGrade[i]);
            MemberData.Grade = TempByteArray[0];

            MemberData.Lvl = Data.memberLv[i];
            MemberData.CurrentBattleScore = Data.memberScore[i];

            BattleStatusData.JoinMemberData.Add(MemberData);
        }
        // Sorting runs before the null padding, so the comparer never sees a null member.
        SortJoinMemberDataByCurrentScore();

        // Pads the list to ten slots with nulls, so 7 members get 3 nulls; with ten or more
        // members nothing is added.
        for (int i = 0; i < (10 - Data.joinMemberSerial.Count); i++)
        {
            BattleStatusData.JoinMemberData.Add(null);
        }
        // Requests league guild list type 0 only after the state has been stored, so the marks on
        // that list use the new state.
        MonoSingleton<NetworkSession>.Instant.On_rq_league_guildlist(0);

        if (this.ReceivedGuildLeagueInfoData != null)
            ReceivedGuildLeagueInfoData();
    }

    /// <summary>
    /// Orders members by CurrentBattleScore, highest first, by sorting ascending and then
    /// reversing; scores 300, 900, 0 end up as 900, 300, 0. The result replaces JoinMemberData with
    /// a new list.
    /// </summary>
    void SortJoinMemberDataByCurrentScore()
    {
        joinMemberDataArray = BattleStatusData.JoinMemberData.ToArray();

        Array.Sort(joinMemberDataArray, delegate(ClubMemberData member1, ClubMemberData member2)
        {
            return member1.CurrentBattleScore.CompareTo(member2.CurrentBattleScore);

        });
        Array.Reverse(joinMemberDataArray);

        BattleStatusData.JoinMemberData = joinMemberDataArray.ToList<ClubMemberData>();
    }

    /// <summary>
    /// Handles one page of the guild list requested by RequestGuildList. Clubs are built from
    /// parallel arrays, at most renkCardMaxCount of them are kept from this page, and they are
    /// appended to rankClubList.
    /// </summary>
    private void ParseGuildLeagueListData(rs_guildlist Data)
    {
        int listType = (int)ClubBattleListType.ThisWeekClubData;
        // An empty page marks the end of the list.
        if (Data.guildSerial.Count == 0)
        {
            isEndData = true;
        }
        else
        {
            isEndData = false;
        }
        #region 요주간 랭킹 파싱
        // Reset because ReachedNextLeagueCheck counts the passing clubs again for this reply.
        this.BattleStatusData.ConfirmedNextRoundTeamCount = 0;

        List<BattleClubData> CurrBattleClubData = new List<BattleClubData>();
        #endregion

        for (int i = 0; i < Data.guildSerial.Count; i++)
        {
            BattleClubData data = new BattleClubData();
            data.GuildSerial = Data.guildSerial[i];
            data.Name = Data.name[i];
            data.Level = Data.level[i];
            data.MemberCount = Data.membercount[i];
            data.MaxMemberCount = Data.maxMembercount[i];
            data.Emblem = GeneralUtils.ClubEmblemSprite(Data.emblem[i]);
            data.TotalScore = Data.weeklyScore[i];

            // listType is fixed to ThisWeekClubData in this handler, so the flag depends only on
            // the league having started.
            data.IsBattleActive = (GuildLeagueState)this.LeagueState != GuildLeagueState.GUILD_LEAGUE_BEFORE && listType == (int)ClubBattleListType.ThisWeekClubData;

            data.EmblemBorder = Data.emblemBorder[i];

            data.IsMyClub = (myAccount.guildSerial == data.GuildSerial);
            if (listType == (int)ClubBattleListType.ThisWeekClubData)
            {
                if (data.IsMyClub)
                {
                    BattleStatusData.MyClubData = data;
                }
                // TotalRank is not set yet at this point, so the mark is computed again after the
                // sort below.
                data.LowRankMarkType = ParseLowRankMarkType(data);
                ReachedNextLeagueCheck(data);
            }
            if (CurrBattleClubData.Count < renkCardMaxCount)
            {
                CurrBattleClubData.Add(data);
            }

        }

        foreach (BattleClubData data in CurrBattleClubData)
        {
            rankClubList.Add(data);
        }

        // Sorts all collected clubs by TotalScore, highest first, and renumbers ranks from 1;
        // scores 500, 800, 300 get ranks 2, 1, 3.
        rankClubList.Sort(delegate (BattleClubData a, BattleClubData b)
        {
            return b.TotalScore.CompareTo(a.TotalScore);
        });
        for (int i = 0; i < rankClubList.Count; i++)
        {
            rankClubList[i].TotalRank = i + 1;
            rankClubList[i].LowRankMarkType = ParseLowRankMarkType(rankClubList[i]);
        }

        // 순위 증가값 저장
        requsetSendCount++;

        // Listeners receive ThisWeekClubData as the type for every page.
        if (this.ReceivedGuildLeagueListData != null)
            ReceivedGuildLeagueListData(listType);
    }

    /// <summary>
    /// Handles a league guild list whose type selects the BattleClubDatas slot. Rank follows the
    /// server's order, so entry 0 gets rank 1.
    /// </summary>
    private void ParseGuildLeagueListData(rs_league_guildlist Data)
    {
        ClubBattleListType listType = (ClubBattleListType)Data.type;

        this.BattleStatusData.ConfirmedNextRoundTeamCount = 0;

        List<BattleClubData> CurrBattleClubData = new List<BattleClubData>();
        // Cleared on every reply, so it holds only the clubs of the latest this-week list.
        // Dictionary.Add throws if a serial repeats within one list.
        BattleClubDictionary.Clear();

        for (int i = 0; i < Data.guildSerial.Count; i++)
        {
            BattleClubData data = new BattleClubData();
            data.GuildSerial = Data.guildSerial[i];
            data.Name = Data.name[i];
            data.Level = Data.level[i];
            data.MemberCount = Data.membercount[i];
            data.MaxMemberCount = Data.maxMembercount[i];
            data.Emblem = GeneralUtils.ClubEmblemSprite(Data.emblem[i]);
            data.TotalScore = Data.weeklyScore[i];
            data.TotalRank = i + 1;
            data.IsBattleActive = (GuildLeagueState)this.LeagueState != GuildLeagueState.GUILD_LEAGUE_BEFORE && listType == ClubBattleListType.ThisWeekClubData;

            // The league score is set before ReachedNextLeagueCheck, which compares it with the
            // table's target score.
            data.CurrentBattleScore = Data.leagueScore[i];

            data.IsMyClub = (myAccount.guildSerial == data.GuildSerial);
            if (listType == ClubBattleListType.ThisWeekClubData)
            {
                if (data.IsMyClub)
                {
                    BattleStatusData.MyClubData = data;
                }
                data.LowRankMarkType = ParseLowRankMarkType(data);
                ReachedNextLeagueCheck(data);
                BattleClubDictionary.Add(data.GuildSerial, data);
            }

            data.EmblemBorder = Data.emblemBorder[i];
            CurrBattleClubData.Add(data);
        }

        BattleClubDatas[(int)listType] = CurrBattleClubData;
        // Last week's top three are extracted only while the league is in preparation, and only
        // after the slot has been stored.
        if (listType == ClubBattleListType.LastWeekClubData && BattleStatusData.BattleStatus == BattleStatusType.PrepareBattle)
        {
            ParseLastWeekWinnerData();
        }

        if (this.ReceivedGuildLeagueListData != null)
            ReceivedGuildLeagueListData((int)listType);
    }

    /// <summary>
    /// Fills LastWeekBattleWinner with exactly three entries: the first three clubs of last week's
    /// list in server order, padded with nulls, so two clubs give [club1, club2, null]. The
    /// LastWeekClubData slot must already be filled.
    /// </summary>
    private void ParseLastWeekWinnerData()
    {
        BattleStatusData.LastWeekBattleWinner.Clear();

        int count = 0;
        if (BattleClubDatas[(int)ClubBattleListType.LastWeekClubData].Count >= 3)
        {
            count = 3;
        }
        else
        {
            count = BattleClubDatas[(int)ClubBattleListType.LastWeekClubData].Count;
        }

        for (int i = 0; i < count; i++)
        {
            BattleStatusData.LastWeekBattleWinner.Add(BattleClubDatas[(int)ClubBattleListType.LastWeekClubData][i]);
        }

        for (int i = 0; i < 3 - count; i++)
        {
            BattleStatusData.LastWeekBattleWinner.Add(null);
        }
    }

    /// <summary>
    /// Maps the league state to a Prepare status and writes it to BattleStatus. When the round has
    /// opened and time remains, with both elapseOpenTime and remainTime above zero, it returns the
    /// matching Progress status instead. InProgress becomes true in that window even for
    /// PrepareBattle and FinishBattle, which are returned unchanged. An unknown state falls back to
    /// PrepareBattle after a debug popup.
    /// </summary>
    BattleStatusType ParseLeagueState(rs_guild_league_info data)
    {
        BattleStatusData.InProgress = false;
        switch ((GuildLeagueState)data.leagueState)
        {
            case GuildLeagueState.GUILD_LEAGUE_BEFORE:
                BattleStatusData.BattleStatus = BattleStatusType.PrepareBattle;
                break;
            case GuildLeagueState.LEAGUE_32:
                BattleStatusData.BattleStatus = BattleStatusType.Rank32_Prepare;
                break;
            case GuildLeagueState.LEAGUE_16:
                BattleStatusData.BattleStatus = BattleStatusType.Rank16_Prepare;
                break;
            case GuildLeagueState.LEAGUE_8:
                BattleStatusData.BattleStatus = BattleStatusType.Rank8_Prepare;
                break;
            case GuildLeagueState.LEAGUE_4:
                BattleStatusData.BattleStatus = BattleStatusType.Rank4_Prepare;
                break;
            case GuildLeagueState.LEAGUE_2:
                BattleStatusData.BattleStatus = BattleStatusType.Rank2_Prepare;
                break;
            case GuildLeagueState.LEAGUE_FINISH:
                BattleStatusData.BattleStatus = BattleStatusType.FinishBattle;
                break;
            default:
                GeneralUtils.DebugPopup("Unrecognized League State Error");
                BattleStatusData.BattleStatus = BattleStatusType.PrepareBattle;
                break;
        }

        if (data.elapseOpenTime > 0 && data.remainTime > 0)
        {
            BattleStatusData.InProgress = true;
            switch (BattleStatusData.BattleStatus)
            {
                case BattleStatusType.PrepareBattle:
                    break;
                case BattleStatusType.Rank32_Prepare:
                    return BattleStatusType.Rank32_Progress;
                case BattleStatusType.Rank16_Prepare:
                    return BattleStatusType.Rank16_Progress;
                case BattleStatusType.Rank8_Prepare:
                    return BattleStatusType.Rank8_Progress;
                case BattleStatusType.Rank4_Prepare:
                    return BattleStatusType.Rank4_Progress;
                case BattleStatusType.Rank2_Prepare:
                    return BattleStatusType.Rank2_Progress;
                case BattleStatusType.FinishBattle:
                    break;
                default:
                    GeneralUtils.DebugPopup("League State Error");
                    return BattleStatusType.PrepareBattle;
            }
        }

        return BattleStatusData.BattleStatus;


    }

    /// <summary>
    /// Chooses what the info panel shows. It returns NoClub without a club and LowRank when the
    /// club has no rank; during an active round it returns LowRank or InProgress by rank, and
    /// before or after the league it returns NoClub.
    /// </summary>
    BattleInfoShowDataType ParseInfoState(rs_guild_league_info data)
    {
        if (myAccount.guildSerial == 0)
        {
            return BattleInfoShowDataType.NoClub;
        }

        if (data.currRank == 0)
        {
            return BattleInfoShowDataType.LowRank;
        }

        if ((GuildLeagueState)data.leagueState != GuildLeagueState.GUILD_LEAGUE_BEFORE
            && (GuildLeagueState)data.leagueState != GuildLeagueState.LEAGUE_FINISH)
        {
            // The raw state value is compared with the rank as a number of places: state 16 with
            // rank 20 gives LowRank, and rank 9 gives InProgress.
            if (data.currRank > data.leagueState)
            {
                return BattleInfoShowDataType.LowRank;
            }
            return BattleInfoShowDataType.InProgress;
        }

        return BattleInfoShowDataType.NoClub;
    }

    /// <summary>
    /// Picks a failure mark from LeagueState and TotalRank, checking brackets from 16 down to the
    /// final, and the first match wins. The &lt;= tests rely on GuildLeagueState's numeric order,
    /// so a state counts for a bracket when its value is at most that bracket's. Before the league,
    /// and for clubs that pass every test, the result is NoMark.
    /// </summary>
    LowRankMarkType ParseLowRankMarkType(BattleClubData data)
    {
        if ((GuildLeagueState)LeagueState == GuildLeagueState.GUILD_LEAGUE_BEFORE)
            return LowRankMarkType.NoMark;
        else if ((GuildLeagueState)LeagueState <= GuildLeagueState.LEAGUE_16 && data.TotalRank > 16)
            return LowRankMarkType.Fail16;
        else if ((GuildLeagueState)LeagueState <= GuildLeagueState.LEAGUE_8 && data.TotalRank > 8)
            return LowRankMarkType.Fail8;
        else if ((GuildLeagueState)LeagueState <= GuildLeagueState.LEAGUE_4 && data.TotalRank > 4)
            return LowRankMarkType.Fail4;
        else if ((GuildLeagueState)LeagueState <= GuildLeagueState.LEAGUE_2 && data.TotalRank > 2)
            return LowRankMarkType.Fail2;
        else if ((GuildLeagueState)LeagueState == GuildLeagueState.LEAGUE_FINISH && data.TotalRank > 1)
            return LowRankMarkType.FailWin;

        return LowRankMarkType.NoMark;
    }

    /// <summary>
    /// Marks a club that has already secured the next round. Clubs with a failure mark are skipped,
    /// and so are states before the start or after the finish. The state test comes before the
    /// TargetScore read, so ClubLeagueTable is only read in states for which UpdateLeagueState
    /// loads it.
    /// </summary>
    void ReachedNextLeagueCheck(BattleClubData data)
    {
        if (data.LowRankMarkType != LowRankMarkType.NoMark
            || (GuildLeagueState)LeagueState == GuildLeagueState.GUILD_LEAGUE_BEFORE
            || (GuildLeagueState)LeagueState == GuildLeagueState.LEAGUE_FINISH)
        {
            return;
        }
        if (!(data.CurrentBattleScore >= ClubLeagueTable.TargetScore))
        {
            return;
        }

        // 현황 팝업 닫혔으면 관계없이 클리어처리
        if (BattleStatusData.InProgress == false)
        {
            // The club is also left unmarked and not counted.
            ReachedNextLeagueClubs.Clear();
            return;
        }

        // The first matching bracket sets the mark: when LeagueState's value is above LEAGUE_16's,
        // a rank-12 club gets Reach16 even though it is also within 8.
        if ((GuildLeagueState)LeagueState > GuildLeagueState.LEAGUE_16 && data.TotalRank <= 16)
        {
            data.NextLeagueMarkType = NextLeagueMarkType.Reach16;
        }
        else if ((GuildLeagueState)LeagueState > GuildLeagueState.LEAGUE_8 && data.TotalRank <= 8)
        {
            data.NextLeagueMarkType = NextLeagueMarkType.Reach8;
        }
        else if ((GuildLeagueState)LeagueState > GuildLeagueState.LEAGUE_4 && data.TotalRank <= 4)
        {
            data.NextLeagueMarkType = NextLeagueMarkType.Reach4;
        }
        else if ((GuildLeagueState)LeagueState > GuildLeagueState.LEAGUE_2 && data.TotalRank <= 2)
        {
            data.NextLeagueMarkType = NextLeagueMarkType.Reach2;
        }

        // Each serial is added only once, so repeated replies do not throw.
        if (!ReachedNextLeagueClubs.ContainsKey(data.GuildSerial))
        {
            ReachedNextLeagueClubs.Add(data.GuildSerial, false);
        }

        data.ReachedNextLeague = true;
        // This counter is reset to 0 at the start of each list reply.
        this.BattleStatusData.ConfirmedNextRoundTeamCount++;
    }

    private void ParseLeagueMatchInfoData(rs_league_match_info Data)
    {
        UpdateLeagueState(Data.leagueState);
    }

    /// <summary>
    /// Stores the state in both the model and BattleStatusData and loads the league table for
    /// active states. It also sets the next-round label for each bracket, while other states keep
    /// the previous label.
    /// </summary>
    void UpdateLeagueState(int leagueState)
    {
        LeagueState = leagueState;
        BattleStatusData.LeagueState = leagueState;

        if (LeagueState != (int)GuildLeagueState.GUILD_LEAGUE_BEFORE && (GuildLeagueState)LeagueState != GuildLeagueState.LEAGUE_FINISH)
        {
            ClubLeagueTable = TableUtil.clubLeagueTable(LeagueState);
        }

        switch ((GuildLeagueState)leagueState)
        {
            case GuildLeagueState.LEAGUE_32:
                BattleStatusData.NextLeagueState = Localization.Get("22000681");
                break;
            case GuildLeagueState.LEAGUE_16:
                BattleStatusData.NextLeagueState = Localization.Get("22000682");
                break;
            case GuildLeagueState.LEAGUE_8:
                BattleStatusData.NextLeagueState = Localization.Get("22000683");
                break;
            case GuildLeagueState.LEAGUE_4:
                BattleStatusData.NextLeagueState = Localization.Get("22000684");
                break;
            case GuildLeagueState.LEAGUE_2:
                BattleStatusData.NextLeagueState = Localization.Get("22000685");
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Requests the next page of LastWeekClubData guilds while rankClubList holds fewer than
    /// renkCardMaxCount clubs. The offset is requsetSendCount times the page size, so with a page
    /// size of 10, after two replies it asks for 10 entries starting at offset 20. A loading screen
    /// is then added.
    /// </summary>
    public void RequestGuildList()
    {
        if (rankClubList.Count >= renkCardMaxCount)
        {
            return;
        }
        MonoSingleton<NetworkSession>.Instant.On_rq_guildlist((int)ClubBattleListType.LastWeekClubData, requsetSendCount * rankCardRQcount, rankCardRQcount);
        PopupManager.Instant.AddLoadingScreen(true);
    }
    /// <summary>
    /// Fills slots 0 and 1 of BattleClubDatas with 32 generated clubs each; higher serials get a
    /// higher TotalScore but a lower CurrentBattleScore.
    /// </summary>
    private void ClubListDataUnitTest()
    {

        for (int j = 0; j < 2; j++)
        {
            List<BattleClubData> CurrBattleClubData = new List<BattleClubData>();
            for (int i = 1; i <= 32; i++)
            {
                string name = string.Empty;
                switch (j)
                {
                    case (int)ClubBattleListType.ThisWeekClubData:
                        name = "현재 시즌 ";
                        break;
                    case (int)ClubBattleListType.LastWeekClubData:
                        name = "지난 시즌 ";
                        break;
                }

                BattleClubData data = new BattleClubData();
                data.GuildSerial = i;
                data.Name = name + i.ToString();
                data.Level = i;
                data.MemberCount = i;
                data.MaxMemberCount = 50;
                data.Emblem = GeneralUtils.ClubEmblemSprite(UnityEngine.Random.Range(1, 10) + 1000);
                data.TotalScore = i * 50;
                data.TotalRank = i;
                data.LastWeekRank = i;
                data.CurrentBattleScore = (32 - i) * 10;

                if ((ClubBattleListType)j == ClubBattleListType.ThisWeekClubData)
                {
                    data.LowRankMarkType = ParseLowRankMarkType(data);
                }
                CurrBattleClubData.Add(data);
            }
            BattleClubDatas[j] = CurrBattleClubData;
        }
    }

    /// <summary>
    /// Forces Rank8_Progress and runs the matching sample setup; only PrepareBattle, Rank32_Prepare
    /// and Rank8_Progress have one.
    /// </summary>
    private void BattleStatusUnitTest()
    {
        BattleStatusData.BattleStatus = BattleStatusType.Rank8_Progress;
        BattleStatusData.BattleInfoShowData = BattleInfoShowDataType.InProgress;

        switch (BattleStatusData.BattleStatus)
        {
            case BattleStatusType.PrepareBattle:
                PrepareBattle();
                break;
            case BattleStatusType.Rank32_Prepare:
                PrepareRank32();
                break;
            case BattleStatusType.Rank32_Progress:
                break;
            case BattleStatusType.Rank16_Prepare:
                break;
            case BattleStatusType.Rank16_Progress:
                break;
            case BattleStatusType.Rank8_Prepare:
                break;
            case BattleStatusType.Rank8_Progress:
                PrepareRank8();
                break;
            case BattleStatusType.Rank4_Prepare:
                break;
            case BattleStatusType.Rank4_Progress:
                break;
            case BattleStatusType.Rank2_Prepare:
                break;
            case BattleStatusType.Rank2_Progress:
                break;
            case BattleStatusType.FinishBattle:
                break;
            default:
                break;
        }

    }

    /// <summary>
    /// Appends three generated winners to LastWeekBattleWinner without clearing it first.
    /// </summary>
    private void PrepareBattle()
    {
        BattleStatusData.BattleStatus = BattleStatusType.PrepareBattle;
        for (int i = 1; i < 4; i++)
        {
            string name = "지난주승리 ";

            BattleClubData data = new BattleClubData();
            data.GuildSerial = i;
            data.Name = name + i.ToString();
            data.Level = i;
            data.MemberCount = i;
            data.MaxMemberCount = 50;
            data.Emblem = GeneralUtils.ClubEmblemSprite(UnityEngine.Random.Range(1, 10) + 1000);

            data.TotalScore = i * 50;
            data.TotalRank = i;
            data.LastWeekRank = i;
            data.CurrentBattleScore = (32 - i) * 10;

            BattleStatusData.LastWeekBattleWinner.Add(data);
        }
    }

    /// <summary>
    /// Builds a league info reply with state 32 and 5 to 10 members, since Random.Range's int upper
    /// bound is exclusive. It feeds the reply through ParseGuildLeagueInfoData, which also sends
    /// the league list request.
    /// </summary>
    private void PrepareRank32()
    {
        rs_guild_league_info data = new rs_guild_league_info();
        data.leagueID = 1;
        data.roundID = 1;
        data.leagueState = 32;
        data.elapseOpenTime = -1L;
        data.currRank = 5;
        data.currScore = 100;
        data.myScore = 32;
        data.joinMemberSerial = new List<long>();
        data.memberNickname = new List<string>();
        data.memberProfile = new List<string>();
        data.memberGrade = new List<int>();
        data.memberLv = new List<int>();
        data.memberLocation = new List<int>();
        data.memberScore = new List<int>();

        int randomCount = UnityEngine.Random.Range(5, 11);
        for (int i = 0; i < randomCount; i++)
        {
            data.joinMemberSerial.Add(i);
            data.memberNickname.Add("멤버 " + i);
            data.memberProfile.Add("https://www.petfinder.com/wp-content/uploads/2012/11/140272627-grooming-needs-senior-cat-632x475.jpg");
            data.memberGrade.Add(105);
            data.memberLv.Add(2 * i + 1);
            data.memberLocation.Add(31);
            data.memberScore.Add(300 * i);
        }
        ParseGuildLeagueInfoData(data);
    }

    /// <summary>
    /// Works like PrepareRank32, but with state 8.
    /// </summary>
    private void PrepareRank8()
    {
        rs_guild_league_info data = new rs_guild_league_info();
        data.leagueID = 1;
        data.roundID = 1;
        data.leagueState = 8;
        data.elapseOpenTime = -1L;
        data.currRank = 5;
        data.currScore = 100;
        data.myScore = 32;
        data.joinMemberSerial = new List<long>();
        data.memberNickname = new List<string>();
        data.memberProfile = new List<string>();
        data.memberGrade = new List<int>();
        data.memberLv = new List<int>();
        data.memberLocation = new List<int>();
        data.memberScore = new List<int>();
        int randomCount = UnityEngine.Random.Range(5, 11);
        for (int i = 0; i < randomCount; i++)
        {
            data.joinMemberSerial.Add(i);
            data.memberNickname.Add("멤버 " + i);
            data.memberProfile.Add("https://www.petfinder.com/wp-content/uploads/2012/11/140272627-grooming-needs-senior-cat-632x475.jpg");
            data.memberGrade.Add(105);
            data.memberLv.Add(2 * i + 1);
            data.memberLocation.Add(31);
            data.memberScore.Add(300 * i);
        }

        ParseGuildLeagueInfoData(data);
    }
}
