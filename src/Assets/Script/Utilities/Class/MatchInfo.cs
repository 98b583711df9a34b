/*
 * Holds match, player, tournament, club and arena data as plain public fields, many of them lists
 * filled from server protocol messages. Only ArenaMatchInfoData has behavior. It stores arena
 * schedules, looked up either by round position or by group ID. It also copies the player's own
 * arena info and the ranking pages out of rs_arena_info and rs_arena_rank_list messages into
 * objects it owns. AddGroupSchedule must run for a group before AddSchedule can attach stage units
 * to it, and each Get method returns null until the matching Set or Add call has run.
 */
using System;
using System.Collections.Generic;

namespace LordeTec
{
	/// <summary>
	/// The card lists start as null rather than empty and stay null until something assigns them.
	/// </summary>
	public class MatchInfo
	{
	    public int randomSeed;
        public long lastWinnerSerial;
        public bool pvpClosed;
		/// <summary>
		/// 3쿠션 경기 Table 위에 있는 돈
		/// </summary>
		public long cushion3TakeMoney = 0;
		/// <summary>
		/// 3쿠션 경기 가정먹은 돈
		/// </summary>
		public long cushion3TakenMoney = 0;
		/// <summary>
		/// 3쿠션 경기 Table 위에 있는 돈(가져갈수 있는 돈)
		/// </summary>
		public long cushion3TableMoney = 0;

        public List<int> myCardList = null;	// 테이블 타입
        public List<int> otherCardList = null; // 테이블 타입;
	}

    /// <summary>
    /// cueAdvStat and the three character lists carry no items until assigned; they start as null.
    /// </summary>
    public class MatchPlayerInfo
    {
        public long serialID;
        public string nickName;
        public string profileURL;
        public int grade;
        public int  lv;
        public int cueIndex;
        public int cueGrade;
        public int cueLevel;
        public int[] cueAdvStat;
        public long havingMoney;
        public long takeMyMoney;
        public bool aiPlayer;

        public int profileBorder;
        public int emblemBorder;
        public int avatar;

        public List<int> charIndexList = null;
        public List<int> charGradeList = null;
        public List<int> charLevelList = null;
    }

    public class UserInfo
	{
		public long serialID;
		public int grade;
		public int lv;
		public string profile;
		public string nickname;
		public int location;
		public List<int> winCnt;
		public List<int> playCnt;
		public long wonPrize;
		public int consWinCnt;
		public int inPocketCnt;
		public int successCushion;
		public int equippedCueIndex;
		public int equippedCueGrade;
		public int equippedCueLvl;
		public List<int> equippedCueStatLvl;
		public int myWinCount;
		public int myLoseCount;
		public int totalRank;
		public int guildSerial;

		public int profileBorder;
		public int avatar;
    }

    /// <summary>
    /// State needed to resume a match in progress. The table byte lists and the two protocol
    /// references start as null, while observerProtocol alone starts as an empty list, so items can
    /// be added to it right away.
    /// </summary>
    public class MatchRejoinInfo
	{
		#region MATCH_INFO
        public int randomSeed;
	    public int stageIndex;
		public int myBall;
		public int ballState;
		public int matchState;
        public long turnPlayer;	// MatchPlayerInfo에 serial
        public long matchTime;
        public long turnTime;
        public long remainTime;
		public long shotAfterTime;				// 샷 후 타임
		public int shotTurnCount;
		public int pocketState;					// proto에는 Double형으로 둘 다 포함되어 있음

		// Table
		public List<byte> tableBytePosInfo = null;
		public List<byte> tableByteRotInfo = null;
        public List<byte> cueBallBytePos = null;

        public int comboCount;
		public long tableMoney;
		public long takeMyMoney;
        public byte disconnectWarning;

        public List<int> myCardList = null;
        public List<int> otherCardList = null;

        public rs_pvp_shot_b shotProtocol = null;
        public rs_clubtm_pre_score clubtmPreScore = null;

        public List<XProtocol> observerProtocol = new List<XProtocol>();
        #endregion
    }

	public class GroupPlayerInfo
	{
        public List<long> userSerial = null;
        public List<string> nickname = null;
        public List<string> profile = null;
        public List<int> grade = null;
        public List<int> lvl = null;
        public List<int> score = null;
		public List<int> winner = null;
        public List<int> avatar = null;
        public List<int> profileBorder = null;
	}

	public class TournamentMatchInfo
	{
        public List<int> matchStatus = null;	/* enum btm_match_status */
        public List<long> userSerial1 = null;
        public List<long> userSerial2 = null;
	}

	public class TournamentInfo
	{
        public long winnerSerial;
        public int matchStatus;	/* enum btm_match_status */

        #region 계산해서 만들어낸다
        public long userSerial1;
        public string nickname1;
        public string profile1;
        public int grade1;
        public int lvl1;

        public long userSerial2;
        public string nickname2;
        public string profile2;
        public int grade2;
        public int lvl2;

		public int avatar;

		public int profileBorder;
        #endregion
    }

    public class ClubMatchInfo
	{
		//MD::SC_CLUBTM_MATCH_INFO
		public int clubState; //; enum CLUBTM_INFO_STATE 
		public long remainTime; //; remainTime 0 이면 Time out.
		public int gameRule1;
		public int gameRule2;
		public int targetScore;
	}

    public class ChampionMatchInfo
    {
        public BS_DATA.EGAME_ROOM_RULE1 gameRoomRule1;
        public int targetScore;
    }

    /// <summary>
    /// Order in scheduleList matters, because GetSchedule(ArenaRound) treats a round's numeric
    /// value as a position in that list.
    /// </summary>
    public class ArenaMatchInfoData
	{
		public class ArenaSchedule
		{
			public int groupID;
			public long beginDate;
			public long endDate;
			public List<ArenaScheduleUnit> unitList = new List<ArenaScheduleUnit>();
		}

		public class ArenaScheduleUnit
		{
			public int arenaIndex;
			public int stageIndex;
			public long beginTime;
			public long endTime;
		}

		public class MyArenaInfoData
		{
			public int arenaScore;
			public int arenaRank;			// 한국 이외 더미값 
			public int arenaRankRate;
			public List<int> arenaWinCount;
			public List<int> arenaPlayCount;
			public List<int> arenaPoint;
			public int groupId;
			public int arenaIndex;
			public int stageIndex;
			public long openTime;
			public long elapsedOpenTime;
			public long remainTime;
		}

		/// <summary>
		/// Filled by SetArenaRankList, which replaces every list with a copy of the matching
		/// protocol list. In grade, only the first byte of each value is kept.
		/// </summary>
		public class ArenaRankList
		{
			public int totalRanker;
			public int start;
			public List<long> userSerial;
			public List<string> nickname;
			public List<string> profile;
			public List<int> location;
			public List<int> grade;
			public List<int> level;
			public List<int> arenaScroe;
			public List<int> arenaRank;			// 한국 이외 더미값
			public List<int> arenaRankRate;
			public List<int> profileBorder;
			public List<int> avatar;

		}

        private List<ArenaSchedule> scheduleList = new List<ArenaSchedule>();

		private MyArenaInfoData myArenaInfo;
		/// <summary>
		/// arenaRankList holds the latest general ranking page and arenaMyRankList the page that
		/// arrived with start -1; both stay null until SetArenaRankList fills them.
		/// </summary>
		private ArenaRankList arenaRankList;
		private ArenaRankList arenaMyRankList;

		/// <summary>
		/// 조건부 다른 계산이 필요하면 스케줄들을 만들어둔다.
		/// </summary>
		public void AddGroupSchedule(ArenaRound round, int groupID, long beginDate, long endDate)
		{
			// Reuses the schedule at the round's position if one exists and overwrites its fields;
			// otherwise it appends a new one at position Count. Example: with two schedules
			// stored, round value 1 updates the second. Round value 5 creates a third one at
			// position 2, which GetSchedule(round) then reaches with value 2, not 5.
			ArenaSchedule targetSchedule = GetSchedule(round);
			if (targetSchedule == null)
            {
				targetSchedule = new ArenaSchedule();
            }

			targetSchedule.groupID = groupID;
			targetSchedule.beginDate = beginDate;
			targetSchedule.endDate = endDate;
			// Contains keeps a reused schedule from being added a second time. It compares by
			// reference, since ArenaSchedule does not override Equals.
			if (!scheduleList.Contains(targetSchedule)) scheduleList.Add(targetSchedule);
        }

		/// <summary>
		/// 한국 그룹이면 모든 경기가 조건부 진행 되므로 여기서 만들어둔다.
		/// </summary>
		public void AddSchedule(int arenaIndex, int stageIndex, int groupID, long beginTime, long endTime)
		{
			// Looks the schedule up by group ID; if no AddGroupSchedule call created that group,
			// the unit is dropped without notice. Units are appended, so repeated calls with the
			// same values add duplicates.
			ArenaSchedule targetSchedule = GetSchedule(groupID);
			if (targetSchedule == null)
			{
				return;
			}

			ArenaScheduleUnit newUnit = new ArenaScheduleUnit();
			newUnit.arenaIndex = arenaIndex;
			newUnit.stageIndex = stageIndex;
			newUnit.beginTime = beginTime;
			newUnit.endTime = endTime;

			targetSchedule.unitList.Add(newUnit);
		}

		public ArenaSchedule GetSchedule(ArenaRound round)
		{
			int enumToInt = (int)round;
			// Out-of-range values, negatives included, give null instead of throwing.
			if (enumToInt < 0 || enumToInt >= scheduleList.Count)
			{
				return null;
			}

			return scheduleList[enumToInt];
		}

		public ArenaSchedule GetSchedule(int groupID)
		{
			// A linear scan that returns the first match, so when two schedules share a group ID,
			// the later one is never found.
			for(int i=0; i<scheduleList.Count; ++i)
			{
				if (scheduleList[i].groupID == groupID)
				{
					return scheduleList[i];
				}
			}

			return null;
		}

        public void SetMyArenaInfo(rs_arena_info info)
		{
			// The object is created once and then overwritten in place, so a reference returned
			// earlier by GetMyArenaInfo sees the new values.
			if (myArenaInfo == null)
			{
				myArenaInfo = new MyArenaInfoData();
			}

			myArenaInfo.arenaScore = info.arenaScore;
			myArenaInfo.arenaRank = info.arenaRank;
			myArenaInfo.arenaRankRate = info.arenaRankRate;
			myArenaInfo.groupId  = info.groupId ;
			myArenaInfo.arenaIndex  = info.arenaIndex;
			myArenaInfo.stageIndex  = info.stageIndex;
			myArenaInfo.openTime  = info.openTime;
			myArenaInfo.elapsedOpenTime   = info.elapseOpenTime;
			myArenaInfo.remainTime   = info.remainTime;
            // Copies the protocol lists into new lists so that later changes to the message leave
            // the stored data alone. A null list in the message makes the List constructor throw
            // ArgumentNullException.
            myArenaInfo.arenaWinCount = new List<int>(info.arenaWinCount);
            myArenaInfo.arenaPlayCount = new List<int>(info.arenaPlayCount);
            myArenaInfo.arenaPoint = new List<int>(info.arenaPoint);
        }

		public MyArenaInfoData GetMyArenaInfo()
        {
			return myArenaInfo;
        }

		public void SetArenaRankList(rs_arena_rank_list Protocol)
		{
			ArenaRankList arenaList;
			// A start of -1 routes the message to the player's own ranking entry, and any other
			// value is treated as a general ranking page. Each call replaces the contents of the
			// chosen object rather than appending to them.
			if (Protocol.start == -1)
			{
				if (arenaMyRankList == null)
				{
					arenaMyRankList = new ArenaRankList();
				}

				arenaList = arenaMyRankList;
			}
			else
			{
				if (arenaRankList == null)
				{
					arenaRankList = new ArenaRankList();
				}

				arenaList = arenaRankList;
			}

			arenaList.totalRanker = Protocol.totalRanker;
			arenaList.start = Protocol.start;

			arenaList.userSerial = new List<long>(Protocol.userSerial);
			arenaList.nickname = new List<string>(Protocol.nickname);
			arenaList.profile = new List<string>(Protocol.profile);
			arenaList.location = new List<int>(Protocol.location);
			arenaList.grade = new List<int>(Protocol.grade);

            // Keeps only the first byte of each grade's bytes, which on little-endian hardware is
            // the low byte: 261 (0x105) becomes 5. The loop bound uses the protocol list, whose
            // count equals that of the copy.
            for(int i = 0; i < Protocol.grade.Count; i++)
            {
                arenaList.grade[i] = BitConverter.GetBytes(arenaList.grade[i])[0];
            }

			arenaList.level = new List<int>(Protocol.level);
			arenaList.arenaScroe= new List<int>(Protocol.arenaScore);
			arenaList.arenaRank = new List<int>(Protocol.arenaRank);
			arenaList.arenaRankRate = new List<int>(Protocol.arenaRankRate);

			arenaList.profileBorder = new List<int>(Protocol.profileBorder);
			arenaList.avatar = new List<int>(Protocol.avatar);

		}

		public ArenaRankList GetArenaRankList()
		{
			return arenaRankList;
		}

		public ArenaRankList GetArenaMyRankList()
		{
			return arenaMyRankList;

		}
	}

	public class ClubTournamentUserInfo
	{
		public int userLevel;
		public string nickName;
		public string profile;
		public int grade;

		public string clubName;
		public int clubEmblem;
		public int clubLv;
		public int clubRank;
		public int clubMemberCount;
		public int clubMaxMemberCount;

		public int clubBorder;
		public int avatar;
	}

	public class LuckyGauge
	{
		public long userSerialID;
		public int gaugeValue;
	}

	public class AllFriends
	{
		public string nickname;
		public string profileImageUrl;
		public int location;
		public int grade;
		public int lvl;
		public long score;
		public long userSerial;

		public int avatar;
		public int profileBorder;
	}
}
