/*
 * Watches for tampering with obscured values and reports it. The first Instant access builds the
 * single instance, which takes its watch level from the server-features event and starts the
 * cheating detector with Gotcha as its handler. On detection Gotcha marks the player as a cheater,
 * reports through NetworkSession and, depending on the level, also shows a warning or a popup that
 * quits the app.
 */
using UnityEngine;
using LordeTec;

using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat.Detectors;

public class ATCkManager
{
    static ATCkManager _Instant = null;

    ObscuredInt  _watchLevel  = 0;        // 사용자가 속한 감시 레벨
    ObscuredFloat _checkTime  = 0f;        // 워치독 용 시간
    ObscuredBool _isCheater   = false;     // 치팅 여부
    ObscuredInt _overWatch    = 0;        // 치팅 체크

    public ATCkManager()
    {
        Initialize();
    }

    public static ATCkManager Instant
    {
        get
        {
            if (_Instant != null) return _Instant;
            // _Instant is assigned only after the constructor returns, so the Initialize call
            // inside it still sees null and does the one-time setup.
            return _Instant = new ATCkManager();
        }
    }

    public ObscuredInt watchLevel
    {
        get { return _watchLevel; }
        set { _watchLevel = value; }
    }

    public ObscuredFloat checkTime
    {
        get { return _checkTime; }
        set
        {
            _checkTime = value;
            // Wraps to 0 once the value exceeds 300; for example, 299 + 2 = 301 becomes 0, while
            // exactly 300 is kept.
            if (_checkTime > 300f)
                _checkTime = 0f;
        }
    }

    public ObscuredBool isCheater
    {
        get { return _isCheater; }
        set { _isCheater = value; }
    }

    public ObscuredInt overWatch
    {
        get { return _overWatch; }
        set { _overWatch = value; }
    }

    public void Initialize()
    {
        if (_Instant != null) return;

        NetworkSession.Instant.Event.rs_server_features_event +=new NetworkEvent.__rs_server_features(this.ReceiveServerFeature);

        ObscuredCheatingDetector.StartDetection(Gotcha);
    }

    public void Update(float time)
    {
    }

    public void LordeTecU(float time)
    {
    }

    private void ReceiveServerFeature(rs_server_features Protocol)
    {                      
        watchLevel = (ObscuredInt)Protocol.memCheckLevel;
    }

    private void Gotcha()
    {
        // Level 1 adds a warning popup and level 2 a popup whose OK quits the app. Any other
        // level, including the initial 0 before the server answers, only reports.
        switch((int)watchLevel)
        {
		default:
			OverWatch();
			break;
        case 1:     // 경고 팝업
			OverWatch();
            MonoSingleton<PopupManager>.Instant.AddMsgBoxOk(null, Localization.Get("22010148"), Localization.Get("10200006"), false);
            break;
        case 2:     // 강제 종료
			OverWatch();
            MonoSingleton<PopupManager>.Instant.AddMsgBoxOk(ForceExit, Localization.Get("22010149"), Localization.Get("10200006"), false);
            break;
        }
    }

	void OverWatch()
	{
		if(!isCheater)
			isCheater = true;
		
		NetworkSession.Instant.On_rq_memory_hack(0);
	}

    void ForceExit()
    {
        Application.Quit();
    }
}
