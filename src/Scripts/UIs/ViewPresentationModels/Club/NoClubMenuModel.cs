/*
 * Holds the club lists received from the server, one per list type, and turns each response's
 * parallel arrays into ClubData rows. Guild list responses fill the slot named by their type;
 * search responses fill slot 4. Each then raises ReceivedGuildListData with that slot, so the
 * controller can show it.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class NoClubMenuModel
{
	public event NoClubMenuModel._ReceivedGuildListData ReceivedGuildListData;

	public NoClubMenuModel()
	{
		ReferenceManager.GuildListData += new ReferenceManager._GuildListData(this.ParseClubData);
		ReferenceManager.GuildSearchListData += new ReferenceManager._GuildSearchListData(this.ParseSearchClubData);
		for (int i = 0; i < 5; i++)
		{
			this.ClubDatas[i] = new List<ClubData>();
		}
	}

	private void ParseClubData(rs_guildlist Data)
	{
		List<ClubData> list = this.ClubDatas[(int)Data.type];
		// CurrClubData may reference this same list, so its rows are replaced in place before the
		// event is raised.
		list.Clear();
		// Every per-field array is read at index i, so all of them must be at least as long as
		// guildSerial.
		for (int i = 0; i < Data.guildSerial.Count; i++)
		{
			ClubData item = new ClubData
			{
				GuildSerial = Data.guildSerial[i],
				DataType = (ClubDataType)Data.type,
				Name = Data.name[i],
				Description = Data.desc[i],
				Level = Data.level[i],
				MemberCount = Data.membercount[i],
				MaxMemberCount = Data.maxMembercount[i],
				Emblem = Data.emblem[i],
				EmblemSprite = GeneralUtils.ClubEmblemSprite(Data.emblem[i]),
				TotalScore = Data.totalScore[i],
				WeeklyScore = Data.weeklyScore[i],
				TotalRank = Data.totalRank[i],
				WeeklyRank = Data.weeklyRank[i],
				LastWeekRank = Data.lastWeekRankOrder[i],
				IsAutoJoin = Convert.ToBoolean(Data.isAutoJoin[i]),
				EmblemBorder = Data.emblemBorder[i]
			};
			item.LastWeekRankString = string.Format(Localization.Get("22000572"), item.LastWeekRank);
			list.Add(item);
		}
		// Type 3 responses record the totalRank of their last row. NoClubMenuController uses it as
		// the start of the next recommended request.
		if (Data.type == 3 && Data.totalRank.Count > 0)
		{
			this.LastRecommendedClubIndex = Data.totalRank[Data.totalRank.Count - 1];
		}
		if (this.ReceivedGuildListData != null)
		{
			ReceivedGuildListData(Data.type);
		}
	}

	private void ParseSearchClubData(rs_guild_search_name Data)
	{
		List<ClubData> list = this.ClubDatas[4];
		list.Clear();
		for (int i = 0; i < Data.guildSerial.Count; i++)
		{
			ClubData item = new ClubData
			{
				GuildSerial = Data.guildSerial[i],
				DataType = ClubDataType.Searched,
				Name = Data.name[i],
				Description = Data.desc[i],
				Level = Data.level[i],
				MemberCount = Data.membercount[i],
				MaxMemberCount = Data.maxMembercount[i],
				Emblem = Data.emblem[i],
				EmblemSprite = GeneralUtils.ClubEmblemSprite(Data.emblem[i]),
				TotalScore = Data.totalScore[i],
				WeeklyScore = Data.weeklyScore[i],
				TotalRank = Data.totalRank[i],
				WeeklyRank = Data.weeklyRank[i],
				LastWeekRank = Data.lastWeekRankOrder[i],
				IsAutoJoin = Convert.ToBoolean(Data.isAutoJoin[i]),
				EmblemBorder = Data.emblemBorder[i]
			};
			item.LastWeekRankString = string.Format(Localization.Get("22000572"), item.LastWeekRank);
			list.Add(item);
		}
		if (this.ReceivedGuildListData != null)
		{
			ReceivedGuildListData(4);
		}
	}

	/// <summary>
	/// Five slots indexed by list type, allocated in the constructor and reused across responses.
	/// </summary>
	public List<ClubData>[] ClubDatas = new List<ClubData>[5];

	/// <summary>
	/// Assigned by reference from ClubDatas, not copied.
	/// </summary>
	public List<ClubData> CurrClubData;

	public int LastRecommendedClubIndex;

	public ClubDataType clubDataType;

	public Dictionary<int, ClubData> ClubDataBySerial;

	public delegate void _ReceivedGuildListData(int type);
}
