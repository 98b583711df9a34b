/*
 * Copies a server guild-info response into one reusable ClubData and then notifies listeners. The
 * profile popup controller subscribes ParseClubInfo to the guild-info event and SetGuildInfo to
 * ReceivedOtherGuildData, so the club row is filled only after this copy finishes.
 */
using UnityEngine;
using LordeTec;

public class ProfilePopupModel
{
    #region Variables
    public ClubData ClubData = new ClubData();
    #endregion

    #region Events
    public event _ReceivedOtherGuildData ReceivedOtherGuildData;
    public delegate void _ReceivedOtherGuildData();

    public void ParseClubInfo(rs_guild_info Data)
    {
        ClubData.GuildSerial = Data.guildSerial;
        ClubData.Name = Data.guildName;
        ClubData.Description = Data.guildDesc;
        ClubData.Level = Data.guildLevel;
        ClubData.MemberCount = Data.memberCount;
        ClubData.MaxMemberCount = Data.maxMemberCount;
        ClubData.Emblem = Data.guildEmblem;
        ClubData.EmblemSprite = GeneralUtils.ClubEmblemSprite(Data.guildEmblem);
        ClubData.TotalScore = Data.totalScore;
        ClubData.WeeklyScore = Data.weeklyScore;
        ClubData.TotalRank = Data.totalRank;
        ClubData.WeeklyRank = Data.weeklyRank;
        ClubData.LastWeekRank = Data.lastWeekRankOrder;
        // Inserts LastWeekRank into the localized template, so it must run after LastWeekRank is
        // assigned above.
        ClubData.LastWeekRankString = string.Format(Localization.Get("22000572"), ClubData.LastWeekRank);
        ClubData.IsAutoJoin = System.Convert.ToBoolean(Data.isAutoJoin);
        ClubData.LeaderSerial = Data.leaderSerial;
        ClubData.AgentSerial = Data.agentSerial;
        ClubData.Notice = Data.guildNotice;
        ClubData.NewAttendanceCount = Data.currDonateCount;
        ClubData.OldAttendanceCount = Data.lastDonateCount;
        ClubData.EmblemBorder = Data.emblemBorder;
        // Clears the flag that the profile controller sets when it requests another user's guild,
        // before any listener runs.
        NetData.Instant.isOtherGuildInfo = false;
        // With no subscribers the data is stored but nothing is redrawn.
        if (ReceivedOtherGuildData != null)
        {
            ReceivedOtherGuildData();
        }
    }
    #endregion
}
