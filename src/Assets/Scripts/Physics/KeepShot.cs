// The cues and characters of the two players in a shot record (player1 = the recording player),
// which the video replay uses for the cue images, the aim and power stats and the shot effect.
using SimpleJSON;
using LordeTec;

/// <summary>
/// Part of a shot record. AssignMatch fills it from the live cues and players, MakeJsonRecord
/// writes the keys, and ParseJsonRecord reads them back from the record's keep_shot object.
/// </summary>
public class KeepShot
{
	public int player1CueIndex;
	public int player2CueIndex;
	public int player1CueStatPower;
	public int player2CueStatPower;
	public int player1CueStatAim;
	public int player2CueStatAim;
	public int player1Char;
	public int player2Char;

	public void AssignMatch()
	{
		player1CueIndex = CueModel.MyCue.ThisCueData != null ? CueModel.MyCue.ThisCueData.Index : 0;
		player2CueIndex = CueModel.OpponentCue.ThisCueData != null ? CueModel.OpponentCue.ThisCueData.Index : 0;
		// CurrStats is indexed by the CueStats order: Power at 0 and Aim at 2.
		player1CueStatPower = CueModel.MyCue.CurrStats[(int)CueStats.Power];
		player2CueStatPower = CueModel.OpponentCue.CurrStats[(int)CueStats.Power];
		player1CueStatAim = CueModel.MyCue.CurrStats[(int)CueStats.Aim];
		player2CueStatAim = CueModel.OpponentCue.CurrStats[(int)CueStats.Aim];
		Player player1 = MatchHelper.GetPlayer(0);
		Player player2 = MatchHelper.GetPlayer(1);
		// A missing player is recorded as portrait 0, the same way a missing cue is recorded as
		// index 0.
		player1Char = player1 != null ? player1.tableCharPortrait : 0;
		player2Char = player2 != null ? player2.tableCharPortrait : 0;
	}

	public string MakeJsonRecord()
	{
		string n = "\n\t";
		// The text holds only the key lines, with no braces and no comma after the last key.
		// ParseJsonRecord reads these keys as the keep_shot object of the record.
		string json = "\n";
		json += n + string.Format("\"player1_cue_index\" : {0},", player1CueIndex);
		json += n + string.Format("\"player2_cue_index\" : {0},", player2CueIndex);
		json += n + string.Format("\"player1_cue_stat_power\" : {0},", player1CueStatPower);
		json += n + string.Format("\"player2_cue_stat_power\" : {0},", player2CueStatPower);
		json += n + string.Format("\"player1_cue_stat_aim\" : {0},", player1CueStatAim);
		json += n + string.Format("\"player2_cue_stat_aim\" : {0},", player2CueStatAim);
		json += n + string.Format("\"player1_char\" : {0},", player1Char);
		json += n + string.Format("\"player2_char\" : {0}", player2Char);
		return json;
	}

	// root: a shot record (ShotRecordManager)
	public void ParseJsonRecord(JSONNode root)
	{
		JSONNode node = root["keep_shot"];
		player1CueIndex = node["player1_cue_index"].AsInt;
		player2CueIndex = node["player2_cue_index"].AsInt;
		player1CueStatPower = node["player1_cue_stat_power"].AsInt;
		player2CueStatPower = node["player2_cue_stat_power"].AsInt;
		player1CueStatAim = node["player1_cue_stat_aim"].AsInt;
		player2CueStatAim = node["player2_cue_stat_aim"].AsInt;
		player1Char = node["player1_char"].AsInt;
		player2Char = node["player2_char"].AsInt;
	}
}
