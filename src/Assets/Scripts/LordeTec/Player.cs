/*
 * Holds one match participant's profile and per-match state: turn clock, owned object balls,
 * 8-ball flag, cushion score and combo, extra-aim count, cards and a foul-guard record.
 * UpdateFrame is called each frame. It advances the turn clock only while the turn is on, ticks
 * the network status while disconnected, and pulls lucky-gauge changes from the shared NetData
 * list. SetPlayTurn(TurnOn) restarts the clock that isTimeOut and GetTurnTimeAmount read.
 * CopyRecord, MakeJsonRecord and ParseJsonRecord move the same field set between Player objects
 * and a hand-built JSON text record with matching keys.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using SimpleJSON;

namespace LordeTec
{
	public class Player
	{
		/// <summary>
		/// Slot positions for the local and the opposing player; the arrayIndex property stores a
		/// plain int rather than this enum.
		/// </summary>
		public enum ArrayIndex
		{
			ArrayIndex_Local = 0,
			ArrayIndex_Opponent = 1
		}

		// 아바타
		public long serialID { get; set; }
		public string nickName { get; set; }
		public int grade { get; set; }
		public int lv { get; set; }
		public string userProfile { get; set; }
		public int avatar { get; set; }
		public int profileBorder {get;set;}
		public long havingCoin { get; set; }
		public long takeMoney { get; set; }
		private int cushionScore;
		/// <summary>
		/// Starts at 1, and SetCushionCombo and ResetCushionCombo never let it fall below 1.
		/// </summary>
		private int cushionCombo = 1;
		public Ball3CushionType cushionBall { get; set; }
		public int luckyGauge { get; set; }
		public int arrayIndex { get; set; }
		public bool netDisconnect { get; set; }
		public bool aiPlayer { get; set; }
		private int extraAimCount; 
		public int tableCharPortrait{get;set;}
		
		// 게임 
		private float sumPlayTime;
		/// <summary>
		/// Turn length the clock runs against; it is 30 until SetPlayTurnTime, CopyRecord or
		/// ParseJsonRecord replaces it.
		/// </summary>
		private float playTurnTime = 30.0f;
		/// <summary>
		/// Time used in the current turn; UpdateFrame caps it at playTurnTime, and
		/// SetPlayRemainTime derives it from a remaining time.
		/// </summary>
		private float currPlayTurnTime;
		private PlayBallType playBallType;
		
		private PlayerCharStat charStat = new PlayerCharStat();				// 조직원 능력치
		/// <summary>
		/// Stays -1 until SetRaceRank assigns a rank.
		/// </summary>
		private int raceRank = -1;
		
		/// <summary>
		/// Filled by SetPlayBallType and ParseJsonRecord, shrunk by RemoveBall, and replaced by a
		/// copy in CopyRecord.
		/// </summary>
		List<int> haveBalls = new List<int>();	// 소유한 공 개수(8ball 제외)
		bool have8Ball = true;					// 8ball 소유여부
		PlayTurn myTurn;						// 현재 차례인지 여부체크(0-wait, 1-진행중, 2-대기상태)
		
		FoulGuard foulGuard;					// 파울방지 카드
		
		List<int> cardList = new List<int>();	// 클라소유카드
		
		PlayerNetStatus netStatus = new PlayerNetStatus();
		
		List<int> tableLuckySkillChar = new List<int>();		// 오픈된 캐릭터
		
		// 플레이어 게임 정보 속성
		public PlayBallType CurrPlayBallType
		{
			get{ return playBallType;}
		}	// 플레이볼 타입(STR/SOL)
		
		public PlayTurn CurrPlayTurn
		{
			get{ return myTurn;}		
		}	// 플레이늘 턴

		public float SumPlayTime
		{
			get{ return sumPlayTime;}		
		}	// 플레이한 총 시간
		
		public float PlayTurnTime
		{
			get{ return playTurnTime;}		
		}	// 턴(진행) 시간
		
		public float CurrPlayTurnTime
		{
			get{ return currPlayTurnTime;}
		}	// 경과시간
		
		/// <summary>
		/// Returns the live list, so edits by a caller change this player's balls directly.
		/// </summary>
		public List<int> HaveBalls
		{
			get{ return haveBalls;}
		}
		
		public bool Have8Ball
		{
			get{ return have8Ball;}
		}
		
		public int CushionScore
		{
			get {return cushionScore;}
		}
		
		public int CushionCombo
		{
			get {return cushionCombo;}
		}
		
		public PlayerCharStat CharStat
		{
			get {return charStat;}
		}
		
		public FoulGuard FoulGuardInfo
		{
			get {return foulGuard;}
		}
		
		public PlayerNetStatus NetStatus
		{
			get {return netStatus;}
		}
		
		/// <summary>
		/// Resets only the total and turn clocks; turn state, balls and scores keep their values.
		/// </summary>
		public void OnEnter()
		{
			sumPlayTime			= 0.0f;
			currPlayTurnTime	= 0.0f;
		}

		public void UpdateFrame(float fElapsed)
		{
			// The clock runs only on TurnOn and stops at playTurnTime, so once a turn runs out,
			// isTimeOut stays true and GetTurnTimeAmount reads 1.0.
			if (myTurn == PlayTurn.TurnOn)
			{
				currPlayTurnTime += fElapsed;
				if (currPlayTurnTime >= playTurnTime)
				{
					currPlayTurnTime = playTurnTime;
				}
			}
			
			if (netStatus.netDisconnect)
			{
				netStatus.UpdateFrame(fElapsed);
			}
			
			// NetData keeps lucky-gauge updates for all users in one shared list, and this player
			// picks out only the entries carrying its own serialID.
			var lgList = MonoSingleton<NetData>.Instant.LuckyGaugeLists;
			if (lgList.Count > 0)
			{
				// Walks backward so that RemoveAt(i) does not shift entries not yet visited. An
				// entry whose value already equals luckyGauge is left in the list.
				for (int i=lgList.Count-1; i>=0; i--)
				{
					if (lgList[i].userSerialID == serialID)
					{
						if (lgList[i].gaugeValue!=luckyGauge)
						{
							luckyGauge = lgList[i].gaugeValue;
							lgList.RemoveAt(i);
						}
					}
				}
			}
		}
		
		public void SetPlayBallType(PlayBallType playBallType, List<int> tableBalls)
		{
			this.playBallType = playBallType;
			
			// Solids are ids 1 to 7 and stripes 9 to 15, and id 8 is in neither range. Ids are
			// appended to whatever haveBalls already holds. Example: StripeBall with tableBalls
			// {3, 9, 12} adds 9 and 12.
			int start = 1;
			int end = 7;
			if (playBallType == PlayBallType.StripeBall)
			{
				start = 9;
				end = 15;
			}
						
			// 소유한 공의 아이디만 담는다
			for (int i=start; i<=end; ++i)
			{
				if (tableBalls.Contains(i))
				{
					haveBalls.Add(i);
				}
			}
		}
		
		public void SetPlayTurn(PlayTurn turn)
		{
			myTurn = turn;
			
			// Only TurnOn has an effect: it restarts the turn clock from zero.
			switch(myTurn)
			{
			case PlayTurn.TurnWait:
				break;
			case PlayTurn.TurnOn:
				currPlayTurnTime = 0.0f;
				break;
			case PlayTurn.TurnOff:
				break;
			}
		}
		
		public void SetPlayTurnTime(float turnTime)
		{
			playTurnTime = turnTime;
		}
		
		/// <summary>
		/// Example: a playTurnTime of 30 with 12 remaining gives 18 used; 40 remaining would give
		/// -10, which is clamped to 0.
		/// </summary>
		public void SetPlayRemainTime(float remaionTime)
		{
			currPlayTurnTime = playTurnTime - remaionTime;
			if (currPlayTurnTime < 0.0f) currPlayTurnTime = 0.0f;
		}
		
		public void RemoveBall(int ballId)
		{
			haveBalls.Remove(ballId);
		}
		
		public void Remove8Ball()
		{
			have8Ball = false;
		}
		
		/// <summary>
		/// Returns false outside TurnOn even when the clock is full, so a waiting or finished turn
		/// never reports a timeout.
		/// </summary>
		public bool isTimeOut()
		{
			if (myTurn != PlayTurn.TurnOn)
			{
				return false;
			}
			
			if (currPlayTurnTime >= playTurnTime)
			{
				return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// Fraction of the turn used: 15 of 30 gives 0.5. A zero or negative turn length yields 0
		/// instead of dividing.
		/// </summary>
		public float GetTurnTimeAmount()
		{
			return playTurnTime>0.0f ? currPlayTurnTime/playTurnTime : 0.0f;
		}
		
		/// <summary>
		/// A negative score subtracts, and the total is floored at 0, so 3 plus -5 leaves 0.
		/// </summary>
		public void AddCushionScore(int score)
		{
			cushionScore+=score;
			if (cushionScore<0)
				cushionScore=0;
		}
		
		public void SetCushionScore(int score)
		{
			cushionScore=score;
			if (cushionScore<0)
				cushionScore=0;
		}
		
		/// <summary>
		/// Any value of 1 or less, including 0 and negatives, becomes 1.
		/// </summary>
		public void SetCushionCombo(int combo)
		{
			cushionCombo = combo;
			if (cushionCombo <= 1)
			{
				cushionCombo = 1;
			}
		}
		
		public void ResetCushionCombo()
		{
			cushionCombo = 1;
		}
		
		/// <summary>
		/// Creates the guard record on first use and reuses it afterward. Each call clears
		/// currTurnguard, so the guard stays off until ActiveFoulGuard(true).
		/// </summary>
		public void SetFoulGuard(string charName, Texture2D portrait, int rate)
		{
			if (foulGuard==null){
				foulGuard = new FoulGuard();
			}
			foulGuard.charName = charName;
			foulGuard.portrait = portrait;
			foulGuard.rate = rate;
			foulGuard.currTurnguard = false;
		}
		
		/// <summary>
		/// Does nothing until SetFoulGuard has created the record.
		/// </summary>
		public void ActiveFoulGuard(bool active)
		{
			if (foulGuard != null)
				foulGuard.currTurnguard = active;
		}
		
		public void SetExtraAimCount(int count)
		{
			extraAimCount = count;
		}
		
		public int GetExtraAimCount(){
			return extraAimCount;
		}
		
		/// <summary>
		/// Floors at 0, so repeated calls at zero leave 0.
		/// </summary>
		public void DecExtraAimCount()
		{
			extraAimCount--;
			if (extraAimCount<0)
				extraAimCount = 0;
		}
		
		public void SetRaceRank(int rank)
		{
			raceRank = rank;
		}
		
		public int GetRaceRank()
		{
			return raceRank;
		}
		
		public void AddCard(int tableIndex){
			cardList.Add(tableIndex);
		}
		
		/// <summary>
		/// Copies the given list, so later changes to newCardList do not reach this player.
		/// </summary>
		public void ChangeCard(List<int> newCardList){
			cardList = new List<int>(newCardList);
		}
		
		/// <summary>
		/// Returns the live list. AddCard changes it in place, but ChangeCard swaps in a new list,
		/// so a reference taken before ChangeCard no longer tracks the cards.
		/// </summary>
		public List<int> GetCardList(){
			return cardList;
		}
		
		/// <summary>
		/// haveBalls gets its own copy instead of sharing rec's list, and charStat is updated field
		/// by field in this player's existing object.
		/// </summary>
		public void CopyRecord(Player rec)
		{
			serialID 			= rec.serialID;
			nickName 			= rec.nickName;
			grade				= rec.grade;
			lv					= rec.lv;
			userProfile			= rec.userProfile;
			
			havingCoin			= rec.havingCoin;
			takeMoney			= rec.takeMoney;
			
			cushionBall			= rec.cushionBall;
			luckyGauge			= rec.luckyGauge;
			arrayIndex			= rec.arrayIndex;
			netDisconnect		= rec.netDisconnect;
			aiPlayer			= rec.aiPlayer;
			
			cushionScore		= rec.CushionScore;
			cushionCombo		= rec.CushionCombo;
			extraAimCount		= rec.extraAimCount;
			
			sumPlayTime			= rec.SumPlayTime;
			playTurnTime		= rec.PlayTurnTime;
			currPlayTurnTime	= rec.CurrPlayTurnTime;
			
			playBallType		= rec.CurrPlayBallType;
			haveBalls			= new List<int>(rec.haveBalls);
			have8Ball			= rec.Have8Ball;
			myTurn				= rec.CurrPlayTurn;
			
			charStat.stat_power	= rec.CharStat.stat_power;
			charStat.stat_spin	= rec.CharStat.stat_spin;
			charStat.stat_aim	= rec.CharStat.stat_aim;
			charStat.stat_time	= rec.CharStat.stat_time;
			
			tableCharPortrait	= rec.tableCharPortrait;
		}
		
		/// <summary>
		/// Builds the text by string concatenation, one key per line, each preceded by a newline
		/// and a tab. The keys match those ParseJsonRecord reads, and enum fields are written as
		/// their int values.
		/// </summary>
		public string MakeJsonRecord()
		{
			string n="\n\t";
			string json = string.Empty;
			
			json+="\n{";
			json+=n + string.Format("\"serial_id\" : {0},", serialID);
			json+=n + string.Format("\"nick_name\" : \"{0}\",", nickName);
			json+=n + string.Format("\"grade\" : {0},", grade);
			json+=n + string.Format("\"lv\" : {0},", lv);
			json+=n + string.Format("\"user_profile\" : \"{0}\",", userProfile);
			
			json+=n + string.Format("\"having_coin\" : {0},", havingCoin);
			json+=n + string.Format("\"take_money\" : {0},", takeMoney);
			
			json+=n + string.Format("\"cushion_ball\" : {0},", (int)cushionBall);
			json+=n + string.Format("\"lucky_gauge\" : {0},", luckyGauge);
			json+=n + string.Format("\"array_index\" : {0},", arrayIndex);
			json+=n + string.Format("\"net_disconnect\" : {0},", netDisconnect);
			json+=n + string.Format("\"ai_player\" : {0},", aiPlayer);

			json+=n + string.Format("\"cushion_score\" : {0},", cushionScore);
			json+=n + string.Format("\"cushion_combo\" : {0},", cushionCombo);
			json+=n + string.Format("\"extra_aim_count\" : {0},", extraAimCount);
						
			json+=n + string.Format("\"sum_play_time\" : {0},", sumPlayTime);
			json+=n + string.Format("\"play_turn_time\" : {0},", playTurnTime);
			json+=n + string.Format("\"curr_play_turn_time\" : {0},", currPlayTurnTime);
			
			json+=n + string.Format("\"play_ball_type\" : {0},", (int)playBallType);
			json+=n + string.Format("\"my_turn\" : {0},", (int)myTurn);
			
			json+=n + string.Format("\"char_stat_power\" : {0},", charStat.stat_power);
			json+=n + string.Format("\"char_stat_spin\" : {0},", charStat.stat_spin);
			json+=n + string.Format("\"char_stat_aim\" : {0},", charStat.stat_aim);
			json+=n + string.Format("\"char_stat_time\" : {0},", charStat.stat_time);
			
			// The ball array is written only when non-empty, with commas between elements, so {9,
			// 12} becomes "8ballsArray" : [ 9, 12 ] spread over several lines. Its trailing comma
			// relies on have_8ball coming next.
			if (haveBalls != null && haveBalls.Count > 0)
			{
				string bArrayStr = n + "\"8ballsArray\" : [ ";
				for (int i=0; i<haveBalls.Count; ++i)
				{
					bArrayStr+=n + "\t" + string.Format("{0}{1}", haveBalls[i], (i < haveBalls.Count-1) ? "," : "");
				}
				bArrayStr+=n + "],";
				json+=bArrayStr;
			}
			
			json+=n + string.Format("\"have_8ball\" : {0},", have8Ball);
			// This is the last key, so it has no trailing comma before the closing brace.
			json+=n + string.Format("\"char_portrait\" : {0}", tableCharPortrait);
			json+="\n}";
			return json;
		}
		
		/// <summary>
		/// A null node returns at once and leaves every field unchanged.
		/// </summary>
		public void ParseJsonRecord(JSONNode node)
		{
			if (node == null) return;
			serialID 			= node["serial_id"].AsLong;
			nickName 			= node["nick_name"];
			grade				= node["grade"].AsInt;
			lv					= node["lv"].AsInt;
			userProfile			= node["user_profile"];
			
			havingCoin			= node["having_coin"].AsLong;
			takeMoney			= node["take_money"].AsLong;
			
			// Enums are restored from their int values, mirroring the casts in MakeJsonRecord.
			cushionBall			= (Ball3CushionType)node["cushion_ball"].AsInt;
			luckyGauge			= node["lucky_gauge"].AsInt;
			arrayIndex			= node["array_index"].AsInt;
			netDisconnect		= node["net_disconnect"].AsBool;
			aiPlayer			= node["ai_player"].AsBool;
			
			cushionScore		= node["cushion_score"].AsInt;
			cushionCombo		= node["cushion_combo"].AsInt;
			extraAimCount		= node["extra_aim_count"].AsInt;
			
			sumPlayTime			= node["sum_play_time"].AsFloat;
			playTurnTime		= node["play_turn_time"].AsFloat;
			currPlayTurnTime	= node["curr_play_turn_time"].AsFloat;
			
			playBallType		= (PlayBallType)node["play_ball_type"].AsInt;
			myTurn				= (PlayTurn)node["my_turn"].AsInt;
			
			charStat.stat_power	= node["char_stat_power"].AsInt;
			charStat.stat_spin	= node["char_stat_spin"].AsInt;
			charStat.stat_aim	= node["char_stat_aim"].AsInt;
			charStat.stat_time	= node["char_stat_time"].AsInt;
						
			// Each element of the array node is appended to haveBalls as an int id.
			JSONNode bArray = node["8ballsArray"];
			if (bArray!=null)
			{
				int n = bArray.Count;	// 키체크
				for (int i=0; i<n; i++)
				{
					int ball_id = bArray[i].AsInt; 
					haveBalls.Add(ball_id);
				}
			}
			
			have8Ball			= node["have_8ball"].AsBool;
			tableCharPortrait	= node["char_portrait"].AsInt;
		}
	}
}
