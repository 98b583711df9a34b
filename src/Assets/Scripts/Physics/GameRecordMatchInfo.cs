// The head of a recorded club tournament match (GameRecordManager): room, mode, seed and random roll,
// both cues, the tournament round, the opening table and the players, as JSON parts of the record root.
using System.Collections.Generic;
using SimpleJSON;
using LordeTec;

/// <summary>
/// A recording's match head. AssignStartGame fills the fields from the live match, and MakeJson
/// turns them into the four JsonString parts. ParseMatchInfo and ParseTMRInfo read the match_info
/// and tmr_info parts back into the same fields, so every key name written in MakeJson must match
/// the one read.
/// </summary>
public class GameRecordMatchInfo
{
	public int roomIndex;
	public GameMode gameMode;
	public MatchType matchType;
	public long matchEntryFee;
	public int randomSeed;
	public bool randomRoll;
	public int tournamentMatchNum;

	public int player1CueIndex;
	public int player1CueGrade;
	public int player1CueLevel;
	/// <summary>
	/// AssignCue and ParseIntArray fill this list in place after clearing it, so the list object
	/// itself is kept for the life of the record.
	/// </summary>
	public List<int> player1CueAdvStat = new List<int>();
	public int player2CueIndex;
	public int player2CueGrade;
	public int player2CueLevel;
	public List<int> player2CueAdvStat = new List<int>();

	/// <summary>
	/// Each part stays empty until MakeJson runs. Every built part ends with a comma, so the parts
	/// can be placed one after another inside the record root; tmr_info may stay empty.
	/// </summary>
	public string JsonStringMatchInfo = string.Empty;
	public string JsonStringTMRInfo = string.Empty;
	public string JsonStringBalls = string.Empty;
	public string JsonStringPlayers = string.Empty;

	// at rs_pvp_start of a recorded match
	public void AssignStartGame()
	{
		roomIndex = GlobalGameData.Instant.CurrentRoomIndex;
		gameMode = GlobalGameData.Instant.gameMode;
		matchType = GlobalGameData.Instant.matchType;
		matchEntryFee = LordeTec.NetData.Instant.MatchEntryFee;
		tournamentMatchNum = LordeTec.NetData.Instant.TournamentMatchNum;
		// Without a GameManager instance, the seed and random-roll flag keep their earlier values,
		// which are zero and false on a new object.
		if (GameManager.Instant != null)
		{
			randomSeed = GameManager.Instant.RandomSeed;
			randomRoll = GameManager.Instant.BallRandomRoll;
		}
		// player1 is always this client's cue (MyCue) and player2 is the opponent's.
		AssignCue(CueModel.MyCue.ThisCueData, out player1CueIndex, out player1CueGrade, out player1CueLevel, player1CueAdvStat);
		AssignCue(CueModel.OpponentCue.ThisCueData, out player2CueIndex, out player2CueGrade, out player2CueLevel, player2CueAdvStat);
	}

	/// <summary>
	/// A null cue gives zero for index, grade and level and an empty stat list. The list is cleared
	/// first, so calling this again does not append.
	/// </summary>
	static void AssignCue(CueData cue, out int index, out int grade, out int level, List<int> advStat)
	{
		index = cue != null ? cue.Index : 0;
		grade = cue != null ? cue.Grade : 0;
		level = cue != null ? cue.CurrLvl : 0;
		advStat.Clear();
		if (cue != null && cue.CurrStatLvs != null)
			advStat.AddRange(cue.CurrStatLvs);
	}

	/// <summary>
	/// For example, the list 3, 0, 5 gives "[3, 0, 5]", and an empty list gives "[]".
	/// </summary>
	static string IntArray(List<int> list)
	{
		List<string> s = new List<string>();
		foreach (int v in list) s.Add(v.ToString());
		return "[" + string.Join(", ", s.ToArray()) + "]";
	}

	// at the first turn: the parts of the record root, each ending with a comma
	public void MakeJson()
	{
		// Starts each key on its own tab-indented line.
		string n = "\n\t";
		string json = "\"match_info\" : {";
		json += n + string.Format("\"room_index\" : {0},", roomIndex);
		json += n + string.Format("\"game_mode\" : {0},", (int)gameMode);
		json += n + string.Format("\"match_type\" : {0},", (int)matchType);
		json += n + string.Format("\"match_entry_fee\" : {0},", matchEntryFee);
		json += n + string.Format("\"random_seed\" : {0},", randomSeed);
		json += n + string.Format("\"random_roll\" : {0},", randomRoll ? "true" : "false");
		json += n + string.Format("\"player1_cue_index\" : {0},", player1CueIndex);
		json += n + string.Format("\"player1_cue_grade\" : {0},", player1CueGrade);
		json += n + string.Format("\"player1_cue_level\" : {0},", player1CueLevel);
		json += n + "\"player1_cue_adv_stat\" : " + IntArray(player1CueAdvStat) + ",";
		json += n + string.Format("\"player2_cue_index\" : {0},", player2CueIndex);
		json += n + string.Format("\"player2_cue_grade\" : {0},", player2CueGrade);
		json += n + string.Format("\"player2_cue_level\" : {0},", player2CueLevel);
		// The last key has no trailing comma, so the object stays valid JSON. The comma after the
		// closing brace separates this part from the next one in the root.
		json += n + "\"player2_cue_adv_stat\" : " + IntArray(player2CueAdvStat);
		json += "\n},";
		JsonStringMatchInfo = json;

		// Outside a club tournament this part is empty, so the root has no tmr_info key and
		// ParseTMRInfo returns without change.
		JsonStringTMRInfo = MatchHelper.isClubTournamentMatch()
			? "\"tmr_info\" : {" + n + string.Format("\"match_num\" : {0}", tournamentMatchNum) + "\n},"
			: string.Empty;

		List<string> balls = new List<string>();
		BallsType ballsType = GameManager.Instant.GetBallsType();
		for (int i = 0; i < ballsType.nr; i++)
		{
			// Each ball goes through ShotRecordManager.KeepBall and its own MakeJsonRecord, and
			// the pieces are comma-joined inside the balls array.
			balls.Add(ShotRecordManager.KeepBall(ballsType.ball[i]).MakeJsonRecord());
		}
		JsonStringBalls = "\"balls\" : [" + string.Join(",", balls.ToArray()) + "\n],";

		List<string> players = new List<string>();
		// Only slots 0 and 1 are written, and a null player is skipped, so the array may hold
		// fewer than two entries.
		for (int i = 0; i < 2; i++)
		{
			Player player = MatchHelper.GetPlayer(i);
			if (player != null)
				players.Add(player.MakeJsonRecord());
		}
		JsonStringPlayers = "\"players\" : [" + string.Join(",", players.ToArray()) + "\n],";
	}

	static void ParseIntArray(JSONNode node, List<int> list)
	{
		list.Clear();
		// A null node leaves the list empty.
		for (int i = 0; node != null && i < node.Count; i++)
			list.Add(node[i].AsInt);
	}

	public void ParseMatchInfo(JSONNode root)
	{
		JSONNode node = root["match_info"];
		roomIndex = node["room_index"].AsInt;
		// Enums are stored as their integer values (cast to int in MakeJson) and cast back here.
		gameMode = (GameMode)node["game_mode"].AsInt;
		matchType = (MatchType)node["match_type"].AsInt;
		matchEntryFee = node["match_entry_fee"].AsLong;
		randomSeed = node["random_seed"].AsInt;
		randomRoll = node["random_roll"].AsBool;
		player1CueIndex = node["player1_cue_index"].AsInt;
		player1CueGrade = node["player1_cue_grade"].AsInt;
		player1CueLevel = node["player1_cue_level"].AsInt;
		ParseIntArray(node["player1_cue_adv_stat"], player1CueAdvStat);
		player2CueIndex = node["player2_cue_index"].AsInt;
		player2CueGrade = node["player2_cue_grade"].AsInt;
		player2CueLevel = node["player2_cue_level"].AsInt;
		ParseIntArray(node["player2_cue_adv_stat"], player2CueAdvStat);
	}

	// the tournament round of the recorded match, for the replay
	public void ParseTMRInfo(JSONNode root)
	{
		JSONNode node = root["tmr_info"];
		if (node == null || node["match_num"] == null)
			return;
		tournamentMatchNum = node["match_num"].AsInt;
		// NetData is also updated, so the replay sees the recorded round as the current one.
		LordeTec.NetData.Instant.TournamentMatchNum = tournamentMatchNum;
	}
}
