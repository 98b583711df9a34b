// Shot clips: each shot's table and cue input, kept so that a good shot can be sent to the server
// (rq_save_shot_clip) or played again on the table.
using System;
using System.Collections.Generic;
using LordeTec;

/// <summary>
/// Holds one shot. ShotClipManager.CreateShot fills in the cue input and the table, and SetResult
/// adds the outcome. SaveToServer sends the shot as JSON in shotdata, with the cue ball and two
/// target positions as separate fields.
/// </summary>
public class ShotClip
{
	const int VERSION = 1;

	public int matchType;
	public int gameType;
	public int cueBallIndex;
	public double spinX, spinY;
	public double cueAngle;
	public double cuePower;
	public double shotPower;
	public Vect lineParam;
	/// <summary>
	/// ballPos and ballInGame are parallel lists with one entry per ball index; MakeJson and
	/// OtherBall read ballInGame[i] together with ballPos[i].
	/// </summary>
	public List<Vect> ballPos = new List<Vect>();
	public List<bool> ballInGame = new List<bool>();
	/// <summary>
	/// Unix time in seconds, set in CreateShot.
	/// </summary>
	public int playDate;

	public int result;
	public string pattern = string.Empty;
	public string patternName = string.Empty;
	public bool success;

	public string MakeJson()
	{
		string json = "{";
		// Every double goes through Num, so decimals use a dot on any device culture. shotPower is
		// written under the key shot_param.
		json += string.Format("\"cue_ball_index\" : {0}, \"spin_x\" : {1}, \"spin_y\" : {2}, \"cue_angle\" : {3}, \"cue_power\" : {4}, \"shot_param\" : {5}, ",
			cueBallIndex, Num(spinX), Num(spinY), Num(cueAngle), Num(cuePower), Num(shotPower));
		json += string.Format("\"line_param\" : [{0}, {1}, {2}], \"balls\" : [", Num(lineParam.x), Num(lineParam.y), Num(lineParam.z));
		for (int i = 0; i < ballPos.Count; i++)
		{
			// Doubled braces print literal braces in string.Format. A separator goes before every
			// ball but the first, so two balls give [{...}, {...}].
			json += string.Format("{0}{{\"x\" : {1}, \"y\" : {2}, \"in_game\" : {3}}}", i > 0 ? ", " : "", Num(ballPos[i].x), Num(ballPos[i].y), ballInGame[i] ? "true" : "false");
		}
		json += "]}";
		return json;
	}

	static string Num(double v)
	{
		// Round-trip formatting, so parsing the text gives back the same double.
		return v.ToString("R", System.Globalization.CultureInfo.InvariantCulture);
	}

	// cue ball and the first two other balls on the table, as the server lists clips
	Vect OtherBall(int n)
	{
		// n counts down over the balls that are on the table and are not the cue ball: n = 0 gives
		// the first such ball, n = 1 the second. With fewer such balls the result is Vect.zero.
		for (int i = 0; i < ballPos.Count; i++)
		{
			if (i == cueBallIndex || !ballInGame[i]) continue;
			if (n-- == 0) return ballPos[i];
		}
		return Vect.zero;
	}

	public void SaveToServer()
	{
		rq_save_shot_clip rq = new rq_save_shot_clip();
		rq.matchType = matchType;
		rq.gameType = gameType;
		rq.version = VERSION;
		rq.category = gameType;
		rq.result = result;
		rq.pattern = pattern;
		rq.shotdata = MakeJson();
		rq.cueballX = (float)ballPos[cueBallIndex].x;
		rq.cueballY = (float)ballPos[cueBallIndex].y;
		rq.target1X = (float)OtherBall(0).x;
		rq.target1Y = (float)OtherBall(0).y;
		rq.target2X = (float)OtherBall(1).x;
		rq.target2Y = (float)OtherBall(1).y;
		rq.playDate = playDate;
		MDPacket packet = new MDPacket();
		rq.ProcessPacket(packet);
		NetworkSession.Instant.SendPacket(packet);
	}
}

public class ShotClipManager
{
	/// <summary>
	/// Only the latest ten clips are kept, and the oldest goes first.
	/// </summary>
	const int MAX_CLIPS = 10;

	private static ShotClipManager _Instant = null;
	public static ShotClipManager Instant
	{
		get
		{
			if (_Instant == null)
				_Instant = new ShotClipManager();
			return _Instant;
		}
	}

	private List<ShotClip> clips = new List<ShotClip>();
	private ShotClip replayClip = null;

	public void CreateShot(int matchType, int gameType, int cueBallIndex, double spinX, double spinY, double cueAngle, double cuePower, double shotPower, Vect lineParam, BallsType balls)
	{
		ShotClip clip = new ShotClip();
		clip.matchType = matchType;
		clip.gameType = gameType;
		clip.cueBallIndex = cueBallIndex;
		clip.spinX = spinX;
		clip.spinY = spinY;
		clip.cueAngle = cueAngle;
		clip.cuePower = cuePower;
		clip.shotPower = shotPower;
		clip.lineParam = lineParam;
		for (int i = 0; i < balls.nr; i++)
		{
			// The positions and in-game flags are taken as the table stands when this is called.
			clip.ballPos.Add(balls.ball[i].r);
			clip.ballInGame.Add(balls.ball[i].in_game);
		}
		clip.playDate = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		clips.Add(clip);
		// Adding an eleventh clip removes index 0.
		if (clips.Count > MAX_CLIPS)
			clips.RemoveAt(0);
	}

	public ShotClip GetLastClip()
	{
		return clips.Count > 0 ? clips[clips.Count - 1] : null;
	}

	/// <summary>
	/// Acts on the latest clip only, and does nothing if there is none. pattern stays empty when
	/// patternManager is null.
	/// </summary>
	public void SetResult(int result, string patternName, bool success, CaromBilliardsPattern patternManager)
	{
		ShotClip clip = GetLastClip();
		if (clip == null) return;
		clip.result = result;
		clip.patternName = patternName;
		clip.success = success;
		if (patternManager != null)
			clip.pattern = patternManager.GetMatchPatternKeyName();
	}

	// step 0 lays out the clip's table, step 1 plays its shot
	public bool Replay(int step, ShotClip clip)
	{
		// Returns false without a clip or a GameManager. Any step other than 0 also returns false
		// unless step 0 was last called with this same clip object.
		GameManager gm = GameManager.Instant;
		if (clip == null || gm == null)
			return false;
		if (step == 0)
		{
			replayClip = clip;
			gm.IsReplaying = true;
			BallsType balls = gm.GetBallsType();
			// Stops at the smaller of the table's ball count and the clip's ball count. Each ball
			// is reset to its stored position, then its in-game flag is restored.
			for (int i = 0; i < balls.nr && i < clip.ballPos.Count; i++)
			{
				BallPhysic.ResetBall(balls.ball[i], clip.ballPos[i]);
				balls.ball[i].in_game = clip.ballInGame[i];
			}
			gm.SetCueBallIndex(clip.cueBallIndex);
			gm.UpdateBallVisual();
			return true;
		}
		if (replayClip != clip)
			return false;
		gm.CueAngle(clip.cueAngle);
		gm.SetSpinStrength(clip.spinX, clip.spinY);
		gm.SetCuePower(clip.cuePower);
		gm.SetWhiteBallFCV(clip.lineParam);
		// Clears the update pause so that UpdateFrame steps the shot; UpdateFrame clears
		// IsReplaying once the balls stop.
		gm.SetUpdatePause(false);
		// 8-ball clips are queued without the break flag and all others as carom shots. Both paths
		// pass shotPower as the full-stroke speed, which cuePower scales.
		if ((GameMode)clip.gameType == GameMode.Mode8Ball)
			gm.QueueShot8Ball(false, clip.shotPower);
		else
			gm.QueueShot3Cushion(clip.shotPower);
		return true;
	}

	public void ClearShotReplayMode()
	{
		// Leaves replay mode at once, even if the shot is still running.
		replayClip = null;
		if (GameManager.Instant != null)
			GameManager.Instant.IsReplaying = false;
	}
}
