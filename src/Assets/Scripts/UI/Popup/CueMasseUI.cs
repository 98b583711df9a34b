/*
 * Drives the cue side panel. It holds a shared slider that sets either the cut-shot value or the
 * masse angle, a shot-back item for race matches, and exercise-mode toggles. The panel slides in
 * and out horizontally in FixedUpdate, and it takes slider press and drag start only once it is
 * Idle. Slider positions map linearly onto GameManager values. The balls are re-simulated after
 * each change, and the value is sent to NetworkSession periodically while held and once on
 * release. A shot-back request starts a five-second timer that blocks repeats until the response
 * handler or the timeout clears it.
 */
using UnityEngine;
using LordeTec;


public class CueMasseUI : MonoBehaviour {

    /// <summary>
    /// Chooses which GameManager value the shared slider edits. Both modes reuse the same control
    /// object, slider button and labels.
    /// </summary>
    public enum ControlMode
    {
        CutShotMode = 0,
        MassseMode = 1,
    }
    /// <summary>
    /// Slide animation state. In and Out move the panel every FixedUpdate until it reaches its end
    /// X, then switch to Idle.
    /// </summary>
    public enum CueMasseState
    {
        None = 0,
        In,
        Idle,
        Out,
    }

	/// <summary>
	/// Vertical local offsets of the shared control for each mode, applied in ActiveControlMode.
	/// </summary>
	public const float INIT_CUTSHOT_POS_Y = 0;
	public const float INIT_MASSE_POS_Y = -100;

	/// <summary>
	/// Slider travel in the backing's local Y runs from -80 to 160, a span of 240 that matches
	/// BACK_SIZE in GetCutShotDrag. GetCutShotDrag adds ADJUST_SLIDE_VALUE to the touch Y before it
	/// clamps.
	/// </summary>
	public const float MIN_SLIDE_VALUE = -80;
	public const float MAX_SLIDE_VALUE = 160;
	public const float ADJUST_SLIDE_VALUE = 32;

	/// <summary>
	/// Masse slider range in degrees. GameManager stores the angle minus 90, so 45..85 here becomes
	/// -45..-5 there.
	/// </summary>
	public const float MASSE_MIN_ANGLE = 45.0f;
	public const float MASSE_MAX_ANGLE = 85.0f;

    /// <summary>
    /// Panel X when slid in and when slid out. The 105-unit gap at 150 units per second takes 0.7
    /// seconds.
    /// </summary>
    public const float IN_POS_X = 590.0f;
    public const float OUT_POS_X = 695.0f;

    [SerializeField] public GameObject               objShotBackBtn = null;
    [SerializeField] public GameObject               objCutShotControl = null;
    [SerializeField] GameObject               objCutShotSliderBtn = null;
    [SerializeField] GameObject               objCutShotSliderBack = null;
    [SerializeField] GameObject               objCutShotLabel1 = null;
    [SerializeField] GameObject               objCutShotLabel2 = null;
	/// <summary>
	/// isButtonLock reads whether these lock overlays are active, and LockCheck sets them from the
	/// equipped cue.
	/// </summary>
	[SerializeField] GameObject				  objCusShotLock = null;
	[SerializeField] GameObject				  objMasseLock = null;
	[SerializeField] GameObject				  objLockLabel1 = null;
	[SerializeField] GameObject				  objLockLabel2 = null;
    [SerializeField] GameObject               objExerModeBtn = null;
    [SerializeField] GameObject               objExerModeControl = null;
    UILabel                 labelShotBackDiaCount = null;
	UILabel                 labelShotBackUseCount = null;

    /// <summary>
    /// sendNetTimer paces slider syncs during a press. sendShotBackTimer marks a shot-back request
    /// that is still waiting for its response.
    /// </summary>
    private ElapsedTimer sendNetTimer = new ElapsedTimer();
    private ElapsedTimer sendShotBackTimer = new ElapsedTimer();
    private bool ctrlDragEnable = false;
    private ControlMode ctrlMode = ControlMode.CutShotMode;

    private CueMasseState cueMasseState = CueMasseState.None;

    /// <summary>
    /// Shot-backs used so far. It is compared with the PAM limit and shown on the use-count label.
    /// </summary>
    int                     currUseShotBack = 0;

    /// <summary>
    /// Set from outside through ShotScoreSuccess. While it is true, OnShotBackClick refuses.
    /// </summary>
    bool                    shotScoreSucccess = false;

    private UIEventListener cutShotEventListener = null;

    public static CueMasseUI Instant {
        get { return _Instant; }
    }

	static CueMasseUI _Instant = null;

    /// <summary>
    /// Records that network handlers were attached, so UnregisterEventHandlers removes only what
    /// RegisterEventHandlers added.
    /// </summary>
    private bool needDestroy = false;

    void Awake( ) {
        // The last instance to wake becomes the static Instant, and OnDestroy clears it.
        _Instant = this;
    }

	public CueMasseUI()
	{
	}

	void Start()
    {
        LockCheck();
        UseItemCheck();

        // The listener sits on the slider backing, so press and drag anywhere on the backing drive
        // the slider.
        cutShotEventListener = objCutShotSliderBack.GetComponent<UIEventListener>();

        cutShotEventListener.onPress += OnCutShotPress;
        cutShotEventListener.onDragStart += OnCutShotDragStart;
        cutShotEventListener.onDrag += OnCutShotDrag;
        cutShotEventListener.onDragEnd += OnCutShotDragEnd;

        // The control starts hidden, and ActiveControlMode shows it.
        objCutShotControl.SetActive(false);

        RegisterEventHandlers();
    }


    // Update is called once per frame
    void Update()
    {
        float delta = Time.fixedDeltaTime;

        // Network sync and shot-back timeouts advance here once per frame, while the slide
        // animation runs in FixedUpdate.
        UpdateNetSend(delta);
    }

    void FixedUpdate()
    {
        float delta = Time.fixedDeltaTime;

        UpdateInOut(delta);
    }

    void OnDestroy()
    {
        UnregisterEventHandlers();

        _Instant = null;
    }

    public void RegisterEventHandlers()
    {
        // Handlers attach only when the session is active. Otherwise the panel gets no
        // second-chance or error responses.
        if(NetworkSession.Instant.isActivated()) {
            NetworkSession.Instant.Event.rs_error_event += On_rs_error;
            NetworkSession.Instant.Event.rs_pvp_second_chance_event += Game_rs_pvp_second_chance;
            needDestroy = true;
        }
    }

    public void UnregisterEventHandlers()
    {
        if(NetworkSession.Verify() && needDestroy) {
            NetworkSession.Instant.Event.rs_error_event -= On_rs_error;
            NetworkSession.Instant.Event.rs_pvp_second_chance_event -= Game_rs_pvp_second_chance;
            needDestroy = false;
        }
    }

    /// <summary>
    /// Response to the request sent by OnPopupShotBackOk. Result 0 calls BackPreviousBalls, turns
    /// the cue controller on with the recommended angle, counts the use and refreshes the labels.
    /// Any other result shows a toast. Either way the pending timer stops, so OnShotBackClick
    /// accepts a new request.
    /// </summary>
    public void Game_rs_pvp_second_chance( rs_pvp_second_chance Protocol )
    {
        if(Protocol.result == 0) {
            MatchHelper.BackPreviousBalls();
			if(CueController.Instant != null)
			{
                CueController.Instant.TurnOn();
				CueController.Instant.SetRecommendedCueAngle(LordeTec.MatchHelper.GetBestCueAngle());
			}

            currUseShotBack += 1;

            RefreshShotBackItem();
        }
        else {
            MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000403"));
        }

       // On_rs_pvp_second_chance 결과 받으면 호출
       sendShotBackTimer.Active(false);
    }

    /// <summary>
    /// Only errors with cmd 3 are handled, with a toast whose callback is
    /// ReferenceManager.ShowCashShopPopup. Other errors are ignored here.
    /// </summary>
    void On_rs_error( rs_error Protocol )
    {
        if(Protocol.cmd == 3) {
            MonoSingleton<PopupManager>.Instant.AddToastMsg(ReferenceManager.ShowCashShopPopup, Localization.Get("22000402"));
            return;
        }
    }

    /// <summary>
    /// Toggles the cut-shot slider. If it is already open in cut-shot mode it closes; otherwise the
    /// panel switches to cut-shot mode and opens. The exercise panel closes either way.
    /// </summary>
    public void OnCutShotClick()
    {
        if(!MatchHelper.isUIInputPossible()) return;
        if(MatchHelper.isTutorialMode()) return;

        objExerModeControl.SetActive(false);

        if(ctrlMode == ControlMode.CutShotMode &&
           objCutShotControl.activeSelf) {
            objCutShotControl.SetActive(false);
            return;
        }

		ActiveControlMode(ControlMode.CutShotMode);
    }

    /// <summary>
    /// Works like OnCutShotClick for masse mode, but first refuses with a toast in two cases: club
    /// tournament matches when PAM disallows masse, and rooms whose game table has game_Reserved_1
    /// set to 1.
    /// </summary>
    public void OnMasseClick()
    {
        if(!MatchHelper.isUIInputPossible()) return;
        if(MatchHelper.isTutorialMode()) return;

        if(!PAM.Instant.isClubTournamentMasseUse())
        {
            if(GlobalGameData.Instant.matchType == MatchType.ClubTournamentPrematch || GlobalGameData.Instant.matchType == MatchType.ClubTournament)
            {
                MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22040133"));
                return;
            }
        }

        if(TableUtil.gameTable(GlobalGameData.Instant.CurrentRoomIndex).game_Reserved_1 == 1) // 마쎄 사용금지
        {
            MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22040134"));
            return;
        }

        objExerModeControl.SetActive(false);

        if(ctrlMode == ControlMode.MassseMode &&
           objCutShotControl.activeSelf) {
            objCutShotControl.SetActive(false);
            return;
        }

        ActiveControlMode(ControlMode.MassseMode);
    }

    /// <summary>
    /// Guards run in order: no pending request, item use allowed, uses below the PAM limit, and
    /// shotScoreSucccess false. Only then does it open a confirmation showing the PAM dia count.
    /// OnPopupShotBackOk sends the request itself.
    /// </summary>
    public void OnShotBackClick()
    {
        if(!MatchHelper.isUIInputPossible()) return;
        if(MatchHelper.isTutorialMode()) return;

        if(sendShotBackTimer.isActive()) {
            MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000404"));
            return;
        }

        if(!MatchHelper.isUseItemPossible()) {
            MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000398"));
            return;
        }

        int maxShotBackCount = PAM.Instant.GetRaceShotBackCount();

        // Example: with a limit of 2 and two uses already made, the toast shows 2 and nothing is
        // sent.
        if(currUseShotBack >= maxShotBackCount) {
            MonoSingleton<PopupManager>.Instant.AddToastMsg(null, string.Format(Localization.Get("22000396"), maxShotBackCount));
            return;
        }

        if(shotScoreSucccess == true) {
            MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000397"));
            return;
        }

        string popupMsg = string.Format(Localization.Get("22000399"), PAM.Instant.GetRaceShotBackDiaCount());
        GenericPopup popup = MonoSingleton<PopupManager>.Instant.AddMsgBoxOkCancel(OnPopupShotBackOk, null, popupMsg, Localization.Get("22000400"), Localization.Get("22000401"), false, false);
        popup.AcceptButton.normalSprite = "btn_common_yellow";
        popup.DeclineButton.normalSprite = "btn_common_blue";
    }

    /// <summary>
    /// Toggles the exercise options panel and closes the slider. On opening, the check marks are
    /// refreshed from the current options.
    /// </summary>
    public void OnExerModeClick()
    {
        if(!MatchHelper.isUIInputPossible()) return;
        if(MatchHelper.isTutorialMode()) return;
        
        objCutShotControl.SetActive(false);

        if(objExerModeControl.activeSelf) {
            objExerModeControl.SetActive(false);
        }
        else {
            objExerModeControl.SetActive(true);
            RefreshExerCheck();
        }
    }

    /// <summary>
    /// Each exercise toggle flips one ExerciseOption flag on the shared object and redraws the
    /// checks.
    /// </summary>
    public void OnExerAimClick()
    {
        ExerciseOption exerOpt = LordeTec.AGGameManager.Instant.ExerOpt;
        exerOpt.optNoLine = !exerOpt.optNoLine;
        RefreshExerCheck();
    }

    public void OnExerFreeballClick()
    {
        ExerciseOption exerOpt = LordeTec.AGGameManager.Instant.ExerOpt;
        exerOpt.optFreeball = !exerOpt.optFreeball;
        RefreshExerCheck();
    }

    /// <summary>
    /// The exercise rewind has no network round trip and no use count. It calls BackPreviousBalls
    /// directly and turns the cue controller on.
    /// </summary>
    public void OnExerShotBackClick()
    {
        if(!MatchHelper.isUseItemPossible()) {
            MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000398"));
            return;
        }

        MatchHelper.BackPreviousBalls();
        
        if(CueController.Instant != null) {
            CueController.Instant.TurnOn();
            CueController.Instant.SetRecommendedCueAngle(LordeTec.MatchHelper.GetBestCueAngle());
        }
    }

    /// <summary>
    /// Sends the request only when a CueController exists, then starts a five-second wait. The
    /// response handler or the timeout in UpdateNetSend ends that wait.
    /// </summary>
    public void OnPopupShotBackOk()
	{
        if(!MatchHelper.isUIInputPossible()) return;

        if(CueController.Instant != null)
        {
            NetworkSession.Instant.On_rq_pvp_second_chance();
            
            // On_rs_pvp_second_chance 결과 수신까지 타이머 돌다거 
            sendShotBackTimer.StartTimer(5.0f);
        }
	}

    /// <summary>
    /// If the current mode is locked, this shows the unlock requirement instead of resetting.
    /// Otherwise it resets the slider and value for the current mode and re-runs the ball
    /// simulation.
    /// </summary>
    public void OnCutShotControlResetClick()
    {
        if(!MatchHelper.isUIInputPossible()) return;

        if(isButtonLock()) {
            if(ctrlMode == ControlMode.CutShotMode)
            {
                CueOptionSet options = PAM.Instant.GetCueOptionSet(CueOption.CueCutShot);
                LockControlTouchToast(ControlMode.CutShotMode, options.rareness, options.needsLv);
            }
            else
            {
                CueOptionSet options = PAM.Instant.GetCueOptionSet(CueOption.CueMasse);
                LockControlTouchToast(ControlMode.MassseMode, options.rareness, options.needsLv);
            }

            return;
        }

        if(ctrlMode == ControlMode.CutShotMode) {
            CutShotReset();
        }
        else {
            MasseReset();
        }
        
        GameManager.Instant.SimulationBallsFromSaveData();
    }

    /// <summary>
    /// A press counts only while the panel is Idle and unlocked, and pressing a locked slider shows
    /// the requirement toast. Every accepted press or release first moves the slider to the touch.
    /// Pressing starts periodic sync through sendNetTimer. Releasing stops it and sends the final
    /// value once, so the last position is sent even between timer ticks.
    /// </summary>
    void OnCutShotPress(GameObject go, bool pressed)
    {
        if(!MatchHelper.isUIInputPossible()) return;

        if(cueMasseState != CueMasseState.Idle) return;

        bool isLock = isButtonLock();

        if(pressed == true && isLock == true) {
            if(ctrlMode == ControlMode.CutShotMode)
            {
                CueOptionSet options = PAM.Instant.GetCueOptionSet(CueOption.CueCutShot);
                LockControlTouchToast(ControlMode.CutShotMode, options.rareness, options.needsLv);
            }
            else
            {
                CueOptionSet options = PAM.Instant.GetCueOptionSet(CueOption.CueMasse);
                LockControlTouchToast(ControlMode.MassseMode, options.rareness, options.needsLv);
            }
        }

        if(isLock == true) return;

        GetCutShotDrag();
        if(pressed == true)
        {
            ctrlDragEnable = true;
            sendNetTimer.StartTimer(PAM.Instant.GetNetCueMoveSyncTime());
        }
        else
        {
            ctrlDragEnable = false;
        }
        
        if(!pressed)
        {
            if(ctrlMode == ControlMode.CutShotMode) {
                double currShotValue = GameManager.Instant.GetCurrentCutShotValue();

                NetworkSession.Instant.On_rq_pvp_cue_cutmove_b(currShotValue);
            }
            else {
                double currCueMasseAngle = GameManager.Instant.GetCurrentCueMasseAngle();

                NetworkSession.Instant.On_rq_pvp_cue_massemove_b(currCueMasseAngle);
            }
        }
    }

    void OnCutShotDragStart(GameObject go)
    {
        if(!MatchHelper.isUIInputPossible()) return;

        if(cueMasseState != CueMasseState.Idle) return;

        if(isButtonLock() == true) return;

        GetCutShotDrag();
    }

    /// <summary>
    /// Drag and drag end skip the Idle check that press and drag start make, so a drag already in
    /// progress keeps updating the value.
    /// </summary>
    void OnCutShotDrag(GameObject go, Vector2 delta)
    {
        if(!MatchHelper.isUIInputPossible()) return;

        if(isButtonLock() == true) return;

        GetCutShotDrag();
    }

    void OnCutShotDragEnd(GameObject go)
    {
        if(!MatchHelper.isUIInputPossible()) return;

        if(isButtonLock() == true) return;

        GetCutShotDrag();
    }

    /// <summary>
    /// Moves the panel along X at 150 units per second. In moves left and clamps at IN_POS_X; Out
    /// moves right and clamps at OUT_POS_X. Each switches to Idle on arrival, and Idle and None
    /// leave the panel in place.
    /// </summary>
    void UpdateInOut(float fElapsed)
    {
        float moveSpeed = 150.0f;

        switch (cueMasseState)
        {
        case CueMasseState.In:
            {
                Vector3 pos = this.transform.localPosition;

                pos.x -= fElapsed * moveSpeed;
                if (pos.x < IN_POS_X)
                {
                    pos.x = IN_POS_X;
                    cueMasseState = CueMasseState.Idle;
                }
                this.transform.localPosition = pos;
                break;
            }

        case CueMasseState.Out:
            {
                Vector3 pos = this.transform.localPosition;

                pos.x += fElapsed * moveSpeed;
                if (pos.x > OUT_POS_X)
                {
                    pos.x = OUT_POS_X;
                    cueMasseState = CueMasseState.Idle;
                }
                this.transform.localPosition = pos;
                break;
            }
        }
    }

    /// <summary>
    /// While a slider press is held outside exercise matches, this sends the current cut-shot value
    /// or masse angle each time sendNetTimer finishes, then resets the timer for the next period.
    /// Separately, a pending shot-back wait expires once its timer finishes, so a lost response
    /// does not block the button for good.
    /// </summary>
    void UpdateNetSend(float fElapsed)
    {
        if(ctrlDragEnable &&
           !MatchHelper.isExerciseMatch()) {
            sendNetTimer.UpdateFrame(fElapsed);
            if(sendNetTimer.isFinish()) {
                if(ctrlMode == ControlMode.CutShotMode) {
                    double currShotValue = GameManager.Instant.GetCurrentCutShotValue();

                    NetworkSession.Instant.On_rq_pvp_cue_cutmove_b(currShotValue);
                }
                else {
                    double currCueMasseAngle = GameManager.Instant.GetCurrentCueMasseAngle();

                    NetworkSession.Instant.On_rq_pvp_cue_massemove_b(currCueMasseAngle);
                }
                sendNetTimer.Reset();
            }
        }

        if(sendShotBackTimer.isActive()) {
            sendShotBackTimer.UpdateFrame(fElapsed);
            if(sendShotBackTimer.isFinish()) {
                sendShotBackTimer.Active(false);
            }
        }
    }

	/// <summary>
	/// Reads the lock state from whether the lock overlay is visible, as set by LockCheck. The
	/// current mode picks which overlay.
	/// </summary>
	bool isButtonLock()
	{
		bool isLock = true;
		if(ctrlMode == ControlMode.CutShotMode)
		{
			if(!objCusShotLock.activeSelf)
				isLock = false;
		}
		else
		{
			if(!objMasseLock.activeSelf)
				isLock = false;
		}
		return isLock;
	}

	/// <summary>
	/// Checks the equipped cue against an option's requirement. For CueLow, only Normal cues must
	/// reach level lv. For CueHigh, Normal fails, Good must reach lv, and other rareness passes.
	/// For any other value, Normal and Good fail, Rare must reach lv, and others pass. Example:
	/// CueHigh with lv 5 and a Good cue at level 3 returns false.
	/// </summary>
	bool isEnableButton(PAMCueRareness rareness, int lv)
	{
		if(rareness == PAMCueRareness.CueLow)
		{
			if(CueModel.MyCue.Rareness == CueRareness.Normal)
			{
				if(CueModel.MyCue.Lvl < lv)
					return false;
			}
		}
		else if(rareness == PAMCueRareness.CueHigh)
		{
			if(CueModel.MyCue.Rareness == CueRareness.Normal)
				return false;
			else if(CueModel.MyCue.Rareness == CueRareness.Good)
			{
				if(CueModel.MyCue.Lvl < lv)
					return false;
			}
		}
		else
		{
			if(CueModel.MyCue.Rareness == CueRareness.Normal || CueModel.MyCue.Rareness == CueRareness.Good)
				return false;
			
			if(CueModel.MyCue.Rareness == CueRareness.Rare)
			{
				if(CueModel.MyCue.Lvl < lv)
					return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Writes the requirement text on the mode's lock label. The localized format depends on
	/// rareness and is given the level.
	/// </summary>
	void LockButtonText(ControlMode mode, PAMCueRareness rareness, int lv)
	{
		GameObject targetObj = objLockLabel1;
		if(mode == ControlMode.MassseMode)
			targetObj = objLockLabel2;

		UILabel lockLabel = targetObj.GetComponent<UILabel>();
		if(rareness == PAMCueRareness.CueLow)
		{
			lockLabel.text = string.Format(Localization.Get("11100089"), lv);
		}
		else if(rareness == PAMCueRareness.CueHigh)
		{
			lockLabel.text = string.Format(Localization.Get("11100090"), lv);
		}
		else
		{
			lockLabel.text = string.Format(Localization.Get("11100091"), lv);
		}
	}

	/// <summary>
	/// Shows or hides each mode's lock from the equipped cue and the PAM option sets. ChangeCue
	/// calls it again so the locks follow a cue change.
	/// </summary>
	void LockCheck()
	{
		CueOptionSet optionSetCS = PAM.Instant.GetCueOptionSet(CueOption.CueCutShot);
		CueOptionSet optionSetMM = PAM.Instant.GetCueOptionSet(CueOption.CueMasse);

		if(isEnableButton(optionSetCS.rareness, optionSetCS.needsLv))
		{
			objCusShotLock.SetActive(false);
		}
		else
		{
			objCusShotLock.SetActive(true);
			LockButtonText(ControlMode.CutShotMode, optionSetCS.rareness, optionSetCS.needsLv);
		}

		if(isEnableButton(optionSetMM.rareness, optionSetMM.needsLv))
		{
			objMasseLock.SetActive(false);
		}
		else
		{
			objMasseLock.SetActive(true);
			LockButtonText(ControlMode.MassseMode, optionSetMM.rareness, optionSetMM.needsLv);
		}
	}

	/// <summary>
	/// Switches the shared slider to a mode. It sets labels and vertical offset, places the button
	/// from the current GameManager value, then shows the control. Cut shot maps 0..1 linearly onto
	/// -80..160, so 0.5 gives 40. Masse adds 90 to the stored angle and maps 45..85 onto the same
	/// range, so -25 becomes 65, fraction 0.5, position 40. Stored angles below -45 pin the button
	/// at the bottom.
	/// </summary>
	void ActiveControlMode(ControlMode mode)
	{
		ctrlMode = mode;

		Vector3 pos = objCutShotControl.transform.localPosition;

		UILabel label1 = objCutShotLabel1.GetComponent<UILabel>();
		UILabel label2 = objCutShotLabel2.GetComponent<UILabel>();
		if(mode == ControlMode.CutShotMode) {
			label1.text = Localization.Get("11100087");
			label2.text = Localization.Get("11100088");

			pos.y = INIT_CUTSHOT_POS_Y;
		}
		else {
			label1.text = string.Format("{0}도", LordeTec.PAM.Instant.GetMasseMaxAngle());
			label2.text = string.Format("{0}도", LordeTec.PAM.Instant.GetMasseMinAngle());
			
			pos.y = INIT_MASSE_POS_Y;
		}

		objCutShotControl.transform.localPosition = pos;
        
		double currValue;

		if(mode == ControlMode.CutShotMode) {
			double currCutShotValue = GameManager.Instant.GetCurrentCutShotValue();

			currValue = MIN_SLIDE_VALUE + ((MAX_SLIDE_VALUE - MIN_SLIDE_VALUE) * currCutShotValue);
		}
		else {
            double currCueMasseAngle = GameManager.Instant.GetCurrentCueMasseAngle();
			
			double massMinAngle = -45.0f;

			double angle = currCueMasseAngle + 90.0f;

            if(currCueMasseAngle < massMinAngle) {
                currValue = MIN_SLIDE_VALUE;
            }
            else {
                double currMassAngle = (angle - MASSE_MIN_ANGLE) / (MASSE_MAX_ANGLE - MASSE_MIN_ANGLE);

                currValue = MIN_SLIDE_VALUE + ((MAX_SLIDE_VALUE - MIN_SLIDE_VALUE) * currMassAngle);
            }
		}

		pos = objCutShotSliderBtn.transform.localPosition;
		pos.y = (float)currValue;
		objCutShotSliderBtn.transform.localPosition = pos;

		objCutShotControl.SetActive(true);
	}


	/// <summary>
	/// Centers the button, since 40 is the position of 0.5. It sets and syncs 0.5 only if the value
	/// differs, so repeated resets send nothing.
	/// </summary>
	void CutShotReset()
	{
		float baseValue = 40.0f;

		Vector3 pos = objCutShotSliderBtn.transform.localPosition;
		pos.y = baseValue;
		objCutShotSliderBtn.transform.localPosition = pos;

		if(GameManager.Instant.GetCurrentCutShotValue() != 0.5)
		{
			GameManager.Instant.SetCutShotValue(0.5);
			NetworkSession.Instant.On_rq_pvp_cue_cutmove_b(0.5);
		}
	}

	/// <summary>
	/// Puts the button at the bottom and sets the stored masse angle to -83, syncing only on
	/// change. ActiveControlMode likewise shows any angle below -45 at the bottom.
	/// </summary>
	void MasseReset()
	{
		float baseValue = MIN_SLIDE_VALUE;
		
		Vector3 pos = objCutShotSliderBtn.transform.localPosition;
		pos.y = baseValue;
		objCutShotSliderBtn.transform.localPosition = pos;

        if(GameManager.Instant.GetCurrentCueMasseAngle() != -83.0) {
            GameManager.Instant.CueMasseAngle(-83.0);
            NetworkSession.Instant.On_rq_pvp_cue_massemove_b(-83.0);
        }
    }

    /// <summary>
    /// Maps the last UI event position onto the slider. A ray from the UI camera is brought into
    /// the backing's local space, shifted up by 32 and clamped to -80..160, and the button follows.
    /// The fraction (y + 80) / 240 sets the cut-shot value, or a masse angle of 45..85 stored minus
    /// 90. Example: local y 8 becomes 40, fraction 0.5, giving cut value 0.5 or angle 65 stored as
    /// -25.
    /// </summary>
    float GetCutShotDrag()
    {
        Camera ngui = LordeTec.BPUIHelper.GetUICamera();
        Ray ray = ngui.ScreenPointToRay(UICamera.lastEventPosition);

		Vector3 origin = objCutShotSliderBack.transform.InverseTransformPoint(ray.origin);

        origin.y += ADJUST_SLIDE_VALUE;

        if(origin.y >= MAX_SLIDE_VALUE) {
            origin.y = MAX_SLIDE_VALUE;
        }
		if(origin.y <= MIN_SLIDE_VALUE) {
            origin.y = MIN_SLIDE_VALUE;
        }

		Vector3 pos = objCutShotSliderBtn.transform.localPosition;
        pos.y = origin.y;
		objCutShotSliderBtn.transform.localPosition = pos;

        float BACK_SIZE = 240.0f;

        float yOrigin = origin.y - MIN_SLIDE_VALUE;
        float value = yOrigin / BACK_SIZE;

		if(ctrlMode == ControlMode.CutShotMode)
		{
            if(value < 0.0f) value = 0.0f;
            if(value > 1.0f) value = 1.0f;

            float cutShotValue = (float)value;

            GameManager.Instant.SetCutShotValue(cutShotValue);
        }
        else
        {
            // 45 ~ 85
            float ctrlAngle = (float)(MASSE_MIN_ANGLE + ((MASSE_MAX_ANGLE - MASSE_MIN_ANGLE) * value));

            GameManager.Instant.CueMasseAngle(ctrlAngle - 90.0f);
        }
		
		// Re-simulates the balls after every slider change, then returns the clamped Y.
		GameManager.Instant.SimulationBallsFromSaveData();

        return origin.y;
    }

	/// <summary>
	/// Builds the toast shown when a locked control is tapped. The localized text depends on both
	/// mode and rareness and is formatted with the level.
	/// </summary>
	void LockControlTouchToast(ControlMode mode, PAMCueRareness rareness, int lv)
	{
		string lockMsg = string.Empty;
		if(mode == ControlMode.CutShotMode)
		{
			if(rareness == PAMCueRareness.CueLow)
			{
				lockMsg = string.Format(Localization.Get("11100092"), lv);
			}
			else if(rareness == PAMCueRareness.CueHigh)
			{
				lockMsg = string.Format(Localization.Get("11100093"), lv);
			}
			else
			{
				lockMsg = string.Format(Localization.Get("11100094"), lv);
			}
		}
		else
		{
			if(rareness == PAMCueRareness.CueLow)
			{
				lockMsg = string.Format(Localization.Get("11100095"), lv);
			}
			else if(rareness == PAMCueRareness.CueHigh)
			{
				lockMsg = string.Format(Localization.Get("11100096"), lv);
			}
			else
			{
				lockMsg = string.Format(Localization.Get("11100097"), lv);
			}
		}
		
		MonoSingleton<PopupManager>.Instant.AddToastMsg(null, lockMsg);
	}

	/// <summary>
	/// Shot-back shows only in Race or ClubRace matches outside GM_NONE, and only when PAM enables
	/// it. Its labels are found by child name and left null if missing, which RefreshShotBackItem
	/// tolerates. The exercise button stays only in exercise matches that are not mission stages.
	/// </summary>
	void UseItemCheck()
	{
		bool isEnable = true;
        if(LordeTec.GlobalGameData.Instant.gameMode == LordeTec.GameMode.GM_NONE ||
           LordeTec.GlobalGameData.Instant.matchType == LordeTec.MatchType.ClubTournamentPrematch ||
           (LordeTec.GlobalGameData.Instant.matchType != LordeTec.MatchType.Race && LordeTec.GlobalGameData.Instant.matchType != LordeTec.MatchType.ClubRace)) {
			isEnable = false;
		}
		if(!PAM.Instant.isEnableRaceShotBack()) {
			isEnable = false;
		}

		if(!isEnable) {
			objShotBackBtn.SetActive(false);
		}
		else {
			Transform labelDiaCount = objShotBackBtn.transform.FindChild("ShotBackDiaCount");
			if(labelDiaCount != null) {
				labelShotBackDiaCount = labelDiaCount.GetComponent<UILabel>();
			}

			Transform labelUseCount = objShotBackBtn.transform.FindChild("ShotBackUseCount");
			if(labelUseCount != null) {
				labelShotBackUseCount = labelUseCount.GetComponent<UILabel>();
			}

			RefreshShotBackItem();
		}

		// Execise Item control vue
        if(!MatchHelper.isExerciseMatch() ||
           MatchHelper.isMissionStage()) {
			objExerModeBtn.SetActive(false);
		}
	}

	/// <summary>
	/// Shows the PAM dia count and the used/limit counts, skipping any label that UseItemCheck left
	/// null.
	/// </summary>
	void RefreshShotBackItem()
	{
		if(labelShotBackDiaCount != null) {
			labelShotBackDiaCount.text = string.Format(Localization.Get("22000407"), PAM.Instant.GetRaceShotBackDiaCount());
		}

		if(labelShotBackUseCount != null) {
			labelShotBackUseCount.text = string.Format(Localization.Get("22000406"), currUseShotBack, PAM.Instant.GetRaceShotBackCount());
		}
	}

	/// <summary>
	/// Check 1 shows when optNoLine is off, and check 2 follows optFreeball. The freeball indicator
	/// shows only when a game mode is set, but it hides whenever freeball is off.
	/// </summary>
	void RefreshExerCheck()
    {
        ExerciseOption exerOpt = LordeTec.AGGameManager.Instant.ExerOpt;

        GameObject goExerCheck1 = objExerModeControl.transform.FindChild("ExerCheck1").gameObject;
        GameObject goExerCheck2 = objExerModeControl.transform.FindChild("ExerCheck2").gameObject;

        if(exerOpt.optNoLine) {
            goExerCheck1.SetActive(false);
        }
        else {
            goExerCheck1.SetActive(true);
        }

        if(exerOpt.optFreeball) {
            goExerCheck2.SetActive(true);

            if(GlobalGameData.Instant.gameMode != LordeTec.GameMode.GM_NONE) {
                InGameUI.Instant.ShowExerModeFreeball();
            }
        }
        else {
            goExerCheck2.SetActive(false);

            InGameUI.Instant.HideExerModeFreeball();
        }
    }

    public void HideControl()
    {
        objCutShotControl.SetActive(false);
        objExerModeControl.SetActive(false);
    }

    public void  TurnOn()
    {
        ChangeCuePowerState(CueMasseState.In);
    }

    public void  TurnOff()
    {
        ChangeCuePowerState(CueMasseState.Out);
    }

    /// <summary>
    /// In and Out close the slider and exercise panels even when the state is unchanged. A real
    /// change to In resets the cut shot to 0.5. Out stops drag sync, so no slider values are sent
    /// while the panel is out.
    /// </summary>
    public void  ChangeCuePowerState( CueMasseState state )
    {
        if(state == CueMasseState.In || state == CueMasseState.Out) {
            HideControl();
        }

        if(this.cueMasseState == state) return;

        this.cueMasseState = state;

        switch(this.cueMasseState) {
        case CueMasseState.In:
            CutShotReset();
            break;
        case CueMasseState.Out:
            ctrlDragEnable = false;
            break;
        }
    }

	/// <summary>
	/// Re-evaluates the locks against the newly equipped cue.
	/// </summary>
	public void ChangeCue()
	{
		LockCheck();
	}

    public void ShotScoreSuccess(bool success)
    {
        shotScoreSucccess = success;
    }
}
