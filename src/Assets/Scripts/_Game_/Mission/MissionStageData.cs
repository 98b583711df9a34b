/*
 * Holds one mission stage read from JSON: stage-wide settings plus an ordered list of waves, with
 * _currentwave as the progress cursor. Load clears the state, takes the text from the patch list
 * or from built-in resources, and hands it to Parse, which builds the waves. Play then goes
 * through Start, StartShot once per shot, and SetResult, which either advances to the next wave or
 * restarts the current one. When _currentwave equals the wave count the stage is over: CurrentWave
 * is null and the per-wave queries return neutral values.
 */
using System.Collections.Generic;
using System;
using LordeTec;

public class MissionStageData
{
	public int	       _stageid;
	public GameMode    _gamemode;
	public STAGE_MODE  _stagemode;
	public int         _timelimit;
	public int         _targetscore;
	public string      _title = string.Empty;
	public string      _desc = string.Empty;
	public List<MissionStageWaveData> _waves;
	
	// 진행정보	
	public int	_currentwave;
	public int  _currentscore;
	public float _playtime;
	public bool _missionComplete;

	public MissionStageData()
	{
		Reset();
	}

	/// <summary>
	/// Returns null instead of a half-filled object when Load fails.
	/// </summary>
	public static MissionStageData Create(string fileName)
	{
		MissionStageData data = new MissionStageData();

		if(! data.Load(fileName))
			data = null;

		return data;
	}

	/// <summary>
	/// _gamemode and _stagemode are left untouched here; Parse assigns both.
	/// </summary>
	public void Reset()
	{
		_waves = new List<MissionStageWaveData>();
		_stageid = 0;	
		_timelimit = 0;
		_targetscore = 0;
		_currentwave = 0;
		_currentscore = 0;
		_missionComplete = false;
		_playtime = 0;
		_title = string.Empty;
		_desc = string.Empty;
	}
	
	public bool IsFreePlay()
	{
		return (_stagemode == STAGE_MODE.FREEPLAY) || (CurrentWave != null && CurrentWave.IsFreePlay());
	}
	
	public bool IsMissionComplete()
	{
		return _missionComplete;
	}
	
	public bool IsMissionFail()
	{
		// A stage never fails once it is past its last wave. Before that, it fails when the
		// current wave is out of time or out of tries.
		return !EndOf() && (CurrentWave.IsTimeOver() || CurrentWave.IsTryOut());
	}
	
    public bool IsScenario()
	{
		return (_stagemode == STAGE_MODE.SCENARIO);
	}
		
	public MissionStageWaveData CurrentWave
	{
		// The cursor reaches the wave count after the last wave. With no waves, EndOf is true from
		// the start.
		get { return EndOf() ? null : _waves[_currentwave]; }
	}
	
	public int GetMainStageId()
	{
		// The id packs two values: the upper 16 bits hold the main stage and the lower 16 bits the
		// sub stage. For example, 0x00030005 gives main 3 and sub 5.
		return _stageid >> 16;
	}
	
	public int GetSubStageId()
	{
		return _stageid & 0xffff;
	}
	
	public int GetWaveIndex()
	{
		return _currentwave;
	}
	
	public int GetWaveCount()
	{
		return _waves.Count;
	}
	
	public int GetAimBallIndex()
	{
		return CurrentWave != null ? CurrentWave._aimball : -1;
	}
	
	public Vect GetAimCushionPos()
	{
		return CurrentWave != null ? CurrentWave._aimcushionpos : Vect.zero;
	}
	
	public string GetTitle()
	{	
		return _title;
	}
	
  	public string GetDesc()
	{
		// This writes the wave's intro into _desc. A later wave with an empty intro therefore
		// shows the last intro seen rather than the stage's own desc.
		if(CurrentWave != null && CurrentWave._intromessage.Length > 0)
			_desc = CurrentWave._intromessage;

		return _desc;
	}
	
	public string GetWaveHint()
	{
		return (CurrentWave != null) ? CurrentWave.GetHint() : string.Empty;
	}
	
	public int GetRemainTryCount()
	{
		// For example, a try limit of 5 with 2 tries made gives 3. The result is 0 after the last
		// wave.
		return (!EndOf() ? CurrentWave.GetTryLimit() - CurrentWave.GetTryCount() : 0);
	}
	
	public void SetRemainTryCount(int count)
	{
		if(!EndOf())
			CurrentWave.SetTryRemains(count);
	}
	
	public float GetRemainTime()
	{
		return(!EndOf() ? CurrentWave.GetTimeLimit() - CurrentWave.GetPlayTime() : 0);
	}
	
	public bool HasTryLimit()
	{
		return(!EndOf() && CurrentWave.GetTryLimit() > 0);		
	}

	public bool HasTimeLimit()
	{
		return (!EndOf() && CurrentWave.GetTimeLimit() > 0);
	}
	
	public bool NoHintPopup()
	{
		return (!EndOf() && CurrentWave._nohintpopup);
	}

	public bool Parse(string jsondata)
	{		
		try 
		{
			SimpleJSON.JSONNode jsonNode = SimpleJSON.JSON.Parse(jsondata);
			
			_gamemode = (GameMode)jsonNode["gamemode"].AsInt;
			_title = jsonNode["title"] != null ? jsonNode["title"].Value : string.Empty;
			_desc  = jsonNode["desc"]  != null ? jsonNode["desc" ].Value : string.Empty;

			var wavenodes = jsonNode["waves"];
			
			// Wave 처리			
			for(int i = 0;i < wavenodes.Count;i++)
			{
				MissionStageWaveData wavedata = new MissionStageWaveData();
				
				// A wave whose own Parse fails is dropped, so wave indexes follow only the kept
				// waves. Waves are appended without clearing the list; only Load clears it,
				// through Reset.
				if(wavedata.Parse(wavenodes[i]))
				{					
					wavedata.SetGameMode(_gamemode);
					_waves.Add(wavedata);
				}
			}
			
			// The default is SCENARIO for more than one wave and FREEPLAY otherwise. Only an exact
			// "scenario" or "freeplay" in "mode" overrides it.
			_stagemode = _waves.Count > 1 ? STAGE_MODE.SCENARIO : STAGE_MODE.FREEPLAY;
			
			// 모드
			string stagemode = jsonNode["mode"] != null ? jsonNode["mode"].Value : string.Empty;

			if(stagemode.Equals("scenario"))
				_stagemode = STAGE_MODE.SCENARIO;
			else if(stagemode.Equals("freeplay"))
				_stagemode = STAGE_MODE.FREEPLAY;
			
			// 글로벌 시간 제약
			_timelimit = jsonNode["timelimit"] != null ? jsonNode["timelimit"].AsInt : 0;
			_targetscore = jsonNode["targetscore"] != null ? jsonNode["targetscore"].AsInt : 0;

			return true;
			
		}
		catch (Exception ex)
		{
			// Any exception is logged and Parse returns false; waves added before the throw stay
			// in the list.
			UnityEngine.Debug.Log("MissionStageData::Parse - " + ex.ToString());
		}
		
		return false;
	}
	
	public bool Load(string fileName)
	{
		Reset();
		
		try 
		{
			// The patch list is searched by the name without the "Missions/" prefix, while the
			// Resources fallback uses the full fileName.
			string bundleName = fileName.Replace("Missions/", string.Empty);
			
			UnityEngine.TextAsset jsondata = null;
			
			if(GlobalGameData.Instant.documentPatchDataList != null && GlobalGameData.Instant.documentPatchDataList.Count > 0)
			{
				jsondata = GlobalGameData.Instant.documentPatchDataList.Find(f => f.name.Equals(bundleName));

				if(jsondata == null)
					jsondata = UnityEngine.Resources.Load(fileName) as UnityEngine.TextAsset;
			}
			else
			{
				LogFile.Write(string.Format("Load {0} failed, error Use InnerData", fileName));
				jsondata = UnityEngine.Resources.Load(fileName) as UnityEngine.TextAsset;
			}
			
			// If neither source yields an asset, jsondata is null and .text throws. The catch
			// below logs this and Load returns false.
			return Parse(jsondata.text);
		}
		catch(System.Exception e)
		{			
			LogFile.Write(string.Format("Load {0} failed, error {1}\n", fileName, e.Message));
		}		
		
		return false;
	}
	
	public void Start()
	{
		if(!EndOf())
			_waves[_currentwave].Start(true);
	}
	
	public void Restart()
	{
		if(!EndOf())
			_waves[_currentwave].Start(false);
	}
	
	public bool EndOf()
	{
		return (_currentwave == _waves.Count);
	}
	
	public void StartShot()
	{
		if(!EndOf())
			CurrentWave.IncTryCount();
	}
	
	/// <summary>
	/// Only moves the cursor and does not start the wave. An index at or past the count is refused
	/// and the cursor stays where it was.
	/// </summary>
	public bool MoveWave(int waveindex)
	{
		if(waveindex < _waves.Count)
		{
			_currentwave = waveindex;
			return true;
		}
		
		return false;
	}
	
	public bool SetResult(int rulescore, CaromBilliardsPattern patternmgr)
	{
		if(EndOf())
			return false;

        // On success the cursor advances, and stepping past the last wave marks the mission
        // complete. On failure the same wave is started again with Start(false).
        bool result = CurrentWave.SetResult(rulescore, patternmgr);
		
		if(result)
		{
			Advance();

			if(EndOf())
				_missionComplete = true;
		}
		else
		{
			Restart();
		}
		
		return result;
	}

	public bool Advance()
	{
		if(!EndOf())
		{
			// For example, with 3 waves and the cursor at 2, it becomes 3, no wave is started, and
			// false is returned. SetResult then sees EndOf and sets _missionComplete.
			_currentwave++;

			if(_currentwave < _waves.Count)
			{
				_waves[_currentwave].Start(true);
				return true;
			}
		}

		return false;
	}
	
	public void SetCueInput()
	{
		if(!EndOf())
			_waves[_currentwave].SetCueInput();
	}
	
	public bool IsShowCueAngle()
	{
		return (!EndOf()) ? _waves[_currentwave].IsShowCueAngle() : false;
	}
};
