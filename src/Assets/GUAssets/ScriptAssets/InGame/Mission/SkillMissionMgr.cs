/*
 * Holds one mission wave's rules and run state. InitBallData carries a ball index and table x/y.
 * MissionStageWaveData.Parse reads the wave's JSON. SetupTableBalls lays out the table, Start or
 * the answer-shot methods drive GameManager and CueController, and IncTryCount and SetResult track
 * progress. IsSuccess and IsFail then read the outcome, and Reset clears the run state for a new
 * attempt.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using SimpleJSON;
using LordeTec;

public class InitBallData
{
    public int index;
    public float x;
    public float y;
}

public class MissionStageWaveData
{
    public GameMode _gamemode;              // 게임모드
    public bool _freeplay;                  // 자유플레이
    public int _timelimit;                  // 제한시간, 초단위
    public int _trylimit;                   // 제한횟수
    public int _targetscore;                // 목표점수
    public int _cueball;                    // 수구볼
    public int _aimball = -1;               // 에임볼
    public float _aimcushion = 0;           // 에임쿠션
    public Vect _aimcushionpos = Vect.zero; // 에임쿠션 좌표
    public List<InitBallData> _balls;       // 초기볼위치
    public float[] _shotdata;               // 샷디테일, showcueinput=1||showangle=1이 있을 경우 항상 0으로 설정되기 때문에 0보다 큰 값들만 설정하면 된다
    public string _intromessage;            // 인트로메시지
    public string _hintmessage;             // 팁창메시지
    public string _hintname;                // 팁창제목
    public bool _showspin;                  // 회전값 고정
    public bool _showangle;                 // 회전값+힘 조정
    public bool _showcueinput;              // 회전값+힘+각도 조정, hiderivalcueball=1&& cueball==1일때 파일럿버그
    public bool _nohintpopup;               // 시작시에 팁창 노출 여부
    public int _bankcount;                  // 뱅크수
    public string _pattern;                 // 목표샷
    public int _wallhitcount;               // 쿠션타격수
    /// <summary>
    /// -1 means not yet decided, 0 means the last shot failed and 1 means success; IsFail also
    /// needs a time or try limit to be exhausted.
    /// </summary>
    public int _result = -1;                // 결과
    public int _trycount = 0;               // 실행횟수
    public int _score = 0;                  // 점수
    public float _starttime = 0;            // 시작시간

    /// <summary>
    /// Indices into _shotdata, which is copied from "cueinput". PrepareAnswerShot reads up to index
    /// 2, and StartAnswerShot reads up to index 7.
    /// </summary>
    public const int SPINX = 0;                   // 회전값X 인덱스
    public const int SPINY = 1;                   // 회전값Y 인덱스
    public const int CUEANGLE = 2;                // 수구각 인덱스
    public const int CUEPOWER = 3;                // 샷파워 인덱스
    public const int SHOTPARAM = 4;               // 샷디테일 인덱스
    public const int TARGETLINEPARAMX = 5;        // 인도선파라메터X 인덱스
    public const int TARGETLINEPARAMY = 6;        // 인도선파라메터Y 인덱스
    public const int TARGETLINEPARAMZ = 7;        // 인도선파라매터Z 인덱스

    public void Reset()
    {
        _trycount = 0;
        _result = -1;
        _score = 0;
        _starttime = 0f;
    }

    public void SetGameMode(GameMode mode)
    {
        _gamemode = mode;
    }

    /// <summary>
    /// These helpers return defvalue when the looked-up node compares equal to null; otherwise they
    /// convert it through SimpleJSON.
    /// </summary>
    public int GetInt(JSONNode root, string member, int defvalue = 0)
    {
        return root[member] != null ? root[member].AsInt : defvalue;
    }

    public string GetString(JSONNode root, string member, string defvalue = "")
    {
        return root[member] != null ? root[member].Value : defvalue;
    }

    public bool GetBool(JSONNode root, string member, bool defvalue = false)
    {
        return root[member] != null ? root[member].AsBool : defvalue;
    }

    public float GetFloat(JSONNode root, string member, float defvalue = 0)
    {
        return root[member] != null ? root[member].AsFloat : defvalue;
    }

    /// <summary>
    /// A value of -1 for aimball, bankcount or wallhitcount means no requirement. Any exception
    /// makes Parse return false, and the fields read before the failure stay set.
    /// </summary>
    public bool Parse(JSONNode root)
    {
        try
        {
            _targetscore = GetInt(root, "targetscore");
            _timelimit = GetInt(root, "timelimit");
            _trylimit = GetInt(root, "trylimit");
            _pattern = GetString(root, "pattern");
            _cueball = GetInt(root, "cueball");
            _aimball = GetInt(root, "aimball", -1);
            _aimcushion = GetFloat(root, "aimcushion");
            _bankcount = GetInt(root, "bankcount", -1);
            _wallhitcount = GetInt(root, "wallhitcount", -1);
            _freeplay = GetBool(root, "freeplay");
            _intromessage = GetString(root, "message");
            _hintmessage = GetString(root, "hint");
            _hintname = GetString(root, "hintname");
            _showspin = GetBool(root, "showspin");
            _showangle = GetBool(root, "showangle");
            _showcueinput = GetBool(root, "showcueinput");
            _nohintpopup = GetBool(root, "nohintpopup");
            // Angle or full cue input modes drop any aim target. A non-zero aim cushion then marks
            // _aimball as -2: for example, aimcushion 2.4 without showangle gives _aimball -2.
            if (_showangle || _showcueinput)
            {
                _aimball = -1;
                _aimcushion = 0;
            }
            if (_aimcushion != 0f)
            {
                _aimball = -2;
            }

            bool hiderivalcueball = GetBool(root, "hiderivalcueball");
            if (root["initballs"] != null)
            {
                JSONNode initballs = root["initballs"];
                int ballcount = initballs.Count;
                _balls = new List<InitBallData>();
                for (int i = 0; i < ballcount; i++)
                {
                    InitBallData initdata = new InitBallData();
                    initdata.index = initballs[i]["index"].AsInt;
                    initdata.x = initballs[i]["pos"][0].AsFloat;
                    initdata.y = initballs[i]["pos"][1].AsFloat;
                    // With exactly four initial balls and hiderivalcueball set, the entry at list
                    // position 1 - _cueball is skipped: cueball 0 drops entry 1 and cueball 1
                    // drops entry 0. The skip uses the list position, not the ball's index field.
                    if (ballcount == 4 && hiderivalcueball && i == (1 - _cueball))
                    {
                        continue;
                    }
                    _balls.Add(initdata);
                }
            }

            if (root["cueinput"] != null)
            {
                _shotdata = new float[root["cueinput"].Count];
                for (int i = 0; i < root["cueinput"].Count; i++)
                {
                    _shotdata[i] = root["cueinput"][i].AsFloat;
                }
            }

            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    public bool IsFreePlay()
    {
        return _freeplay;
    }

    public bool HasAnswerShot()
    {
        return _shotdata != null;
    }

    /// <summary>
    /// Takes every ball off the table, then places the listed balls at rest with zero velocities.
    /// Listed indices beyond the ball array are ignored. Nothing changes when no initial balls were
    /// parsed.
    /// </summary>
    public void SetupTableBalls()
    {
        if (_balls != null)
        {
            BallsType balltypes = GameManager.Instant.GetBallsType();

            for (int i = 0; i < balltypes.nr; i++)
            {
                balltypes.ball[i].in_game = false;
                balltypes.ball[i].in_hole = 1;
                balltypes.ball[i].in_hole_store = 1;
            }

            for (int i = 0; i < _balls.Count; i++)
            {
                int ballindex = _balls[i].index;
                float ballx = _balls[i].x;
                float bally = _balls[i].y;

                if (ballindex < balltypes.ball.Length)
                {
                    balltypes.ball[ballindex].r.x = ballx;
                    balltypes.ball[ballindex].r.y = bally;
                    balltypes.ball[ballindex].v = Vect.zero;
                    balltypes.ball[ballindex].w = Vect.zero;
                    balltypes.ball[ballindex].w2 = Vect.zero;
                    balltypes.ball[ballindex].in_game = true;
                    balltypes.ball[ballindex].in_hole = 0;
                    balltypes.ball[ballindex].in_hole_store = 0;
                }
            }

            _aimcushionpos = Vect.zero;
            if (_aimcushion != 0f)
            {
                BordersType bordertypes = GameManager.Instant.GetBordesType();
                double plusx = bordertypes.border[0].r1.x;
                double minusy = bordertypes.border[0].r1.y;

                // The integer part of aimcushion picks the cushion: 1 is +x, 3 is -x, 2 is -y and
                // any other value is +y. The signed fraction is the position along it. For
                // example, -3.25 gives floor 3 and offset -0.25, so the position is (-plusx,
                // -0.25).
                int floorTarget = Mathf.FloorToInt(Mathf.Abs(_aimcushion));
                float offset = _aimcushion > 0 ? _aimcushion - floorTarget : _aimcushion + floorTarget;
                if (floorTarget == 1 || floorTarget == 3)
                {
                    _aimcushionpos.x = (floorTarget == 1 ? plusx : -plusx);
                    _aimcushionpos.y = offset;
                }
                else
                {
                    _aimcushionpos.x = offset;
                    _aimcushionpos.y = (floorTarget == 2 ? -minusy : minusy);
                }
            }
            GameManager.Instant.UpdateBallVisual();
        }
    }

    /// <summary>
    /// Poses the stored answer without shooting: the balls are reset, the power and spin UI are
    /// hidden, the cue is shown and the angle and spin are applied. The cue controller gets the
    /// negated angle.
    /// </summary>
    public void PrepareAnswerShot()
    {
        if (!HasAnswerShot())
        {
            return;
        }

        SetupTableBalls();
        CuePowerUI.Instant.TurnOff();
        BallSpinButtonUI.Instant.TurnOff();
        CueController.Instant.TurnOn();

        GameManager.Instant.SetCueBallIndex(_cueball);
        GameManager.Instant.CueAngle(_shotdata[CUEANGLE]);
        GameManager.Instant.SetSpinStrength((double)_shotdata[SPINX], (double)_shotdata[SPINY]);
        CueController.Instant.SetCueAngle(-_shotdata[CUEANGLE]);
        BallSpinButtonUI.Instant.SetSpin((double)_shotdata[SPINX], (double)_shotdata[SPINY]);
    }

    /// <summary>
    /// Fires the stored answer: the controller shoots first, then the full input is applied and the
    /// shot is queued with SHOTPARAM. 8-ball takes the break flag from BallPoolMatch.Instant.
    /// </summary>
    public void StartAnswerShot()
    {
        if (!HasAnswerShot())
        {
            return;
        }

        CueController.Instant.CueShot();

        GameManager.Instant.SetCueBallIndex(_cueball);
        GameManager.Instant.CueAngle(_shotdata[CUEANGLE]);
        GameManager.Instant.SetSpinStrength((double)_shotdata[SPINX], (double)_shotdata[SPINY]);
        GameManager.Instant.SetCuePower((double)_shotdata[CUEPOWER]);
        GameManager.Instant.SetWhiteBallFCV(new Vect(_shotdata[TARGETLINEPARAMX], _shotdata[TARGETLINEPARAMY], _shotdata[TARGETLINEPARAMZ]));
        if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
        {
            bool breakCueBall = BallPoolMatch.Instant.isBreakCueBall;
            GameManager.Instant.QueueShot8Ball(breakCueBall, (double)_shotdata[SHOTPARAM]);
        }
        else
        {
            GameManager.Instant.QueueShot3Cushion((double)_shotdata[SHOTPARAM]);
        }

        MatchHelper.ChangeMatchState(MatchState.Shot);
    }

    public bool IsSuccess()
    {
        return _result == 1;
    }

    /// <summary>
    /// A failed shot counts as mission failure only once time or tries are used up; with tries
    /// left, play continues.
    /// </summary>
    public bool IsFail()
    {
        return _result == 0 && (IsTimeOver() || IsTryOut());
    }

    /// <summary>
    /// A limit of 0 or less means unlimited, both here and in IsTryOut.
    /// </summary>
    public bool IsTimeOver()
    {
        return _timelimit > 0 && GetPlayTime() >= _timelimit;
    }

    public bool IsTryOut()
    {
        return _trylimit > 0 && _trycount >= _trylimit;
    }

    public int GetTimeLimit()
    {
        return _timelimit;
    }

    public int GetTryLimit()
    {
        return _trylimit;
    }

    public int GetTryCount()
    {
        return _trycount;
    }

    /// <summary>
    /// Converts remaining tries into used tries: a limit of 5 with 2 remaining gives a try count of
    /// 3.
    /// </summary>
    public void SetTryRemains(int count)
    {
        _trycount = _trylimit - count;
    }

    /// <summary>
    /// Measured in Time.fixedTime seconds; before Start sets _starttime, this is the full
    /// fixedTime.
    /// </summary>
    public float GetPlayTime()
    {
        return Time.fixedTime - _starttime;
    }

    /// <summary>
    /// Falls back to the intro message when there is no hint; GetHintName likewise falls back to
    /// the pattern.
    /// </summary>
    public string GetHint()
    {
        return _hintmessage.Length > 0 ? _hintmessage : _intromessage;
    }

    public string GetHintName()
    {
        return _hintname.Length > 0 ? _hintname : _pattern;
    }

    public bool IsShowCueAngle()
    {
        return HasAnswerShot() && (_showangle || _showcueinput);
    }

    /// <summary>
    /// The clock starts only when _starttime is 0, so calling Start again after a miss keeps the
    /// running time until Reset clears it.
    /// </summary>
    public void Start(bool resetSpin)
    {
        SetupTableBalls();
        if (resetSpin)
        {
            GameManager.Instant.SetSpinStrength(0, 0);
            GameManager.Instant.SetSpinUIValue(0, 0);
            BallSpinButtonUI.Instant.SetSpin(0, 0);
        }

        SetCueInput();

        if (_starttime == 0f)
        {
            _starttime = Time.fixedTime;
        }
    }

    /// <summary>
    /// Presets the answer's angle when showangle or showcueinput is set, and its spin when showspin
    /// or showcueinput is set. The spin UI value is zeroed before the spin value is applied.
    /// </summary>
    public void SetCueInput()
    {
        if (HasAnswerShot())
        {
            if (_showangle || _showcueinput)
            {
                CueController.Instant.SetCueAngle(-_shotdata[CUEANGLE]);
            }
            if (_showspin || _showcueinput)
            {
                GameManager.Instant.SetSpinUIValue(0, 0);
                GameManager.Instant.SetSpinValue((double)_shotdata[SPINX], (double)_shotdata[SPINY]);
                BallSpinButtonUI.Instant.SetSpin((double)_shotdata[SPINX], (double)_shotdata[SPINY]);
            }
        }
    }

    public void IncTryCount()
    {
        _trycount += 1;
    }

    /// <summary>
    /// Free play adds rulescore until the target is reached: target 3 with three scores of 1
    /// succeeds on the third call. Other waves need all three checks to pass: the wall hits, the
    /// bank count (-1 means any) and the pattern. A zero or negative score, or any failed check,
    /// sets _result to 0.
    /// </summary>
    public bool SetResult(int rulescore, CaromBilliardsPattern patternmgr)
    {
        if (rulescore > 0)
        {
            if (IsFreePlay())
            {
                _score += rulescore;
                if (_score >= _targetscore)
                {
                    _result = 1;
                    return true;
                }
            }
            else
            {
                int hitccnt = patternmgr.GetWallHitCount();
                bool fourball = _gamemode == GameMode.Mode4Ball;

                // The wall hit count must match exactly, unless the rule is -1. Extra hits are
                // allowed in 4-ball or when 3 or more are required: a rule of 3 accepts 4 hits,
                // while a rule of 2 rejects 3 hits outside 4-ball.
                if (_wallhitcount == -1 || hitccnt == _wallhitcount ||
                    ((fourball || _wallhitcount >= 3) && hitccnt > _wallhitcount))
                {
                    if (_bankcount == -1 || patternmgr.GetBankCount() == _bankcount)
                    {
                        if (patternmgr.IsPatternMatch(_pattern, fourball))
                        {
                            _result = 1;
                            return true;
                        }
                    }
                }
            }
        }

        _result = 0;
        return false;
    }
}
