/*
 * Drives a pull-to-shoot cue power slider: the player drags a cue sprite downward, and the drag
 * distance becomes a shot power that is pushed live to CueController and GameManager. Releasing
 * the drag queues the shot, records it, sends it over the network and slides the panel out.
 * FixedUpdate runs the slide-in and slide-out animation and throttled power sync messages, while
 * Update moves the maximum-power indicator and plays a looping arrow demo for tutorial or
 * first-time players. The drag handlers only act while the state is Idle. currOffsetY and cuePower
 * are shared between real drags, the tutorial demo and video replay.
 */
using UnityEngine;
using System.Collections.Generic;
using LordeTec;

public class CuePowerUI : MonoBehaviour 
{
	/// <summary>
	/// Singleton reference assigned in Awake and cleared in OnDestroy, so the most recently
	/// awakened instance wins.
	/// </summary>
	private static CuePowerUI _Instant = null;

	/// <summary>
	/// PlayerPrefs key counting completed shots while the beginner guide is active; once the count
	/// reaches POWER_BEGINNER_COUNT the guide stops showing.
	/// </summary>
	public const string POWER_BEGINNER_COUNT_KEY = "POWER_BEGINNER_COUNT";
	public const int POWER_BEGINNER_COUNT = 3;
	
	//------------------------------------------------
	public class TutorialPowerData
	{
		/// <summary>
		/// Used by UpdateTutorialArrow as a small state machine: 0 arms a 0.5s timer, 1 waits and
		/// then shows the tutorial, and 2 and 3 then loop forever.
		/// </summary>
		public int tutorialStep = 0;	// 0:不処理, 1:タイマー, 2:アロー・ステップ処理, 3:リセット
		public int showArrowIndex = 0;
		public List<GameObject> tutorialArrows = new List<GameObject>();
		public ElapsedTimer tutorialTimer = new ElapsedTimer();
	}

	/// <summary>
	/// Panel x positions: In slides right until INIT_POS_X and Out slides left until OUT_POS_X, a
	/// 58-unit trip that takes 0.58s at the speed set in UpdateInOut.
	/// </summary>
	public const float INIT_POS_X	= -658f;
	public const float OUT_POS_X	= -716f;
	public const float MIN_SLIDE_VALUE = 0f;
	/// <summary>
	/// Lowest possible drag range; GetMaxSlideValue adds up to 125 to this, so the range runs from
	/// 180 to 305.
	/// </summary>
	public const float MIN_ABILITY_SLIDE_VALUE = 180f;
	public const float MAX_SLIDE_VALUE = 305f;
	public const float MIN_INDICATOR_VALUE = -2f;
	
	/// <summary>
	/// Float used as a loop bound; children TutorialArrow0 through TutorialArrow6 are looked up,
	/// seven in total.
	/// </summary>
	public const float TUTORIAL_ARROW_COUNT		= 7f;
	
	[SerializeField] public GameObject objGaugeBack;
	[SerializeField] public GameObject objPowerIndicator;
	[SerializeField] public GameObject objPowerCue;
	[SerializeField] public GameObject objPowerCueInput;
	[SerializeField] public GameObject objShotTextBg;
	[SerializeField] public GameObject objShotText;
	[SerializeField] public BoxCollider2D boxCollider;
	
	
	[SerializeField] public GameObject objPowerTutorial;
	
	private UISprite uiGaugeBack;

	/// <summary>
	/// Captured in Awake before anything moves the cue sprite; every reposition adds currOffsetY to
	/// this y, and the scale converts input-space touch points.
	/// </summary>
	private Vector3 initLocalPos = Vector3.zero;
	private Vector3 initLocalScale = Vector3.zero;
	private bool cueDragEnable 	= false;
	/// <summary>
	/// Set false by OnCueDrag when the finger drifts to x &gt;= 120 in input space; OnCueDragEnd
	/// then cancels the shot instead of firing.
	/// </summary>
	private bool cueDragInputValid	= true;
	private Vector2 dragStartLocalPos = Vector2.zero;
	
	/// <summary>
	/// Drag offset, kept within [-GetMaxSlideValue(), 0]; only downward pulls count, and 0 means no
	/// pull.
	/// </summary>
	private double currOffsetY = 0;
	/// <summary>
	/// Normalised power from CalcCuePower, 0 at rest and 1 at full pull.
	/// </summary>
	private double cuePower = 0;
	
	public enum CuePowerState
	{
		None = 0,
		In,
		Idle,
		Out,
	}
	
	private CuePowerState cuePowerState = CuePowerState.None;
	private UIEventListener eventListener = null;
	
	/// <summary>
	/// Restarted on each drag start with the server sync interval and ticked in UpdateNetSend.
	/// </summary>
	private ElapsedTimer	sendNetTimer = new ElapsedTimer();
	
	private TutorialPowerData tutorialData = null;
	
	private bool isPowerBeginner = false;
	
	// データ送信していいかどうか。YES NO が入って動かしてはいけない場合で掴んだ時とかは送信してはだめ。
	private bool powerDrag = false;
		
	//------------------------------------------------
	
	public static CuePowerUI Instant
	{
		get { return _Instant; }
	}	
	
	private void Awake()
	{
		_Instant = this;
		
		initLocalPos = objPowerCue.transform.localPosition;
		initLocalScale = objPowerCue.transform.localScale;
		
		// 確実に出すチュートリアルではないが、カウント3回いってたらちゃんと出す
		int PowerBeginnerCount = PlayerPrefsX.GetInt( POWER_BEGINNER_COUNT_KEY );
		// With nothing stored the count reads 0 here, so a new player gets the guide for three
		// shots.
		if ( PowerBeginnerCount < POWER_BEGINNER_COUNT )
		{
			isPowerBeginner = true;
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		// Assumes a UIEventListener sits on the same GameObject; the three drag handlers are the
		// only input path into this panel.
		eventListener = (UIEventListener)this.gameObject.GetComponent<UIEventListener>();
		eventListener.onDragStart 	+= OnCueDragStart;
		eventListener.onDrag 		+= OnCueDrag;
		eventListener.onDragEnd 	+= OnCueDragEnd;
					
		uiGaugeBack = objGaugeBack.GetComponent<UISprite>();
		uiGaugeBack.alpha = 0.0f;
		
		// tutorialData is created only here, so outside tutorial mode and beginner play it stays
		// null.
		if (MatchHelper.isTutorialMode() || isPowerBeginner)
		{
			tutorialData = new TutorialPowerData();
			
			// チュートリアル用アロー初期化
			for (int index = 0; index < TUTORIAL_ARROW_COUNT; index++)
			{
				// Arrows are stored in index order, which UpdateTutorialArrow relies on to reveal
				// them progressively.
				string objName = "TutorialArrow" + index;
				Transform trans = objPowerTutorial.transform.FindChild(objName);
				tutorialData.tutorialArrows.Add(trans.gameObject);
			}
			
			// 初回起動時に0.1秒チュートリアル用UIの出現を待つ
			tutorialData.tutorialTimer.StartTimer(0.1f);
			
			objPowerTutorial.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		float deltaTime = Time.deltaTime;

		{
			float max_slide_value = GetMaxSlideValue();
			Vector3 localPos = objPowerIndicator.transform.localPosition;
			localPos.y = MIN_INDICATOR_VALUE - (max_slide_value - MIN_ABILITY_SLIDE_VALUE);
			objPowerIndicator.transform.localPosition = localPos;
		}
		
		// Tutorial ------
		if (tutorialData != null || isPowerBeginner)
		{
			UpdateTutorialArrow(deltaTime);
		}
	}
	
	/// <summary>
	/// Slide animation and network sync use the fixed timestep, so they run at a steady rate
	/// regardless of frame rate.
	/// </summary>
	void FixedUpdate ()
	{
		float deltaTime = Time.fixedDeltaTime;
		UpdateInOut(deltaTime);
		UpdateNetSend(deltaTime);
	}
	
	private void OnDestroy()
	{
		_Instant = null;
	}
	
	// ゲームに影響が出る処理は FixedUpdate で行う
	private void OnCueDragStart(GameObject go)
	{
		// Input gating comes first; the tutorial overlay is hidden even when the turn or state
		// checks below then reject the drag.
		if ( !MatchHelper.isUIInputPossible() )
		{
			return;
		}
				
		// チュートリアル ------
		if (MatchHelper.isTutorialMode())
		{
			if (MatchHelper.GetTutorialStep() < MatchTutorialStep.GripHowTo)
			{
				return;
			}
			
			// 一旦チュートリアル表示OFF
			objPowerTutorial.SetActive(false);
		}
		
		
		if ( isPowerBeginner )
		{			
			// 一旦チュートリアル表示OFF
			objPowerTutorial.SetActive(false);
		}
		
		if (!MatchHelper.isMyTurn()) // NPC視界判定の途中に割り込まれて途中になるのを防ぐ用
		{
			return;
		}
		// ------------------

		if (cuePowerState != CuePowerState.Idle)
		{
			return;
		}
		
		// Clears any offset left by the tutorial demo or a previous drag so the pull starts from
		// zero.
		cueDragInputValid = true;
		currOffsetY = 0;
		cuePower = 0;		
		
		// 押された時のオフセット位置を補正
		Camera uiCamera = BPUIHelper.GetUICamera();
		// The ray origin from the UI camera is the touch position in world space; it is converted
		// into the input object's local space and scaled by the cue's initial scale so drag
		// distances match cue-sprite units.
		Vector3 worldTouchedPoint = uiCamera.ScreenPointToRay(UICamera.lastEventPosition).origin;
		Vector2 localPos = objPowerCueInput.transform.InverseTransformPoint(worldTouchedPoint);
		dragStartLocalPos.x = localPos.x * initLocalScale.x;
		dragStartLocalPos.y = localPos.y * initLocalScale.y;
		
		cueDragEnable = true;
		
		// 前回データ送信していたらリセット
		sendNetTimer.StartTimer(PAM.Instant.GetNetCueMoveSyncTime());
	}
	
	/// <summary>
	/// Randomly sends a foul-guard request after a shot. It does nothing in mission or exercise
	/// matches, runs for every mode when the setting is All, only in race or club race matches when
	/// it is RaceMode, and never on an AI player's turn.
	/// </summary>
	void NetSendFoulGuardCheck()
	{
		if (MatchHelper.isMissionStage() || MatchHelper.isExerciseMatch())
		{
			return;
		}
		
		bool enable = false;
		SkillGameMode gameMode = PAM.Instant.GetFoulGuardGameMode();
		
		if (gameMode == SkillGameMode.All)
		{
			enable = true;
		}
		else if (gameMode == SkillGameMode.RaceMode)
		{	
			if (MatchHelper.isRaceMatch() || MatchHelper.isClubRaceMatch())
			{
				enable = true;
			}
		}
		
		if (enable)
		{
			if (!MatchHelper.isCurrTurnAIPlayer())
			{
				LordeTec.Player p = MatchHelper.GetCurrTurnPlayer();
				LordeTec.FoulGuard fg = p.FoulGuardInfo;
				if (fg != null)
				{					
					// Integer Range excludes 100, so the roll is 0 to 99; a rate of 30 means the
					// request is sent on about 30% of shots.
					int rate = UnityEngine.Random.Range(0, 100);
					if (rate < fg.rate)
					{
						NetworkSession.Instant.On_rq_pvp_foul_guard();
					}
				}
			}
		}
	}

	/// <summary>
	/// Recomputes the offset from the current touch against the start point every event, so it
	/// ignores the delta argument.
	/// </summary>
	private void OnCueDrag(GameObject go, Vector2 delta)
	{
		// ゲームテンポ Uターン防止
		powerDrag = true;
		
		if ( !MatchHelper.isUIInputPossible() )
		{
			return;
		}
		
		// チュートリアル ------
		if (MatchHelper.isTutorialMode())
		{
			if (MatchHelper.GetTutorialStep() < MatchTutorialStep.GripHowTo)
			{
				return;
			}
		}
		// ------------------
		
		if (!cueDragEnable)
		{
			return;
		}
		
		if (!MatchHelper.isMyTurn()) // NPC視界判定の途中に割り込まれて途中になるのを防ぐ用
		{
			return;
		}
		
		if (cuePowerState != CuePowerState.Idle)
		{
			return;
		}

		// マウス位置の補正
		Camera uiCamera = BPUIHelper.GetUICamera();
		Vector3 worldTouchedPoint = uiCamera.ScreenPointToRay(UICamera.lastEventPosition).origin;
		Vector3 touchedPoint = (Vector3)objPowerCueInput.transform.InverseTransformPoint(worldTouchedPoint);
		
		touchedPoint.x = touchedPoint.x * initLocalScale.x;
		touchedPoint.y = touchedPoint.y * initLocalScale.y;
		
		Vector2 localPos = (Vector2)touchedPoint;
		
		// Example: start y 50 and current y -100 give -150, a 150-unit pull; moving above the
		// start clamps to 0.
		currOffsetY = localPos.y - dragStartLocalPos.y;
		
		float maxSpinSlideValue = GetMaxSlideValue();
		if ( currOffsetY >= MIN_SLIDE_VALUE )	{ currOffsetY = MIN_SLIDE_VALUE; }
		if ( currOffsetY <= -maxSpinSlideValue ){ currOffsetY = -maxSpinSlideValue; }
		
		// Power goes to both CueController and GameManager during the drag so the on-table cue
		// follows the slider before release.
		cuePower = CalcCuePower();
		CueController.Instant.CuePower(cuePower);
		GameManager.Instant.SetCuePower(cuePower);
				
		objPowerCue.transform.localPosition = new Vector3( initLocalPos.x,  (float)currOffsetY + initLocalPos.y, 0f );
		uiGaugeBack.alpha = (float)cuePower;
		
		// 左が当たるとバグるかも
		if ( localPos.x >= 120f )
		{
			// Re-evaluated every event, so dragging back under x 120 makes the release valid
			// again.
			cueDragInputValid = false;
		}
		else
		{
			cueDragInputValid = true;
		}
	}
	
	/// <summary>
	/// Runs the release: it validates the drag, picks shotPower, queues the shot, saves and sends
	/// it, and finally starts the Out slide. The order matters, because values read back from
	/// GameManager after QueueShot are the ones that get sent and recorded.
	/// </summary>
	private void OnCueDragEnd(GameObject go)
	{
		// ゲームテンポ Uターン防止
		powerDrag = false;
		
		if ( !MatchHelper.isUIInputPossible() )
		{
			return;
		}
		
		// チュートリアル ------
		if (MatchHelper.isTutorialMode())
		{
			if (MatchHelper.GetTutorialStep() < MatchTutorialStep.GripHowTo)
			{
				CuePowerReset();
				return;
			}
			
			// In the Power tutorial step, any non-zero pull completes the step, even though the
			// checks below may still reset the shot.
			if (Mathf.Abs((float)currOffsetY) > 0f)
			{
				// 引っ張るステップ発動
				if (MatchHelper.GetTutorialStep() == MatchTutorialStep.Power)
				{
					tutorialData.tutorialStep = 0;
					objPowerTutorial.SetActive(false);
					MatchHelper.IncTutorialStep();
					
					// ステップ終了時の表示をまとめて消す
					TutorialManager.Instant.HideArrow();
					TutorialManager.Instant.HideTouchBox();
					TutorialManager.Instant.HideMessageTop();
				}
			}
			else
			{
				// 引っ張って戻した時に、表示を戻す
				objPowerTutorial.SetActive(true);
			}
		}
		// ------------------
		
		if (!cueDragEnable || !MatchHelper.isMyTurn() || (cuePowerState != CuePowerState.Idle) || (Mathf.Abs((float)currOffsetY) <= 0f))
		{
			// A release with no pull, outside Idle, on the other player's turn or without a prior
			// valid drag start only resets the slider.
			CuePowerReset();
			return;
		}

		if (!cueDragInputValid)
		{
			CuePowerReset();
			return;
		}
		
		if (MatchHelper.isBreakCueBall())
		{
			// ランダムなキューの角度を入力補正として乗せる
			double randomCueAngle = GameManager.Instant.GetCurrentCueAngle() + Random.Range(-0.1f, 0.1f);
			// Break shots get a random angle offset in the range ±0.1 before the shot is queued.
			GameManager.Instant.CueAngle(randomCueAngle);
		}
		
		// パワー更新
		cuePower = CalcCuePower();
		
		// Fallback speed when the network session is not activated; otherwise it is replaced by
		// the ability power computed from the cue's power stat and the player's character power.
		float shotPower = PAM.Instant.GetB8_QBMinSpeed();
		
		// CueStatus 適用
		if (NetworkSession.Instant.isActivated())
		{
			int powerStat = CueModel.MyCue.CurrStats[0];	// 新特性システムの calcAttr から power を取得する
			
			if (GlobalGameData.Instant.gameMode == GameMode.EightBallRotation)
			{
				// power をオーバーして設定されてしまうので、rotation は breakshot のコンスタント
				if (MatchHelper.isBreakCueBall())
				{
					shotPower = PAM.Instant.GetAbilityPower(GlobalGameData.Instant.gameMode, true, powerStat, MatchHelper.GetCurrTunrPlayer_CharPower());
					// Only rotation break shots use the break variant and get an extra random
					// speed between 0 and the configured delta.
					shotPower += Random.Range(0f, PAM.Instant.GetB8_BSMinSpeedDelta());					
				}
				else
				{
					shotPower = PAM.Instant.GetAbilityPower(GlobalGameData.Instant.gameMode, false, powerStat, MatchHelper.GetCurrTunrPlayer_CharPower());
				}
			}
			else
			{
				// ４ポケと３クッションはBreakShotの速度を使わない
				shotPower = PAM.Instant.GetAbilityPower(GlobalGameData.Instant.gameMode, false, powerStat, MatchHelper.GetCurrTunrPlayer_CharPower());
			}
		}
		
	    // Copied into a new Vect so the value sent and recorded is a separate object from the one
	    // GameManager returned.
	    Vect fcp = GameManager.Instant.GetCurrentWhiteBallFCV();
		Vect shotPowervect = new Vect(fcp.x, fcp.y, fcp.z);
		
		CueController.Instant.CueShot();
		
		// BallSpinButton回転ボタン更新
		BallSpinButtonUI.Instant.CueShot();
		
		GameManager.Instant.SetCuePower(cuePower);
		
		// 撃つ
		if (GlobalGameData.Instant.gameMode == GameMode.EightBallRotation)
		{
			GameManager.Instant.QueueShot8Ball(MatchHelper.isBreakCueBall(), shotPower);
		}
		else
		{
			GameManager.Instant.QueueShot3Cushion(shotPower);
		}
		
		// 保存
		Vect cueBallPos = GameManager.Instant.GetCueBallPos();
		// Read after the shot is queued so the saved and sent values match what GameManager used.
		double cueAngle = GameManager.Instant.GetCurrentCueAngle();
		double cueSpinX = GameManager.Instant.GetCurrentCueSpinX();
		double cueSpinY = GameManager.Instant.GetCurrentCueSpinY();
		double currentCuePower = GameManager.Instant.GetCurrentCuePower();
		double cutShotValue = GameManager.Instant.GetCurrentCutShotValue();
		double cueMasseAngle= GameManager.Instant.GetCurrentCueMasseAngle();
		
		// GameStatus保存
		ShotRecordManager.Instant.SaveGameStatusData();
		
		// GameLogic用
		MatchHelper.LocalShotSave(shotPower);
		
		// UI用切り替え
		MatchHelper.ChangeMatchState(MatchState.Shot);		// CuePowerUIでしか行わない
		
		// Exercise matches skip both the shot message and the foul-guard roll.
		if (!MatchHelper.isExerciseMatch())
		{
			NetworkSession.Instant.On_rq_pvp_shot_b(cueBallPos.x, cueBallPos.y, cueSpinX, cueSpinY, cueAngle, this.cuePower, shotPower, shotPowervect, cutShotValue, cueMasseAngle);			
			NetSendFoulGuardCheck();
		}
		
		int cueBallIndex = GameManager.Instant.GetCueBallIndex();
		double cueSpinUIX = GameManager.Instant.GetCurrentCueSpinUIX();
		double cueSpinUIY = GameManager.Instant.GetCurrentCueSpinUIY();
		ShotRecordManager.Instant.SaveShotData(cueBallIndex, cueBallPos.x, cueBallPos.y, cueSpinX, cueSpinY, cueAngle, this.cuePower, shotPower, shotPowervect, cutShotValue, cueMasseAngle, cueSpinUIX, cueSpinUIY);
		
		// メモリ削減のためにリプレイスルーでは Shot Clip を作成しない。

		bool saveShotClip = false;
		// Shot clips are created only outside video or game replay and only when enabled.
		saveShotClip = (!MatchHelper.isVideoOrGameReplay() && PAM.Instant.isSaveShotClip());
			
		if (saveShotClip)
		{			
			// ショットクリップ作成
			ShotClipManager.Instant.CreateShot(
				(int)MatchHelper.CurrMatchType(),
				(int)(GlobalGameData.Instant.gameMode),
				cueBallIndex,
				cueSpinX, cueSpinY, cueAngle,
				currentCuePower,
				shotPower,
				shotPowervect,
				GameManager.Instant.GetBallsType()
			);
		}
		
		// beginner
		if ( isPowerBeginner )
		{	
			RecordBeginnerGuide();
		}
		
		// Sound
		if (cuePower < 0.5)
		{
			// Power below 0.5 plays the weak hit sound; 0.5 and above plays the strong one.
			JukeBox.Instant.Play("CUE_COLLISION_WEAK", false);
		}
		else
		{
			JukeBox.Instant.Play("CUE_COLLISION_STRONG", false);
		}
		
		// Leaving Idle blocks further drags until UpdateInOut returns the state to Idle.
		ChangeCuePowerState(CuePowerState.Out);
	}
	
	/// <summary>
	/// In and Out move the panel at 100 units per second and switch to Idle on arrival; this switch
	/// bypasses ChangeCuePowerState, so its same-state guard lets TurnOn run again afterward.
	/// </summary>
	private void UpdateInOut(float fElapsed)
	{
		// 遅いと指摘があったので、早くする。本来はIn 2.0f, Out 0.3f くらい欲しい
		const float inoutSpeed = 100.0f;
		
		// Idle and None leave the panel where it is.
		switch ( cuePowerState )
		{
			case CuePowerState.In:
				Vector3 inPos = this.transform.localPosition;
				inPos.x += fElapsed * inoutSpeed;
				if (inPos.x >= INIT_POS_X)
				{
					inPos.x = INIT_POS_X;
					cuePowerState = CuePowerState.Idle;
				}
				
				this.transform.localPosition = inPos;
				uiGaugeBack.alpha = 0f;
				break;
			case CuePowerState.Out:
				Vector3 outPos = this.transform.localPosition;
				outPos.x -= fElapsed * inoutSpeed;
				if (outPos.x <= OUT_POS_X)
				{
					outPos.x = OUT_POS_X;
					ShowShotText(false);
					// Hides the shot hint text only once the panel is fully off-screen.
					cuePowerState = CuePowerState.Idle;
				}
				
				this.transform.localPosition = outPos;
				break;
		}
	}
	
	/// <summary>
	/// While a drag is enabled, sends the current power every time the sync timer finishes, so the
	/// opponent sees the pull live. cueDragEnable is cleared only by ChangeCuePowerState.
	/// </summary>
	private void UpdateNetSend(float fElapsed)
	{
		// ゲームモード等の判定は送信時に必要な処理を行う
		if (cueDragEnable && !MatchHelper.isExerciseMatch())
		{
			sendNetTimer.UpdateFrame(fElapsed);
			if (sendNetTimer.isFinish()){
				NetworkSession.Instant.On_rq_pvp_shot_move_b(cuePower);
				sendNetTimer.Reset();
			}
		}
	}
	
	private void UpdateTutorialArrow(float fElapsed)
	{
		// Tutorial mode plays the demo only during the Power step, and normal play plays it only
		// for beginners.
		bool tutorialStart = false;
		if (MatchHelper.isTutorialMode() && MatchHelper.GetTutorialStep() == MatchTutorialStep.Power)
			tutorialStart = true;
		if (!MatchHelper.isTutorialMode() && isPowerBeginner)
			tutorialStart = true;


		if (tutorialStart)
		{
			// ------------------
			if (tutorialData.tutorialStep == 0)
			{
				// ステップ処理 タイマー起動
				tutorialData.tutorialTimer.StartTimer(0.5f);
				// Step 0 runs only once per cycle; from here the loop moves between steps 2 and 3.
				tutorialData.tutorialStep++; // 引っ張る時のタイマーに移動
			}
			// ------------------
			else if (tutorialData.tutorialStep == 1)
			{
				// ステップ処理 タイマー更新, タイマー起動完了時
				tutorialData.tutorialTimer.UpdateFrame(fElapsed);
				if (tutorialData.tutorialTimer.isFinish())
				{
					// 姿勢制御UI本体アニメーション 引っ張る
					// キューのつかみ位置を表現する矢印アニメーション
					
					objPowerTutorial.SetActive(true);
					
					// チュートリアル送り
					if (MatchHelper.isTutorialMode())
					{
						TutorialManager.Instant.ShowArrow(
							this.gameObject.transform,
							"right",
							"150", "0"
						);
						TutorialManager.Instant.ShowTouchBox(
							"right",
							Localization.Get("23000026")
						);
						
						TutorialManager.Instant.ShowMessageTop(Localization.Get("23000016"));
					}
					
					// ステップ処理 タイマー再起動
					tutorialData.tutorialTimer.StartTimer(0.15f);
					// The 0.15s timer armed here sets the pace at which each arrow appears in step
					// 2.
					tutorialData.tutorialStep++;
				}
			}
		// ------------------
			else if (tutorialData.tutorialStep == 2)
			{
				// ステップ処理 タイマー, アロー表示
				if (objPowerTutorial.activeSelf)
				{
					tutorialData.tutorialTimer.UpdateFrame(fElapsed);
					if (tutorialData.tutorialTimer.isFinish())
					{
						// One more arrow per tick; after the seventh the 0.3s pause of step 3 is
						// armed.
						tutorialData.showArrowIndex++;
						if (tutorialData.showArrowIndex >= TUTORIAL_ARROW_COUNT)
						{
							// 先端が来てます。現在リセットスピードが速すぎる
							tutorialData.tutorialTimer.StartTimer(0.3f);
							tutorialData.tutorialStep = 3;
						}

						// Called after StartTimer in the same tick, so whatever the timer holds
						// when step 3 begins follows the Reset.
						tutorialData.tutorialTimer.Reset();
					}
					
					objPowerTutorial.SetActive(true);
					
					// Arrows 0 up to showArrowIndex are shown and the rest hidden, so they appear
					// to grow along the pull direction.
					for (int index = 0; index < TUTORIAL_ARROW_COUNT; index++)
					{
						if (index <= tutorialData.showArrowIndex)
						{
							tutorialData.tutorialArrows[index].SetActive(true);
						}
						else
						{
							tutorialData.tutorialArrows[index].SetActive(false);
						}
					}
				}
			}	
			// ------------------
			else if (tutorialData.tutorialStep == 3)
			{
				// ステップ処理 タイマー, アローリセット
				tutorialData.tutorialTimer.UpdateFrame(fElapsed);
				if (tutorialData.tutorialTimer.isFinish())
				{
					// Restarts the demo pull from the top together with the arrow sequence.
					tutorialData.showArrowIndex = 0;	// 表示してるアロー index
					
					currOffsetY = 0;
					
					// ステップ戻す
					tutorialData.tutorialTimer.StartTimer(0.15f);
					tutorialData.tutorialStep = 2;
				}
			}
		}
		
		// ------------------
		// Tutorial End 処理
		// ------------------
		
		if ( MatchHelper.isTutorialMode() &&  
			MatchHelper.GetTutorialStep() == MatchTutorialStep.EndPopup && 
			MatchHelper.GetMatchState() == MatchState.ShotResultWait && 
			tutorialData.tutorialStep == 0)
		{
			// The step increment makes this end sequence run once, because the condition requires
			// step 0.
			TutorialManager.Instant.EnableBlackBG( true );
			TutorialManager.Instant.CustomTutorialEnd();
			tutorialData.tutorialStep++; // 常にUI戻る処理のほうに行っちゃう
		}
		
		
		// ------------------
		// UI更新であまり重くない CuePowerUI の処理を再生
		// ------------------
		
		// 自分B Move Push からはみ出るので、外部トリガーのほうが同期とりやすくて綺麗
		if (tutorialStart && tutorialData.tutorialStep == 2)
		{
			// Demo pull: the offset shrinks by 180 units per second, so a 248.75-unit range fills
			// in about 1.4s and then stays clamped at full until step 3 resets it.
			if ( objPowerTutorial.activeSelf )
			{			
				currOffsetY -= (fElapsed * 180f);
				float maxSpinSlideValue = GetMaxSlideValue();
				cuePower = CalcCuePower();
				
				if ( currOffsetY >= MIN_SLIDE_VALUE )	{ currOffsetY = MIN_SLIDE_VALUE; }
				if ( currOffsetY <= -maxSpinSlideValue ){ currOffsetY = -maxSpinSlideValue; }
				
				objPowerCue.transform.localPosition = new Vector3( initLocalPos.x,  (float)currOffsetY + initLocalPos.y, 0f);
				uiGaugeBack.alpha = (float)cuePower;
			}
		}
	}

	/// <summary>
	/// Returns the slider, gauge and both power consumers to zero power; used whenever a release
	/// does not fire.
	/// </summary>
	private void CuePowerReset()
	{
		currOffsetY = 0;
		cuePower = 0;
		
		CueController.Instant.CuePower(cuePower);
		GameManager.Instant.SetCuePower(cuePower);
		
		objPowerCue.transform.localPosition = new Vector3( initLocalPos.x, (float)currOffsetY + initLocalPos.y, 0f );
		uiGaugeBack.alpha = (float)cuePower;
	}
	
	/// <summary>
	/// Maximum pull distance, from 180 to 305. Local play always gets 305. Otherwise the ability
	/// power rate times 1.1 is capped at 1; for example, a rate of 0.5 gives 0.55 and 180 + 125 ×
	/// 0.55 = 248.75.
	/// </summary>
	private float GetMaxSlideValue()
	{
		if (GlobalGameData.Instant.localGamePlay)
		{
			return MAX_SLIDE_VALUE;
		}
		
		int cuePowerStat = CueModel.MyCue.CurrStats[0]; // 新特性システムの calcAttr から power を取得する
		
		// ReplayData 使用時、自分と異なれば入れ替える
		if ( MatchHelper.isVideoReplay() )
		{
			VideoReplay replay = MatchHelper.GetVideoReplay();
			// In a video replay the stored stat for the shooting side is used instead of the local
			// cue's stat.
			cuePowerStat = MatchHelper.isMyTurn() ? replay.replayShotData.player1CueStatPower : replay.replayShotData.player2CueStatPower;
		}
		
		// 引っ張りUIのPOWER最大値
		float slideDefault = PAM.Instant.GetAbilityPowerRate(cuePowerStat, MatchHelper.GetCurrTunrPlayer_CharPower());
		float slideCue = 1.1f; // 都度キュースキルを渡さなくていいように、本来あるべき値よりちょっとだけ大きい固定値
		float slideRate = slideDefault * slideCue;
		slideRate = Mathf.Min(slideRate, 1f); // 1を超えないようにする
		float max_slide_value = MIN_ABILITY_SLIDE_VALUE + (125f * slideRate) ;
		
		return max_slide_value;
	}
	
	/// <summary>
	/// Maps pull distance to power through a scaling table indexed by tenths of the range, so short
	/// pulls are damped and pulls from 80% of the range up are unscaled.
	/// </summary>
	private float CalcCuePower()
	{
		// rotationのシュート成功範囲内に入るように、最大パワー時には最大パワー*0.5が得られるようにしておく。
		// スライド値 0~190。G は 最低値 0 最大値 65という前提になっている。
		float[] powerTable = {0.5f,0.55f,0.6f,0.65f,0.7f,0.75f,0.8f,0.9f,1f,1f,1f};
		
		// Example: with a 305 range, a 152.5 pull gives 0.5, index 5 and factor 0.75, so power is
		// 0.375; a full pull gives index 10, factor 1 and power 1.
		float normal_value = (float)(Mathf.Abs((float)currOffsetY) / GetMaxSlideValue());
		int index = (int)(normal_value * 10f);
		if (index < 0) { index = 0; }
		if (index >= 10) { index = 10; }
		// Index 10 is reached only when normal_value is at least 1, which the clamp to the range
		// allows exactly at full pull.
		float p = normal_value * powerTable[index];
		return p;
	}
	
	/// <summary>
	/// Showing needs tutorial data or beginner status; hiding always applies.
	/// </summary>
	private void ShowShotText(bool show)
	{
		if (show)
		{
			bool needShow = false;
			if (tutorialData != null || isPowerBeginner)
			{
				needShow = true;
			}
			
			if (needShow)
			{
				// In tutorial mode the overlay is left to the tutorial step flow instead of being
				// turned on here.
				if (!MatchHelper.isTutorialMode())
				{
					objPowerTutorial.SetActive(true);
				}

				objShotTextBg.SetActive(true);
				objShotText.SetActive(true);
			}
		}
		else
		{
			objShotTextBg.SetActive(false);
			objShotText.SetActive(false);
		}
	}
	
	/// <summary>
	/// Counts a completed beginner shot in PlayerPrefs; once the count reaches the limit the guide
	/// flag clears for this session and Awake will not set it again.
	/// </summary>
	private void RecordBeginnerGuide()
	{
		int PowerBeginnerCount = PlayerPrefsX.GetInt( POWER_BEGINNER_COUNT_KEY );
		if ( PowerBeginnerCount >= POWER_BEGINNER_COUNT )
		{
			return;
		}
		
		PowerBeginnerCount++;
		
		// カウントを保存する
		PlayerPrefsX.SetInt( POWER_BEGINNER_COUNT_KEY, ( PowerBeginnerCount ) );
		
		if ( PowerBeginnerCount >= POWER_BEGINNER_COUNT )
		{
			isPowerBeginner = false;
		}
	}
	
	//------------------------
	// Public
	//------------------------
	
	public void TurnOn()
	{
		ChangeCuePowerState(CuePowerState.In);
	}
	
	public void TurnOff()
	{
		ChangeCuePowerState(CuePowerState.Out);
	}

	/// <summary>
	/// Requesting the current state is a no-op, so repeated TurnOn or TurnOff calls do not reset
	/// the slider or re-toggle the linked panels.
	/// </summary>
	public void ChangeCuePowerState(CuePowerState state)
	{
		if (cuePowerState == state)
		{
			return;
		}
		
		cuePowerState = state;
		
		switch (cuePowerState)
		{
			// Entering resets the cue sprite, enables the collider and requires a fresh drag start
			// before any drag counts.
			case CuePowerState.In:
				currOffsetY = 0;
				objPowerCue.transform.localPosition = new Vector3( initLocalPos.x, (float)currOffsetY + initLocalPos.y, 0f );
				boxCollider.enabled = true;
				cueDragEnable = false;
				
				// 初回起動 --
				if (isPowerBeginner)
				{
					ShowShotText(true);
				}
				// ---------------------
				
				if (InGameFineControlUI.Instant != null)
				{
					InGameFineControlUI.Instant.In();
				}
				
				if (CueMasseUI.Instant != null)
				{
					CueMasseUI.Instant.TurnOn();
				}
				
				break;
			
			case CuePowerState.Out:
				
				// Leaving disables the collider, so no new drag can start while the panel slides
				// out.
				currOffsetY = 0;
				cueDragEnable = false;
				boxCollider.enabled = false;
				if (InGameFineControlUI.Instant != null)
				{
					InGameFineControlUI.Instant.Out();
				}
				if (CueMasseUI.Instant != null)
				{
					CueMasseUI.Instant.TurnOff();
				}
				break;
		}
	}
	
	/// <summary>
	/// Replay path: applies a recorded offset, clamps it like a live drag, caps the power at
	/// maxCuePower and updates the sprite, gauge and CueController, but not GameManager, and
	/// returns the power that was used.
	/// </summary>
	public double VideoReplayOffsetY(double offsetY, double maxCuePower)
	{
		float maxSpinSlideValue = GetMaxSlideValue();
		currOffsetY = offsetY;
		
		if ( currOffsetY >= MIN_SLIDE_VALUE )	{ currOffsetY = MIN_SLIDE_VALUE; }
		if ( currOffsetY <= -maxSpinSlideValue ){ currOffsetY = -maxSpinSlideValue; }
		
		cuePower = this.CalcCuePower();
		
		// 最大値を超えないように
		if (cuePower >= maxCuePower)
		{
			cuePower = maxCuePower;
		}
		
		objPowerCue.transform.localPosition = new Vector3( initLocalPos.x, (float)currOffsetY + initLocalPos.y, 0f );
		uiGaugeBack.alpha = (float)cuePower;
		
		CueController.Instant.CuePower(cuePower);
		
		return cuePower;
	}
	
	/// <summary>
	/// True from the first drag event until the drag ends, even when input is otherwise rejected.
	/// </summary>
	public bool isPowerDrag()
	{
		return powerDrag;
	}
}
