// Keeps the last shot of the match (table, players, cue input and what followed it) and saves it on
// request as a shot record; up to PAM's slot count of records live in PlayerPrefs for the shot clip menu
// and are played back by VideoReplay (GetReplayRootNode).
using System;
using System.Collections.Generic;
using SimpleJSON;
using LordeTec;

/// <summary>
/// Up to four flags guard each save. SaveGameStatusData sets keepStatus after its snapshot.
/// SaveShotData copies keepStatus into keepShotExist. NextTurn sets keepTurnEnd, and MakeJsonRecord
/// sets keepMaked.
/// </summary>
public class ShotRecordManager
{
	/// <summary>
	/// Results of MakeJsonRecord. NotFound covers three cases: no kept shot, a turn that is not
	/// over yet outside match end, and generated JSON that fails to parse.
	/// </summary>
	public enum ShotRecordResult
	{
		NotFound,
		AlreadyMaked,
		SlotFull,
		Success,
	}

	/// <summary>
	/// Records are saved densely in PlayerPrefs: record i lives under recordKey + i, and countKey
	/// holds how many slots 0..count-1 are in use.
	/// </summary>
	const string countKey = "ShotRecordCount";
	const string recordKey = "ShotRecord_";

	private static ShotRecordManager _Instant = null;
	/// <summary>
	/// Created lazily on first access and kept for the life of the process; there is no locking
	/// around the creation.
	/// </summary>
	public static ShotRecordManager Instant
	{
		get
		{
			if (_Instant == null)
				_Instant = new ShotRecordManager();
			return _Instant;
		}
	}

	// 시뮬레이션 공 하나의 상태를 기록용으로 옮긴다.
	public static KeepBallsData KeepBall(BallType b)
	{
		// The b copy relies on a new KeepBallsData already holding a b array of at least three
		// entries. Elements are copied one by one, so the record does not share the ball's own
		// array.
		KeepBallsData k = new KeepBallsData();
		k.r = b.r;
		for (int j = 0; j < 3; j++)
			k.b[j] = b.b[j];
		k.nr = b.nr;
		k.in_game = b.in_game;
		k.in_hole = b.in_hole;
		k.in_hole_store = b.in_hole_store;
		k.in_outlet = b.in_outlet;
		return k;
	}

	/// <summary>
	/// In-memory mirror of the saved records; index i here matches PlayerPrefs slot i after every
	/// SaveJsonRecord.
	/// </summary>
	private List<JSONNode> records = new List<JSONNode>();
	private JSONNode replayRootNode = null;

	// the kept shot
	private bool keepStatus = false;
	/// <summary>
	/// True only when shot input arrived after a completed table snapshot, because SaveShotData
	/// copies keepStatus into it.
	/// </summary>
	private bool keepShotExist = false;
	private bool keepTurnEnd = false;
	private bool keepMaked = false;
	private KeepMatchData keepMatch = new KeepMatchData();
	private List<KeepBallsData> keepBalls = new List<KeepBallsData>();
	private List<string> keepPlayers = new List<string>();
	private KeepShotData keepShot = new KeepShotData();
	private KeepShot keepCue = new KeepShot();
	private int roomIndex, gameMode, matchType, roomRule, goalScore;
	private long entryFee;

	// what followed the shot
	private int luckyGauge = -1;
	/// <summary>
	/// The event values below are filled by the Save* calls made between the strike and the record.
	/// ClearEvents resets only the enable flags, the gauge, the skill serial and the two list
	/// heads, so the enable flags are what mark score and money data as belonging to this shot.
	/// </summary>
	private bool scoreEnable;
	private long scoreSerial;
	private int score;
	private bool moneyEnable;
	private long moneySerial;
	private int moneyScore;
	private long tableMoney, takeMoney, otherMoney, changeMoney;
	private List<int> itemType, itemIndex, itemAmount;
	private long skillSerial;
	private List<int> charIndex, charGrade, charLevel;

	#region kept shot
	/// <summary>
	/// After this, a new shot has to pass through SaveGameStatusData and SaveShotData again before
	/// MakeJsonRecord can succeed.
	/// </summary>
	public void ClearKeepShot()
	{
		keepStatus = false;
		keepShotExist = false;
		keepTurnEnd = false;
		keepMaked = false;
		ClearEvents();
	}

	/// <summary>
	/// The item and skill "enable" entries in the event JSON are derived from itemType and
	/// charIndex, so nulling those two lists marks both events absent.
	/// </summary>
	void ClearEvents()
	{
		luckyGauge = -1;
		scoreEnable = false;
		moneyEnable = false;
		itemType = null;
		skillSerial = 0;
		charIndex = null;
	}

	// the table and players as they are when the cue strikes
	public void SaveGameStatusData()
	{
		// Any previous kept shot is dropped here, whether or not it was saved, and its events are
		// reset with it.
		ClearKeepShot();

		keepMatch.mySerialID = LordeTec.NetData.Instant.GetMySerialID();
		keepMatch.totMatchTime = MatchHelper.GetTotalMatchTime();
		keepMatch.currMatchTime = MatchHelper.GetCurrMatchTime();
		keepMatch.currTurnSerialID = MatchHelper.GetCurrTurnSerialID();
		// Each match singleton exists only for its own game type, so the other type's fields fall
		// back to 0 or false.
		keepMatch.cushion3TableMoney = Cushion3Match.Instant != null ? Cushion3Match.Instant.GetCushion3TableMoney() : 0;
		keepMatch.breakingStep = BallPoolMatch.Instant != null && BallPoolMatch.Instant.isBreakingStep;
		keepMatch.breakCueBall = BallPoolMatch.Instant != null && BallPoolMatch.Instant.isBreakCueBall;

		keepBalls.Clear();
		BallsType balls = GameManager.Instant.GetBallsType();
		// Copies exactly balls.nr balls, in table order, so ball indices in the record match the
		// simulation's.
		for (int i = 0; i < balls.nr; i++)
		{
			keepBalls.Add(KeepBall(balls.ball[i]));
		}

		keepPlayers.Clear();
		// Only player slots 0 and 1 are read. A missing player is skipped, so the players array
		// can hold fewer than two entries.
		for (int i = 0; i < 2; i++)
		{
			Player player = MatchHelper.GetPlayer(i);
			if (player != null)
				keepPlayers.Add(player.MakeJsonRecord());
		}

		keepCue.AssignMatch();
		roomIndex = GlobalGameData.Instant.CurrentRoomIndex;
		gameMode = (int)GlobalGameData.Instant.gameMode;
		matchType = (int)GlobalGameData.Instant.matchType;
		entryFee = LordeTec.NetData.Instant.MatchEntryFee;
		roomRule = (int)MatchHelper.GetRoomMatchRule();
		goalScore = MatchHelper.GetGoalScore();
		// Set last, so a shot is only accepted once the whole snapshot above has been taken.
		keepStatus = true;
	}

	public void SaveShotData(int cueBallIndex, double cueBallPosX, double cueBallPosY, double spinX, double spinY, double cueAngle, double cuePower, double shotParam, Vect lineParam, double cutShotValue, double masseAngle, double spinUIX, double spinUIY)
	{
		keepShot.cueBallIndex = cueBallIndex;
		keepShot.cueBallPosX = cueBallPosX;
		keepShot.cueBallPosY = cueBallPosY;
		keepShot.spinX = spinX;
		keepShot.spinY = spinY;
		keepShot.cueAngle = cueAngle;
		keepShot.cuePower = cuePower;
		keepShot.shotParam = shotParam;
		keepShot.lineParam = lineParam;
		keepShot.cutShotValue = cutShotValue;
		keepShot.masseAngle = masseAngle;
		keepShot.spinUIX = spinUIX;
		keepShot.spinUIY = spinUIY;
		// If no snapshot preceded this call, or ClearKeepShot ran since, the input is stored but
		// not counted as a kept shot.
		keepShotExist = keepStatus;
	}

	// the kept shot's turn is over: it can be saved now
	public void NextTurn()
	{
		// Ignored when no shot is kept, so a turn change before any strike cannot make an empty
		// record saveable.
		if (keepShotExist)
			keepTurnEnd = true;
	}

	public void SaveLuckyGauge(int gauge)
	{
		luckyGauge = gauge;
	}

	public void SaveScore(long serialID, int score)
	{
		// The enable flag tells MakeJsonEvent that scoreSerial and score belong to this shot
		// rather than an earlier one.
		scoreEnable = true;
		scoreSerial = serialID;
		this.score = score;
	}

	public void SaveTableAndTakeMoney(long serialID, int score, long tableMoney, long takeMoney, long otherMoney, long changeMoney)
	{
		moneyEnable = true;
		moneySerial = serialID;
		moneyScore = score;
		this.tableMoney = tableMoney;
		this.takeMoney = takeMoney;
		this.otherMoney = otherMoney;
		this.changeMoney = changeMoney;
	}

	public void SaveLuckyItem(List<int> itemType, List<int> itemIndex, List<int> itemAmount)
	{
		// Stores the caller's list references, not copies, so later changes to those lists show up
		// in a record made afterwards.
		this.itemType = itemType;
		this.itemIndex = itemIndex;
		this.itemAmount = itemAmount;
	}

	public void SaveCharSkill(long serialID, List<int> charIndex, List<int> charGrade, List<int> charLevel)
	{
		skillSerial = serialID;
		this.charIndex = charIndex;
		this.charGrade = charGrade;
		this.charLevel = charLevel;
	}

	/// <summary>
	/// Writes a JSON int array: {3, 1} becomes "[3, 1]", and null or empty becomes "[]".
	/// </summary>
	static string IntArray(List<int> list)
	{
		List<string> s = new List<string>();
		if (list != null)
			foreach (int v in list) s.Add(v.ToString());
		return "[" + string.Join(", ", s.ToArray()) + "]";
	}

	/// <summary>
	/// Builds only the body of the "event" object; MakeJsonRecord adds the braces, which is why the
	/// last entry has no trailing comma.
	/// </summary>
	string MakeJsonEvent()
	{
		string n = "\n\t";
		string json = "\n";
		json += n + string.Format("\"event_lucky_gauge\" : {0},", luckyGauge);
		json += n + string.Format("\"event_score_enable\" : {0},", scoreEnable ? "true" : "false");
		json += n + string.Format("\"event_score_serial_id\" : {0},", scoreSerial);
		json += n + string.Format("\"event_score_score\" : {0},", score);
		json += n + string.Format("\"event_money_enable\" : {0},", moneyEnable ? "true" : "false");
		json += n + string.Format("\"event_money_serial_id\" : {0},", moneySerial);
		json += n + string.Format("\"event_money_score\" : {0},", moneyScore);
		json += n + string.Format("\"event_money_table_money\" : {0},", tableMoney);
		json += n + string.Format("\"event_money_take_money\" : {0},", takeMoney);
		json += n + string.Format("\"event_money_other_money\" : {0},", otherMoney);
		json += n + string.Format("\"event_money_change_money\" : {0},", changeMoney);
		json += n + string.Format("\"event_item_enable\" : {0},", itemType != null && itemType.Count > 0 ? "true" : "false");
		json += n + string.Format("\"event_item_count\" : {0},", itemType != null ? itemType.Count : 0);
		json += n + "\"item_type\" : " + IntArray(itemType) + ",";
		json += n + "\"item_index\" : " + IntArray(itemIndex) + ",";
		json += n + "\"item_amount\" : " + IntArray(itemAmount) + ",";
		json += n + string.Format("\"event_skill_enable\" : {0},", charIndex != null && charIndex.Count > 0 ? "true" : "false");
		json += n + string.Format("\"event_skill_serial_id\" : {0},", skillSerial);
		json += n + string.Format("\"event_skill_count\" : {0},", charIndex != null ? charIndex.Count : 0);
		json += n + "\"char_index\" : " + IntArray(charIndex) + ",";
		json += n + "\"char_grade\" : " + IntArray(charGrade) + ",";
		json += n + "\"char_level\" : " + IntArray(charLevel);
		return json;
	}
	#endregion

	#region records
	/// <summary>
	/// Check order matters. A shot needs its turn to be over, or the match to have ended, before
	/// duplicates and the slot limit are checked. So a second call for the same shot reports
	/// AlreadyMaked even when the slots are full.
	/// </summary>
	public ShotRecordResult MakeJsonRecord(bool matchEnd)
	{
		if (!keepShotExist || !(keepTurnEnd || matchEnd))
			return ShotRecordResult.NotFound;
		if (keepMaked)
			return ShotRecordResult.AlreadyMaked;
		int maxCount = PAM.Instant.GetShotRecordMaxCount();
		if (records.Count >= maxCount)
			return ShotRecordResult.SlotFull;

		// Picks the lowest serial not in use: with serials 0, 1 and 3 saved, serial becomes 2 and
		// the default name is "Shot 3".
		int serial = 0;
		while (records.Exists(r => GetRecordSerial(r) == serial))
			serial++;
		// Local device time, minute precision, stored as display text.
		string date = DateTime.Now.ToString("yyyy.MM.dd HH:mm");

		string n = "\n\t";
		string json = "{";
		json += "\n\"meta\" : {";
		json += n + string.Format("\"serial\" : {0},", serial);
		json += n + string.Format("\"name\" : \"Shot {0}\",", serial + 1);
		json += n + string.Format("\"create_time\" : \"{0}\",", date);
		// Share and save counters start at zero and the video id empty; the Inc* and SetRecordVID
		// methods update them later.
		json += n + "\"naver_count\" : 0,";
		json += n + "\"facebook_count\" : 0,";
		json += n + "\"local_save_count\" : 0,";
		json += n + "\"vid\" : \"\",";
		json += n + string.Format("\"room_index\" : {0},", roomIndex);
		json += n + string.Format("\"game_mode\" : {0},", gameMode);
		json += n + string.Format("\"match_type\" : {0},", matchType);
		json += n + string.Format("\"entry_fee\" : {0},", entryFee);
		json += n + string.Format("\"room_rule\" : {0},", roomRule);
		json += n + string.Format("\"goal_score\" : {0},", goalScore);
		json += n + string.Format("\"match_end\" : {0}", matchEnd ? "true" : "false");
		json += "\n},";
		// Each Keep*.MakeJsonRecord returns object or element body text that is spliced between
		// the brackets written here.
		json += "\n\"match\" : {" + keepMatch.MakeJsonRecord() + "\n},";
		json += "\n\"players\" : [" + string.Join(",", keepPlayers.ToArray()) + "\n],";
		List<string> balls = new List<string>();
		foreach (KeepBallsData b in keepBalls)
			balls.Add(b.MakeJsonRecord());
		json += "\n\"balls\" : [" + string.Join(",", balls.ToArray()) + "\n],";
		json += "\n\"shot\" : {" + keepShot.MakeJsonRecord() + "\n},";
		json += "\n\"event\" : {" + MakeJsonEvent() + "\n},";
		json += "\n\"keep_shot\" : {" + keepCue.MakeJsonRecord() + "\n}";
		json += "\n}";

		// The text is parsed back so the stored record is a JSONNode. On a parse failure nothing
		// is stored and keepMaked stays false.
		JSONNode node = JSON.Parse(json);
		if (node == null)
			return ShotRecordResult.NotFound;
		records.Add(node);
		// Persists before marking the shot as made, so the same kept shot cannot be saved twice
		// until ClearKeepShot runs.
		SaveJsonRecord();
		keepMaked = true;
		return ShotRecordResult.Success;
	}

	/// <summary>
	/// Slots that fail to parse or lack "meta" are skipped, so later records move down an index;
	/// the next SaveJsonRecord rewrites the slots compacted.
	/// </summary>
	public void LoadJsonRecord()
	{
		records.Clear();
		int count = PlayerPrefsX.GetInt(countKey, 0);
		for (int i = 0; i < count; i++)
		{
			JSONNode node = JSON.Parse(PlayerPrefsX.GetString(recordKey + i));
			if (node != null && node["meta"] != null)
				records.Add(node);
		}
	}

	/// <summary>
	/// Rewrites every slot, then deletes the leftover tail. For example, with 5 slots before and 4
	/// records now, it writes 0..3, deletes slot 4 and stores a count of 4.
	/// </summary>
	void SaveJsonRecord()
	{
		int oldCount = PlayerPrefsX.GetInt(countKey, 0);
		for (int i = 0; i < records.Count; i++)
			PlayerPrefsX.SetString(recordKey + i, records[i].ToString());
		for (int i = records.Count; i < oldCount; i++)
			PlayerPrefsX.DeleteKey(recordKey + i);
		PlayerPrefsX.SetInt(countKey, records.Count);
	}

	public int GetShotRecordCurrentCount()
	{
		return records.Count;
	}

	public JSONNode GetShotRecordRootNode(int index)
	{
		if (index < 0 || index >= records.Count)
			return null;
		return records[index];
	}

	public void RemoveShotRecord(int index)
	{
		if (index < 0 || index >= records.Count) return;
		// Every record after index shifts down one place, which the full rewrite in SaveJsonRecord
		// reflects in PlayerPrefs.
		records.RemoveAt(index);
		SaveJsonRecord();
	}

	public void RecordRename(int index, string name)
	{
		JSONNode node = GetShotRecordRootNode(index);
		if (node == null) return;
		node["meta"]["name"] = name;
		SaveJsonRecord();
	}

	void IncCount(int index, string key)
	{
		JSONNode node = GetShotRecordRootNode(index);
		if (node == null) return;
		// Reads the current counter as an int, stores it plus one as a new JSONData and persists
		// all records.
		node["meta"][key] = new JSONData(node["meta"][key].AsInt + 1);
		SaveJsonRecord();
	}

	public void IncNaverCafeCount(int index) { IncCount(index, "naver_count"); }
	public void IncFacebookCount(int index) { IncCount(index, "facebook_count"); }
	public void IncMovieLocalSaveCount(int index) { IncCount(index, "local_save_count"); }

	public void SetRecordVID(int index, string vid)
	{
		JSONNode node = GetShotRecordRootNode(index);
		if (node == null) return;
		node["meta"]["vid"] = vid;
		SaveJsonRecord();
	}

	/// <summary>
	/// These readers index straight into "meta", so they expect a node that came from these
	/// records.
	/// </summary>
	public int GetRecordSerial(JSONNode node) { return node["meta"]["serial"].AsInt; }
	public string GetRecordName(JSONNode node) { return node["meta"]["name"].Value; }
	public string GetRecordCreateTime(JSONNode node) { return node["meta"]["create_time"].Value; }
	public string GetRecordVID(JSONNode node) { return node["meta"]["vid"].Value; }
	public int GetNaverCafeCount(JSONNode node) { return node["meta"]["naver_count"].AsInt; }
	public int GetFacebookCount(JSONNode node) { return node["meta"]["facebook_count"].AsInt; }
	public int GetMovieLocalSaveCount(JSONNode node) { return node["meta"]["local_save_count"].AsInt; }
	public int GetShotRecordRoomIndex(JSONNode node) { return node["meta"]["room_index"].AsInt; }
	public GameMode GetShotRecordGameMode(JSONNode node) { return (GameMode)node["meta"]["game_mode"].AsInt; }
	public MatchType GetShotRecordMatchType(JSONNode node) { return (MatchType)node["meta"]["match_type"].AsInt; }
	public long GetShotRecordMatchEntryFee(JSONNode node) { return node["meta"]["entry_fee"].AsLong; }
	public LordeTec.BS_DATA.EGAME_ROOM_RULE1 GetRoomRule(JSONNode node) { return (LordeTec.BS_DATA.EGAME_ROOM_RULE1)node["meta"]["room_rule"].AsInt; }
	public int GetGoalScore(JSONNode node) { return node["meta"]["goal_score"].AsInt; }

	// the record the video replay plays
	public void SetReplyRootNode(JSONNode node)
	{
		// The replay node is held by reference and is separate from the records list; removing a
		// record does not clear it.
		replayRootNode = node;
	}

	public JSONNode GetReplayRootNode()
	{
		return replayRootNode;
	}
	#endregion
}
