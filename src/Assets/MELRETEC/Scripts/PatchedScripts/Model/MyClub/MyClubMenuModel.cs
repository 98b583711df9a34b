/*
 * Turns guild server packets into the club data the menus read. Guild info fills MyClubData, fires
 * ReceivedGuildData and, when the account is in a club outside the title scene, requests the
 * member list. Member packets arrive as pages that two parsers accumulate. The end packet turns
 * each accumulation into an array sorted by this week's score with the account's own entry in
 * front, then fires ReceivedGuildMemberData. History packets are rebuilt in one pass and fire
 * ReceivedGuildHistoryData, and two checks compare the club and the user against UIDefine limits.
 */
using System.Linq;
using System;
using UnityEngine;
using System.Collections.Generic;

//====================================================
public class ClubMemberData
{
    /// <summary>
    /// One member row parsed from a member-list page; the same shape feeds both the member list and
    /// the management list.
    /// </summary>
    public bool IsMyData;
    public Int64 UserSerial;

    /// <summary>
    /// The parsers overwrite this by comparing the serial with the leader and agent serials in
    /// MyClubData.
    /// </summary>
    public ClubMemberGrade MemberGrade = ClubMemberGrade.Normal;

    public string Name;
    public int Lvl;
    public string ProfileImgURL;
    /// <summary>
    /// The first byte BitConverter returns for the packet's grade int, which is the lowest byte on
    /// little-endian platforms: 105 stays 105, while 258 becomes 2.
    /// </summary>
    public int Grade;
    public string Location;

    public int profileBorder;
    public int avatar;

    public int ThisWeekScore;
    public int LastWeekScore;

    public bool IsLoggedIn;
    public string LastLoginTime;

    /// <summary>
    /// The inverse of the packet's donate check: 0 gives true, and any nonzero value gives false.
    /// </summary>
    public bool IsAttendanceDone;

    public bool Selected;

    public int CurrentBattleScore;
}

//====================================================
public class ClubHistoryData
{
    public int Type;
    /// <summary>
    /// Holds the localized display string built from the packet date, not a raw timestamp.
    /// </summary>
    public string Date;
    public int IntParam;
    public string StringParam;
}

//====================================================
public class MyClubMenuModel
{
    /// <summary>
    /// The entry whose serial equals the account's serialID; null until a page containing it is
    /// parsed, which IsMyLastWeekClubPointEnough checks.
    /// </summary>
    public ClubMemberData MyClubMemberData;
    /// <summary>
    /// Rebuilt at each end packet: the own and leader entries from tempClubMemberData first, then
    /// everyone else by this week's score, highest first.
    /// </summary>
    public ClubMemberData[] MyClubMembers;
    /// <summary>
    /// The management view of the same members: the own entry first, then the rest by this week's
    /// score, highest first.
    /// </summary>
    public ClubMemberData[] ClubManagementMembers;

    /// <summary>
    /// Null until the first history packet whose result is not 1.
    /// </summary>
    public ClubHistoryData[] MyClubHistory;

    private ProfileAccount myAccount;

    public delegate void _ReceivedGuildData();
    public event _ReceivedGuildData ReceivedGuildData;

    /// <summary>
    /// Page accumulators, cleared by a page whose pageIndex is 0 or less and read by the end
    /// handler. tempClubMemberData gets only entries whose serial equals GetMySerialID(), and the
    /// list gets everyone else.
    /// </summary>
    List<ClubMemberData> myClubMembersList = new List<ClubMemberData>();
    Dictionary<long, ClubMemberData> tempClubMemberData = new Dictionary<long, ClubMemberData>();

    /// <summary>
    /// The same split for the management view, with own entries in tempClubMemberList.
    /// </summary>
    List<ClubMemberData> clubManagementMemberData = new List<ClubMemberData>();
    List<ClubMemberData> tempClubMemberList = new List<ClubMemberData>();

    /// <summary>
    /// Created up front, so it is non-null unless reassigned.
    /// </summary>
    public ClubData MyClubData = new ClubData();

    //===========================================================
    public MyClubMenuModel()
    {
        ReferenceManager.GuildData += ParseClubInfo;
        ReferenceManager.GuildMemberData += ParseClubMemberData;
        ReferenceManager.GuildMemberDataEnd += ParseClubMemberDataEnd;
        ReferenceManager.GuildHistoryData += ParseClubHistoryData;
        ReferenceManager.GuildStatusData += ParseGuildStatusData;

        myAccount = LordeTec.NetData.Instant.AccountProfile.account;
    }
    
    //===========================================================
    void ParseClubInfo(rs_guild_info Data)
    {
        MyClubData.GuildSerial = Data.guildSerial;
        MyClubData.Name = Data.guildName;
        MyClubData.Description = Data.guildDesc;

        MyClubData.Level = Data.guildLevel;
        MyClubData.MemberCount = Data.memberCount;
        MyClubData.MaxMemberCount = Data.maxMemberCount;
        MyClubData.Emblem = Data.guildEmblem;
        MyClubData.EmblemSprite = GeneralUtils.ClubEmblemSprite(Data.guildEmblem);

        MyClubData.TotalScore = Data.totalScore;
        MyClubData.WeeklyScore = Data.weeklyScore;

        MyClubData.TotalRank = Data.totalRank;
        MyClubData.WeeklyRank = Data.weeklyRank;
        MyClubData.LastWeekRank = Data.lastWeekRankOrder;
        MyClubData.LastWeekRankString = string.Format(Localization.Get("22000572"), MyClubData.LastWeekRank);
        // Any nonzero isAutoJoin becomes true.
        MyClubData.IsAutoJoin = Convert.ToBoolean(Data.isAutoJoin);

        MyClubData.LeaderSerial = Data.leaderSerial;
        MyClubData.AgentSerial = Data.agentSerial;
        MyClubData.Notice = Data.guildNotice;

        MyClubData.NewAttendanceCount = Data.currDonateCount;
        MyClubData.OldAttendanceCount = Data.lastDonateCount;

        MyClubData.EmblemBorder = Data.emblemBorder;
    
        // Listeners run before the member request below is sent.
        if (ReceivedGuildData != null)
            ReceivedGuildData();

        // 타이틀에서는 절대 패킷 보내지 않는다.
        if (MyClubData.GuildSerial != 0 && TitleScene.Instant == null)
        {
            // A GuildSerial of 0 is treated as no club, so no request is sent. The reply comes
            // back as ParseClubMemberData pages followed by ParseClubMemberDataEnd.
            LordeTec.NetworkSession.Instant.On_rq_guild_members();
        }
    }


    //===========================================================
    public void ParseGuildStatusData(rs_guild_status Data)
    {
        // True whenever the packet lists at least one status index.
        MyClubData.isBuffActive = Data.statusIndex.Count > 0;
    }
    //===========================================================
    public delegate void _ReceivedGuildMemberData();
    /// <summary>
    /// Fired once per end packet, after both member arrays have been rebuilt.
    /// </summary>
    public event _ReceivedGuildMemberData ReceivedGuildMemberData;

    /// <summary>
    /// Each page feeds both accumulators from the same packet.
    /// </summary>
    void ParseClubMemberData(rs_guild_member_list Data)
    {
        ParseMyClubMemberListData(Data);
        ParseClubManagementMemberListData(Data);
    }

    /// <summary>
    /// Both arrays are built before the event fires, so listeners see them complete.
    /// </summary>
    void ParseClubMemberDataEnd(rs_guild_member_list_end Data)
    {
        ParseMyClubMemberListDataEnd();
        ParseClubManagementMemberListDataEnd();

        if (ReceivedGuildMemberData != null)
            ReceivedGuildMemberData();
    }

    //===========================================================
    void ParseMyClubMemberListData(rs_guild_member_list Data)
    {
        // A page with pageIndex 0 or less starts a new list; any higher index appends to whatever
        // is already held.
        if (Data.pageIndex <= 0)
        {
            myClubMembersList.Clear();
            tempClubMemberData.Clear();
        }

        // The packet's lists are parallel and indexed by i, so each must be at least as long as
        // memberSerials.
        for (int i = 0; i < Data.memberSerials.Count; i++)
        {
            ClubMemberData member = new ClubMemberData();

            member.UserSerial = Data.memberSerials[i];
            member.Name = Data.memberNames[i];
            member.Lvl = Data.memberLevels[i];
            member.ProfileImgURL = Data.memberProfiles[i];
            var bytes = BitConverter.GetBytes(Data.memberGrades[i]);
            member.Grade = bytes[0];
            member.Location = GeneralUtils.ProcessLocation(Data.memberLocations[i]);
            member.ThisWeekScore = Data.weeklyScores[i];
            member.LastWeekScore = Data.lastWeekScores[i];
            member.IsLoggedIn = Convert.ToBoolean(Data.memberLogins[i]);
            member.LastLoginTime = GeneralUtils.ParseRemainingTime(Data.loginElapseDate[i]);
            member.IsAttendanceDone = !Convert.ToBoolean(Data.donateCheck[i]);
            member.IsMyData = member.UserSerial == myAccount.serialID;
            member.profileBorder = Data.memberProfileBorders[i];
            member.avatar = Data.memberAvatars[i];
            // Leader is checked first, so a serial that matches both the leader and the agent
            // becomes Leader.
            if (Data.memberSerials[i] == MyClubData.LeaderSerial)
            {
                member.MemberGrade = ClubMemberGrade.Leader;
            }
            else if (Data.memberSerials[i] == MyClubData.AgentSerial)
            {
                member.MemberGrade = ClubMemberGrade.Agent;
            }
            else
            {
                member.MemberGrade = ClubMemberGrade.Normal;
            }

            // Every grade is routed the same way: the own entry, matched by GetMySerialID(), goes
            // into the dictionary, and all others go into the list. Dictionary.Add throws if the
            // same serial arrives twice before a first page clears it.
            switch (member.MemberGrade)
            {
                case ClubMemberGrade.Leader:
                    if (member.UserSerial == MonoSingleton<LordeTec.NetData>.Instant.GetMySerialID())
                        tempClubMemberData.Add(Data.memberSerials[i], member);
                    else
                        myClubMembersList.Add(member);
                    break;

                case ClubMemberGrade.Agent:
                    if (member.UserSerial == MonoSingleton<LordeTec.NetData>.Instant.GetMySerialID())
                        tempClubMemberData.Add(Data.memberSerials[i], member);
                    else
                        myClubMembersList.Add(member);
                    break;

                case ClubMemberGrade.Normal:
                    if (member.UserSerial == MonoSingleton<LordeTec.NetData>.Instant.GetMySerialID())
                        tempClubMemberData.Add(Data.memberSerials[i], member);
                    else
                        myClubMembersList.Add(member);
                    break;
            }

            // Matched against myAccount.serialID, separately from the GetMySerialID() check above.
            if (Data.memberSerials[i] == myAccount.serialID)
            {
                MyClubMemberData = member;
            }
        }
    }

    //===========================================================
    void ParseMyClubMemberListDataEnd()
    {
        // Array.Sort orders by score ascending and Reverse flips it, so scores 200, 0, 400 end as
        // 400, 200, 0; entries with equal scores keep no guaranteed order.
        MyClubMembers = myClubMembersList.ToArray();

        Array.Sort(MyClubMembers,
        delegate (ClubMemberData member1, ClubMemberData member2)
        {
            return member1.ThisWeekScore.CompareTo(member2.ThisWeekScore);
        });

        Array.Reverse(MyClubMembers);

        // 가장 위에 임시 클럽장 데이터 추가.

        List<ClubMemberData> tempP = new List<ClubMemberData>();
        ClubMemberData tempLeader1;
        // Takes the first entry in the dictionary's key enumeration, or null when the dictionary
        // is empty.
        tempLeader1 = tempClubMemberData.Count > 0 ? tempClubMemberData[tempClubMemberData.Keys.ToArray()[0]] : null;

        // If that entry is the account's own and the account is the leader, it alone goes in
        // front. Otherwise the own entry and then the leader entry are each added only if the
        // dictionary holds them, and a log line is written for each one missing.
        if (tempLeader1 != null && tempLeader1.UserSerial == myAccount.serialID && tempLeader1.UserSerial == MyClubData.LeaderSerial)
        {
            tempP.Add(tempLeader1);
        }
        else
        {
            if (tempClubMemberData.ContainsKey(myAccount.serialID))
            {
                tempP.Add(tempClubMemberData[myAccount.serialID]);
            }
            else
            {
                LogFile.Write("tempClubMemberData[myAccount.serialID] == null !!!");
            }

            if (tempClubMemberData.ContainsKey(MyClubData.LeaderSerial))
            {
                tempP.Add(tempClubMemberData[MyClubData.LeaderSerial]);
            }
            else
            {
                LogFile.Write("tempClubMemberData[myAccount.serialID] == null !!!");
            }
        }
        
        // The sorted remaining members follow the front entries.
        tempP.AddRange(MyClubMembers.ToList());

        MyClubMembers = tempP.ToArray();
    }

    //===========================================================
    void ParseClubManagementMemberListData(rs_guild_member_list Data)
    {
        // Same paging rule as the member list: index 0 or less clears, and any higher index
        // appends.
        if (Data.pageIndex <= 0)
        {
            clubManagementMemberData.Clear();
            tempClubMemberList.Clear();
        }

        for (int i = 0; i < Data.memberSerials.Count; i++)
        {
            ClubMemberData member = new ClubMemberData();

            member.UserSerial = Data.memberSerials[i];
            member.Name = Data.memberNames[i];
            member.Lvl = Data.memberLevels[i];
            member.ProfileImgURL = Data.memberProfiles[i];
            var bytes = BitConverter.GetBytes(Data.memberGrades[i]);
            member.Grade = bytes[0];
            member.Location = GeneralUtils.ProcessLocation(Data.memberLocations[i]);
            member.ThisWeekScore = Data.weeklyScores[i];
            member.LastWeekScore = Data.lastWeekScores[i];
            member.IsLoggedIn = Convert.ToBoolean(Data.memberLogins[i]);
            member.LastLoginTime = GeneralUtils.ParseRemainingTime(Data.loginElapseDate[i]);
            member.IsAttendanceDone = !Convert.ToBoolean(Data.donateCheck[i]);
            member.IsMyData = member.UserSerial == myAccount.serialID;
            member.profileBorder = Data.memberProfileBorders[i];
            member.avatar = Data.memberAvatars[i];
            
            if (Data.memberSerials[i] == MyClubData.LeaderSerial)
            {
                member.MemberGrade = ClubMemberGrade.Leader;
            }
            else if (Data.memberSerials[i] == MyClubData.AgentSerial)
            {
                member.MemberGrade = ClubMemberGrade.Agent;
            }
            else
            {
                member.MemberGrade = ClubMemberGrade.Normal;
            }

            // Same routing for every grade: own entries go to tempClubMemberList, and all others
            // go to clubManagementMemberData.
            switch (member.MemberGrade)
            {
                case ClubMemberGrade.Leader:
                    if (member.UserSerial == MonoSingleton<LordeTec.NetData>.Instant.GetMySerialID())
                        tempClubMemberList.Add(member);
                    else
                        clubManagementMemberData.Add(member);
                    break;

                case ClubMemberGrade.Agent:
                    if (member.UserSerial == MonoSingleton<LordeTec.NetData>.Instant.GetMySerialID())
                        tempClubMemberList.Add(member);
                    else
                        clubManagementMemberData.Add(member);
                    break;

                case ClubMemberGrade.Normal:
                    if (member.UserSerial == MonoSingleton<LordeTec.NetData>.Instant.GetMySerialID())
                        tempClubMemberList.Add(member);
                    else
                        clubManagementMemberData.Add(member);
                    break;
            }
        }
    }

    //===========================================================
    void ParseClubManagementMemberListDataEnd()
    {
        // Sorted ascending by this week's score and then reversed, giving highest first.
        ClubManagementMembers = clubManagementMemberData.ToArray();

        Array.Sort(ClubManagementMembers,
        delegate (ClubMemberData member1, ClubMemberData member2)
        {
            return member1.ThisWeekScore.CompareTo(member2.ThisWeekScore);
        });

        Array.Reverse(ClubManagementMembers);

        // The sorted rest are appended after the own entries that were already collected in
        // tempClubMemberList.
        tempClubMemberList.AddRange(ClubManagementMembers.ToList());
        ClubManagementMembers = tempClubMemberList.ToArray();
    }

    //===========================================================
    public delegate void _ReceivedGuildHistoryData();
    public event _ReceivedGuildHistoryData ReceivedGuildHistoryData;

    void ParseClubHistoryData(rs_guild_history Data)
    {
        // On result 1 a debug popup is shown and the method returns, keeping the previous
        // MyClubHistory and firing no event.
        if (Data.result == 1)   // Not In Guild
        {
            GeneralUtils.DebugPopup("길드 없는데 길드 히스토리 요청 에러");
            return;
        }

        // The array length comes from historyType; historyDate, intParam and strParam are read at
        // the same indexes.
        MyClubHistory = new ClubHistoryData[Data.historyType.Count];

        for (int i = 0; i < Data.historyType.Count; i++)
        {
            ClubHistoryData history = new ClubHistoryData();

            history.Type = Data.historyType[i];

            // The packet date is converted with GeneralUtils.GetDate, formatted as yyyy.MM.dd and
            // inserted into the localized template.
            history.Date = string.Format(Localization.Get("22000556"), GeneralUtils.GetDate(Data.historyDate[i]).ToString("yyyy.MM.dd"));
            history.IntParam = Data.intParam[i];
            history.StringParam = Data.strParam[i];

            MyClubHistory[i] = history;
        }

        if (ReceivedGuildHistoryData != null)
            ReceivedGuildHistoryData();
    }

    //===========================================================
    public bool IsMyClubInRank()
    {
        // Since MyClubData is created at construction, this branch runs only if it has been set to
        // null.
        if (MyClubData == null)
        {
            GeneralUtils.DebugPopup("내 클럽 정보 로딩전에 클럽 랭킹 데이터 요청");
            return false;
        }
        
        // True when the rank number is at or below the limit; with a limit of 10, a rank of 3
        // passes and a rank of 12 does not.
        return (MyClubData.LastWeekRank <= UIDefine.ClubGachaLastWeekRankLimit);
    }

    //===========================================================
    public bool IsMyLastWeekClubPointEnough()
    {
        // Null until member pages have been parsed. Leader and agent pass regardless of score;
        // every other member needs a last-week score at or above
        // UIDefine.ClubGachaWeeklyPointLimit.
        if (MyClubMemberData == null)
        {
            GeneralUtils.DebugPopup("내 클럽 멤버 정보 로딩전에 내 지난주 기여도 데이터 요청");
            return false;
        }

        // 부장급 이상
        if(MyClubMemberData.MemberGrade == ClubMemberGrade.Leader || MyClubMemberData.MemberGrade == ClubMemberGrade.Agent)
            return true;
        
        // 지난 주 기여도 판단
        return (MyClubMemberData.LastWeekScore >= UIDefine.ClubGachaWeeklyPointLimit);
    }

    //===========================================================
    void UnitTest()
    {
        // Runs ParseClubInfo on a sample packet, which overwrites MyClubData; with serial 1234
        // outside the title scene, it also sends a member request.
        rs_guild_info guildData = new rs_guild_info();

        guildData.guildSerial = 1234;
        guildData.guildName = "내 길드 TEST";
        guildData.guildDesc = "출석 열심 열심";

        guildData.guildLevel = 10;
        guildData.memberCount = 15;
        guildData.maxMemberCount = 30;
        guildData.guildEmblem = 5;

        guildData.totalScore = 1000;
        guildData.weeklyScore = 200;

        guildData.totalRank = 4;
        guildData.weeklyRank = 15;
        guildData.lastWeekRank = 2;
        guildData.isAutoJoin = 1;

        guildData.leaderSerial = 5;
        guildData.guildNotice = "단톡방 가입 ㄱㄱ~";

        ParseClubInfo(guildData);
    }

    //===========================================================
    public void ClubMemberUnitTest()
    {
        // Builds a sample member page and marks the account as leader before parsing it.
        rs_guild_member_list clubMemberList = new rs_guild_member_list();

        clubMemberList.memberSerials = new List<Int64>();
        clubMemberList.memberNames = new List<String>();
        clubMemberList.memberProfiles = new List<String>();
        clubMemberList.memberGrades = new List<Int32>();
        clubMemberList.memberLevels = new List<Int32>();
        clubMemberList.memberLocations = new List<Int32>();
        clubMemberList.memberLogins = new List<Byte>();
        clubMemberList.loginElapseDate = new List<long>();
        clubMemberList.totalScores = new List<Int32>();
        clubMemberList.weeklyScores = new List<Int32>();
        clubMemberList.lastWeekScores = new List<Int32>();

        // The loop bound comes from the MemberCount of earlier info data; a count of 0 or 1 adds
        // no sample members. Sample serials run 0, 1, 2 and so on.
        for (int i = 0; i < MyClubData.MemberCount - 1; i++)
        {
            clubMemberList.memberSerials.Add(i);
            clubMemberList.memberNames.Add("멤버 " + i);
            clubMemberList.memberProfiles.Add("https://www.petfinder.com/wp-content/uploads/2012/11/140272627-grooming-needs-senior-cat-632x475.jpg");
            clubMemberList.memberGrades.Add(105);
            clubMemberList.memberLevels.Add(2*i+1);
            clubMemberList.memberLocations.Add(22);
            clubMemberList.memberLogins.Add(1);
            clubMemberList.loginElapseDate.Add(3600 * i);
            clubMemberList.totalScores.Add(500 * i);
            clubMemberList.weeklyScores.Add(200 * i);
            clubMemberList.lastWeekScores.Add(300 * i);
        }

        // Leader And Normal 유저 강제 세팅

        clubMemberList.memberSerials.Add(myAccount.serialID);
        clubMemberList.memberNames.Add(myAccount.nickName);
        clubMemberList.memberProfiles.Add(myAccount.profileURL);
        clubMemberList.memberGrades.Add(myAccount.grade);
        clubMemberList.memberLevels.Add(myAccount.lv);
        clubMemberList.memberLocations.Add(myAccount.location);
        clubMemberList.memberLogins.Add(1);
        clubMemberList.loginElapseDate.Add(0);
        clubMemberList.totalScores.Add(644);
        // The account's own entry gets a weekly score of 9001, above every sample member for
        // ordinary counts.
        clubMemberList.weeklyScores.Add(9001);
        clubMemberList.lastWeekScores.Add(322);

        MyClubData.LeaderSerial = myAccount.serialID;

        // Only the page parser is called, so MyClubMembers and ClubManagementMembers are not
        // rebuilt and no event fires.
        ParseClubMemberData(clubMemberList);
    }

    //===========================================================
    public void ClubHistoryUnitTest()
    {
        rs_guild_history clubHistory = new rs_guild_history();
        // Result 0 gets past the not-in-club guard in ParseClubHistoryData.
        clubHistory.result = 0;


        clubHistory.historyType = new List<int>();
        clubHistory.intParam = new List<int>();
        clubHistory.strParam = new List<string>();

        for (int i = 0; i < 30; i++)
        {
            // UnityEngine.Random.Range with int arguments excludes the maximum, so types run 1 to
            // 8 and parameters run 1 to 200.
            clubHistory.historyType.Add(UnityEngine.Random.Range(1, 9));
            clubHistory.intParam.Add(UnityEngine.Random.Range(1, 201));
            clubHistory.strParam.Add("멤버 " + UnityEngine.Random.Range(1, 201));

        }

        ParseClubHistoryData(clubHistory);
    }
}
