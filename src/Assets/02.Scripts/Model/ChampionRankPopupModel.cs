/*
 * Holds the champion ranking state for a popup: the paged current ranking list, the player's own
 * row, last week's results and a prize table entry. Parse methods read protocol responses made of
 * parallel lists indexed together, build Ranking or LastWeekResult objects, and raise events for
 * the controllers. RequestListData pages through results by offset until rankData reaches
 * maxDataCount, RequestMyData asks once for the player's row, and ResetData clears the paging
 * state before a fresh load.
 */
using System.Collections.Generic;

public class ChampionRankPopupModel {
    public delegate void _FakeChampionPopupConfig();
    public delegate void _ReceiveChampionPopupConfig();
    public delegate void _ReceiveChampionListData();
    public delegate void _ReceiveChampionMyData();
    public delegate void _NotReceiveChampionListData();

    public delegate void _ReceiveChampionLastRankData();
    public delegate void _ReceiveMyLastRankData();

    public ProfileAccount myAccount;
    
    public event _FakeChampionPopupConfig FakeChampionPopupConfig;
    public void FakeSwitch() {
        TestFakeData();
    }

    public event _ReceiveChampionPopupConfig ReceiveChampionPopupConfig;

    private List<Ranking> _rankData = new List<Ranking>();
    public List<Ranking> rankData { get { return _rankData; } private set { _rankData = value; } }

    private Ranking _myRankData;
    public Ranking myRankData { get { return _myRankData; } private set { _myRankData = value; } }

    public event _ReceiveChampionListData ReceiveChampionListData;
    public event _ReceiveChampionMyData ReceiveChampionMyData;
    public event _NotReceiveChampionListData NotReceiveChampionListData;
    /// <summary>
    /// Set true when a list response is null or empty. The list controller also sets it before
    /// asking for more so that only one page request is pending; ResetData clears it.
    /// </summary>
    public bool isEndData;
    public bool isMyDataReady;
    /// <summary>
    /// Counts page requests already sent and is multiplied by the page size to get the offset. For
    /// example, with a page size of 20, the third request asks from offset 40.
    /// </summary>
    public int requsetSendCount;

    /// <summary>
    /// These initializers read PAM during construction, so PAM must be ready before the model is
    /// created.
    /// </summary>
    private int dataRQcount = LordeTec.PAM.Instant.GetClubBattleListReqCount();
    private int maxDataCount = LordeTec.PAM.Instant.GetClubBattleListMaxCount();
    public LordeTec.BS_RANKPRIZETABLE championRankPrize;
    public ChampionRankPopupModel() {
        myAccount = MonoSingleton<LordeTec.NetData>.Instant.AccountProfile.account;
        FakeChampionPopupConfig += FakeSwitch;
        LoadPrizeInfo();
    }

    public void ParseChampionRankingListData(rs_champ_ranklist Protocol) {
        // A null or empty response marks the end of data. An empty response with no rows loaded
        // raises NotReceiveChampionListData. An empty response after earlier pages still falls
        // through to sort the list and raise ReceiveChampionListData.
        isEndData = (Protocol == null || Protocol.userSerial.Count == 0);

        if (Protocol == null) return;
        if (Protocol.userSerial.Count == 0 && rankData.Count == 0) {
            if (NotReceiveChampionListData != null)
                NotReceiveChampionListData();
            return;
        }
        for (int i = 0; i < Protocol.userSerial.Count; i++) {
            // The player's first row becomes myRankData and is not added to the list. Once
            // isMyDataReady is set, later rows with the player's serial are added like any other
            // row.
            if (Protocol.userSerial[i] == myAccount.serialID && !isMyDataReady) {
                ParseChampionRankingMyData(Protocol, i);
            } else {
                Ranking data = new Ranking();
                data.userSerial = Protocol.userSerial[i];
                data.nickname = Protocol.nickname[i];
                data.profileImageUrl = Protocol.profile[i];
                data.location = Protocol.location[i];
                // Keeps the first byte of BitConverter.GetBytes, which is the low-order byte on
                // little-endian platforms; for example, 3 stays 3.
                data.grade = System.BitConverter.GetBytes(Protocol.grade[i])[0];
                data.lvl = Protocol.level[i];
                data.score = Protocol.battleScore[i];
                data.rank = Protocol.rank[i];
                data.profileBorder = Protocol.profileBorder[i];
                data.avatar = Protocol.avatar[i];
                // Rows beyond maxDataCount are dropped, though they were already read from the
                // response.
                if (rankData.Count < maxDataCount) {
                    rankData.Add(data);
                }
            }
        }
        SortData();
        if (ReceiveChampionListData != null) {
            ReceiveChampionListData();
        }
    }

    /// <summary>
    /// Copies into a new Ranking marked rankType 1 and myRankData true, so the caller's object is
    /// not modified; it then sets isMyDataReady and raises ReceiveChampionMyData.
    /// </summary>
    public void ParseChampionRankingMyData(Ranking rankData) {
        Ranking data = new Ranking();

        data.rankType = 1;
        data.userSerial = rankData.userSerial;
        data.nickname = rankData.nickname;
        data.profileImageUrl = rankData.profileImageUrl;
        data.location = rankData.location;
        data.grade = rankData.grade;
        data.lvl = rankData.lvl;
        data.score = rankData.score;
        data.rank = rankData.rank;
        data.profileBorder = rankData.profileBorder;
        data.avatar = rankData.avatar;
        data.myRankData = true;
        myRankData = data;
        isMyDataReady = true;
        if (ReceiveChampionMyData != null)
            ReceiveChampionMyData();
    }

    /// <summary>
    /// Same result as the overload above, but reads the row at index from the response columns.
    /// </summary>
    public void ParseChampionRankingMyData(rs_champ_ranklist Protocol, int index) {
        Ranking data = new Ranking();

        data.rankType = 1;
        data.userSerial = Protocol.userSerial[index];
        data.nickname = Protocol.nickname[index];
        data.profileImageUrl = Protocol.profile[index];
        data.location = Protocol.location[index];
        data.grade = System.BitConverter.GetBytes(Protocol.grade[index])[0];
        data.lvl = Protocol.level[index];
        data.score = Protocol.battleScore[index];
        data.rank = Protocol.rank[index];
        data.profileBorder = Protocol.profileBorder[index];
        data.avatar = Protocol.avatar[index];
        data.myRankData = true;
        myRankData = data;
        isMyDataReady = true;
        if (ReceiveChampionMyData != null)
            ReceiveChampionMyData();
    }
    public event _ReceiveChampionLastRankData ReceiveChampionLastRankData;
    public event _ReceiveMyLastRankData ReceiveMyLastRankData;

    public void ParseLastWeekRankData(rs_champ_weekresult Protocol) {
        // Previous results are cleared first, so a null response publishes an empty array.
        lastWeekData.Clear();
        lastWeekRankings.LastWeekResults = null;
        lastWeekRankings.MyLastWeekResult = null;
        lastWeekRankings.MyRecordExists = false;
        if (Protocol != null) {
            for (int i = 0; i < Protocol.userSerial.Count; i++) {
                LastWeekResult data = new LastWeekResult();
                // The player's first row goes to MyLastWeekResult instead of the list.
                if (Protocol.userSerial[i] == myAccount.serialID && !lastWeekRankings.MyRecordExists) {
                    ParseMyLastWeekRankData(Protocol, i);
                } else {
                    data.userSerial = Protocol.userSerial[i];
                    data.nickname = Protocol.nickname[i];
                    data.profileImageUrl = Protocol.profile[i];
                    data.location = Protocol.location[i];
                    byte[] b = System.BitConverter.GetBytes(Protocol.grade[i]);
                    data.grade = b[0];
                    data.lvl = Protocol.lv[i];
                    data.score = Protocol.battleScore[i];
                    data.rank = Protocol.rank[i];
                    data.profileBorder = Protocol.profileBorder[i];
                    data.avatar = Protocol.avatar[i];
                    lastWeekData.Add(data);
                }
            }
            // The condition reduces to "more than one row"; rows are sorted by ascending rank.
            if (lastWeekData.Count != 0 && lastWeekData.Count > 1) {
                lastWeekData.Sort((r1, r2) => { return r1.rank.CompareTo(r2.rank); });
            }
        } else {
            lastWeekData = new List<LastWeekResult>();
        }
        lastWeekRankings.LastWeekResults = lastWeekData.ToArray();
        if (ReceiveChampionLastRankData != null) {
            ReceiveChampionLastRankData();
        }
    }

    private MyLastWeekResult myLastWeekData = new MyLastWeekResult();
    public List<LastWeekResult> lastWeekData = new List<LastWeekResult>();
    public LastWeekRankings lastWeekRankings = new LastWeekRankings();

    /// <summary>
    /// Name, profile, location, grade and level come from the local account; only score, rank,
    /// border and avatar come from the response. The same myLastWeekData instance is overwritten on
    /// each parse.
    /// </summary>
    public void ParseMyLastWeekRankData(rs_champ_weekresult Protocol, int protocolIndex) {
        if (myLastWeekData == null) return;
        myLastWeekData.Nickname = myAccount.nickName;
        myLastWeekData.Profile = myAccount.profileURL;
        myLastWeekData.Location = GeneralUtils.ProcessLocation(myAccount.location);
        myLastWeekData.GradeSprite = GeneralUtils.GradeSprite(myAccount.grade);
        myLastWeekData.GradeLeague = GeneralUtils.LeagueName(myAccount.grade);
        myLastWeekData.Lvl = myAccount.lv.ToString();
        myLastWeekData.Score = "" + Protocol.battleScore[protocolIndex];
        myLastWeekData.Rank = Protocol.rank[protocolIndex];
        myLastWeekData.ProfileBorder = Protocol.profileBorder[protocolIndex];
        myLastWeekData.Avatar = Protocol.avatar[protocolIndex];
        lastWeekRankings.MyLastWeekResult = myLastWeekData;
        lastWeekRankings.MyRecordExists = true;
    }

    /// <summary>
    /// 프라이즈 정보 로드
    /// </summary>
    private void LoadPrizeInfo() {
        championRankPrize = null;
        championRankPrize = LordeTec.TableUtil.rankPrizeTable(500);
    }

    private void SortData() {
        if (lastWeekData.Count != 0)
            lastWeekData.Sort(CallBackRankingSort);
        if (rankData.Count != 0)
            rankData.Sort(CallBackRankingSort);
    }

    /// <summary>
    /// 리스트 Sorting 하는 델리게이트메서드
    /// </summary>
    private int CallBackRankingSort(Ranking data1, Ranking data2) {
        // Orders by ascending rank; for example, rank 2 comes before rank 7.
        if (data1.rank < data2.rank)
            return -1;
        else
            return 1;
    }

    private int CallBackRankingSort(LastWeekResult data1, LastWeekResult data2) {
        if (data1.rank < data2.rank)
            return -1;
        else
            return 1;
    }

    public void RequestMyData() {
        // 받아올 내 데이터가 있다면 요청하지 않는다.
        if (isMyDataReady) return;
        // Offset -1 with count 0 is the request for the player's own row. It is skipped once that
        // row has arrived.
        MonoSingleton<LordeTec.NetworkSession>.Instant.On_rq_champ_ranklist(-1, 0);
    }

    public void RequestListData() {
        // 받아올 데이터가 더이상 없다면 요청하지 않는다.
        if (rankData.Count >= maxDataCount) return;
        // The page size is cast to sbyte, so it must stay within -128..127. The loading screen is
        // hidden by the list controller when the reply arrives.
        MonoSingleton<LordeTec.NetworkSession>.Instant.On_rq_champ_ranklist(requsetSendCount * dataRQcount, (sbyte)dataRQcount);
        requsetSendCount++;
        MonoSingleton<PopupManager>.Instant.AddLoadingScreen(true);
    }

    public void ResetData() {
        // Resets only the paging counters and the list; myRankData and last week's data stay as
        // they are.
        isEndData = false;
        isMyDataReady = false;
        requsetSendCount = 0;
        rankData.Clear();
    }

    private void TestFakeData() {
        if (isEndData) {
            return;
        }
        // Setting isEndData makes this run once until ResetData. It adds one random row with rank
        // 0.
        isEndData = true;
        for (int i = 0; i < 1; i++) {
            Ranking data = new Ranking();
            data.rankType = 1;
            data.userSerial = i;
            data.nickname = i.ToString();
            data.profileImageUrl = null;
            data.location = 1;//임시 데이터 국가인덱스
            data.grade = UnityEngine.Random.Range(1, 6);
            data.lvl = UnityEngine.Random.Range(1, 150);
            data.score = UnityEngine.Random.Range(0, 2000);
            data.rank = i;
            rankData.Add(data);
        }
        SortData();
        if (ReceiveChampionListData != null)
            ReceiveChampionListData();
    }
}
