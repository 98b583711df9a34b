/*
 * Runs the full spin picker panel. Touching or dragging on the ball image places a target point
 * inside a circle whose radius grows with the spin stat. That point is converted into a normalized
 * UI spin and a physical spin strength, and both are handed to GameManager. On release the spin is
 * committed, sent to the server in some match types, and the panel hides itself. Update scales an
 * area marker by the stat rate and rotates the panel with the cue; FixedUpdate eases the visible
 * mark toward the target. Static helpers convert between UI spin and strength, and the rotate-fix
 * preference and any early position are kept in static fields.
 */
using System;

using UnityEngine;
using LordeTec;

public class BallSpinUI : MonoBehaviour {

    public static string SPIN_UI_ROTATE_FIX_KEY = "SPIN_UI_ROTATE_FIX";
    
    // GUI VALUE
    public static float MAX_BALL_ABILITY_VALUE  = 90.0f;
    /// <summary>
    /// The selectable radius is interpolated by GetMaxSpinValue between MAX_BALL_ABILITY_VALUE (90)
    /// and this value. The area mark's scale is interpolated the same way between the two scale
    /// constants below.
    /// </summary>
    public static float MAX_BALL_SPIN_VALUE     = 180.0f;
    public static float MIN_AREA_SCALE_VALUE    = 0.90f;
    public static float MAX_AREA_SCALE_VALUE    = 1.62f;
    [SerializeField]
    public GameObject   objSpinBliend;
    [SerializeField]
    public GameObject   objSpinBall;
    [SerializeField]
    public GameObject   objBallImage;
    [SerializeField]
    public GameObject   objSelMark;
    [SerializeField]
    public GameObject   objAreaMark;
    
    [SerializeField]
    public GameObject   objSpinFixButton;

    [SerializeField]
    public GameObject   objRotateBtn;


    private static BallSpinUI    _Instant = null;

    private UIEventListener bliendEventListener = null;
    private UIEventListener ballEventListener = null;
    /// <summary>
    /// The spin point in ball-local UI units, which is what every conversion reads. The visible
    /// objSelMark only moves toward it in FixedUpdate, or jumps to it in UpdateSpin and
    /// SetSpinPosition.
    /// </summary>
    private Vector2 targetMarkPos = Vector2.zero;
    private double currCueAngle = 0;
    // Tutorial
    public class TutorialSpinControlData
    {
        public int tutorialStep = 0;
        public ElapsedTimer timer = new ElapsedTimer();
    }
    private TutorialSpinControlData tutorialData = null;
    /// <summary>
    /// When true, the next isSpinUIRotateFix call reloads the preference from PlayerPrefsX. It is
    /// static, so BallSpinButtonUI reads the same cached value.
    /// </summary>
    private static bool spinUIDataRefresh = true;
    private static bool spinUIRotateFix = false;
    #region INTERFACES
    public static BallSpinUI Instant
    {
        get { return _Instant; }
    }
    #endregion

    #region Monobehaivor Functions
    void Awake()
    {
        _Instant = this;
        bliendEventListener = objSpinBliend.GetComponent<UIEventListener>();
        bliendEventListener.onClick += OnBallBliendClick;
        ballEventListener = objBallImage.GetComponent<UIEventListener>();
        ballEventListener.onPress += OnBallPress;
        ballEventListener.onDragStart += OnBallDragStart;
        ballEventListener.onDrag += OnBallDrag;
        ballEventListener.onDragEnd += OnBallDragEnd;
        // Applies a position queued by SetSpinPositionOnAwake before this instance existed. The
        // flag is cleared first so the position is applied only once.
        if( spinInitPosValid == true ) {
            spinInitPosValid = false;
            SetSpinPosition( spinInitPos );
        }
        UIPanel panel = gameObject.GetComponent<UIPanel>();
        if( panel != null ) {
            panel.alpha = PAM.Instant.GetUISpinInputAlpha();
        }
    }

	// Use this for initialization
	void Start () {
        if( MatchHelper.isTutorialMode() == true ) {
            tutorialData = new TutorialSpinControlData();
        }        
    }
    
    // Update is called once per frame
    void Update () {
        float fElapsed = Time.deltaTime;

        float statRate = GetSpinStatRate();
        
        // GetSpinStatRate is capped at 1, so the area mark is hidden exactly when the stat reaches
        // that cap. Otherwise its scale is 0.90 + 0.72 × rate; for example, a rate of 0.5 gives
        // 1.26.
        if( statRate >= 1f ) {
            objAreaMark.SetActive( false );           
        }
        else {
            objAreaMark.SetActive( true );            

            Vector3 areaMarkScale = objAreaMark.transform.localScale;
            float scaleRate = MIN_AREA_SCALE_VALUE + (MAX_AREA_SCALE_VALUE - MIN_AREA_SCALE_VALUE) * GetSpinStatRate();
            areaMarkScale.Set( scaleRate, scaleRate, scaleRate );
            objAreaMark.transform.localScale = areaMarkScale;
        }

        if( isSpinUIRotateFix() == false ) {
            // Uses the same cue-angle offset as BallSpinButtonUI, so both widgets turn together.
            double cueOffsetAngle = -GameManager.Instant.GetCurrentCueAngle() - 90;
            if( currCueAngle != cueOffsetAngle ) {
                currCueAngle = cueOffsetAngle;
                transform.localRotation = Quaternion.Euler( new Vector3( 0.0f, 0.0f, (float)currCueAngle ) );
            }
        }
        else {
            if( currCueAngle != 0 ) {
                currCueAngle = 0;
                transform.localRotation = Quaternion.Euler( new Vector3( 0.0f, 0.0f, (float)currCueAngle ) );
            }
        }
        UpdateTutorial( fElapsed );
    }    
    void FixedUpdate()
    {
        // Each fixed step moves the mark 30% of the remaining distance and snaps it once within 5
        // units. For example, a distance of 100 shrinks to 70, then 49, and so on until it snaps.
        Vector2 curr_mark_pos = objSelMark.transform.localPosition;
        if( targetMarkPos != curr_mark_pos ) {
            Vector2 intervalpos = targetMarkPos - curr_mark_pos;
            float mag = intervalpos.magnitude;

            if( mag < 5 ) {
                curr_mark_pos = targetMarkPos;
            }
            else {
                curr_mark_pos += (intervalpos * 0.3f);
            }

            objSelMark.transform.localPosition = curr_mark_pos;
        }
    }
    void OnEnable()
    {
        objSpinFixButton.SetActive( true );
        CheckRotateBtnMark();        
    }
    void OnDisable()
    {
        objSpinFixButton.SetActive( false );        
    }
    void OnDestroy()
    {
        _Instant = null;
    }    
    #endregion

    void CheckRotateBtnMark()
    {
        // The RotateBtnMark child is shown only while the rotate-fix preference is on.
        Transform rotateBtnMarkTransform = objRotateBtn.transform.FindChild("RotateBtnMark");
        if( rotateBtnMarkTransform != null ) {
            if( BallSpinUI.isSpinUIRotateFix() == true ) {
                rotateBtnMarkTransform.gameObject.SetActive( true );
            }
            else {
                rotateBtnMarkTransform.gameObject.SetActive( false );
            }
        }
    }

    private void UpdateTutorial( float fElapsed )
    {
        // The same three-state prompt as BallSpinButtonUI, run only during the SpinControl
        // tutorial step.
        if( tutorialData == null || MatchHelper.GetTutorialStep() != MatchTutorialStep.SpinControl ){
            return;
        }
        
        switch( tutorialData.tutorialStep ) {
            case 0:
                tutorialData.timer.StartTimer( 0.5f );
                tutorialData.tutorialStep = 1;
                break;
            case 1:
                tutorialData.timer.UpdateFrame( fElapsed );
                if( tutorialData.timer.isFinish() ) {                    
                    TutorialManager.Instant.ShowArrow( InGameUI.Instant.gameObject.transform, "left", "-150", "-50" );
                    TutorialManager.Instant.ShowTouchBox( "left", Localization.Get("23000025"));
                    TutorialManager.Instant.ShowMessageTop( Localization.Get("23000024"));
                    tutorialData.tutorialStep = 2;
                }
                break;
            case 2:
                break;
        }
    }    
    
    #region PRIVATE ACTIONS FUNCTIONS GUARD
    /// <summary>
    /// Projects the last touch through the UI camera into the ball image's local space. The result
    /// is multiplied back by the image's localScale and z is dropped. Points beyond GetMaxSpinValue
    /// are pulled onto the circle; for example, with radius 135 a touch at (200, 0) becomes (135,
    /// 0). The button's mark is updated at the same time.
    /// </summary>
    Vector3 OnTouchProc()
    {
        Vector2 touchScreenPos = UICamera.lastEventPosition;
        Camera uiCamera = BPUIHelper.GetUICamera();
        Vector3 endTouchPoint = uiCamera.ScreenPointToRay( touchScreenPos ).origin; 
    	Vector3 ballScale = objBallImage.transform.localScale;
	
    	// °ø ·ÎÄÃ ÁÂÇ¥
    	Vector3 localPos = objBallImage.transform.InverseTransformPoint( endTouchPoint );
    	localPos.x = localPos.x * ballScale.x;
    	localPos.y = localPos.y * ballScale.y;
        localPos.z = 0f;
    	float dis = localPos.magnitude;
        float maxValue = GetMaxSpinValue();
        if( dis >= maxValue ) {
            localPos.Normalize();
            targetMarkPos = localPos * maxValue;
        }
        else {
            targetMarkPos = localPos;
        }

        BallSpinButtonUI.Instant.SetSpinPosition( targetMarkPos );
        
		return targetMarkPos;
    }
    /// <summary>
    /// Divides by the radius to get [-1, 1] per axis and flips y. For example, (67.5, 45) with
    /// radius 135 gives (0.5, -0.333).
    /// </summary>
    Vector2 ConvertSpinStrength( Vector2 uiPos )
    {
        Vector2 spin = uiPos / GetMaxSpinValue();
        spin.y = -spin.y;
        return spin;
    }
    /// <summary>
    /// Reads targetMarkPos, so OnTouchProc or SetSpinPosition must run first.
    /// </summary>
    void CalcSpinValue()
    {
        Vector2 uiSpinStrength = ConvertSpinStrength( targetMarkPos );
        Vector2 spinStrength = GetSpinStrengthFromUISpinValue( uiSpinStrength );
        
        GameManager.Instant.SetSpinUIValue( uiSpinStrength.x, uiSpinStrength.y );
        GameManager.Instant.SetSpinStrength( spinStrength.x, spinStrength.y );
    }
    /// <summary>
    /// Scales PAM's spin rate by 1.10 and caps it at 1. For example, 0.8 gives 0.88, and 0.95 gives
    /// 1.045, which is capped to 1.
    /// </summary>
    public float GetSpinStatRate()
    {
        int spinStat = GetCurrentSpinStatValue();
        const float MaxRate = 1.10f;
        float maxControlRate = (float)PAM.Instant.GetAbilitySpinRate( spinStat, MatchHelper.GetCurrTunrPlayer_CharSpin()) * MaxRate;
        maxControlRate = Mathf.Min( maxControlRate, 1.0f );
        return maxControlRate;
    }
    /// <summary>
    /// Uses the local cue's spin stat, except on the opponent's turn in a mission stage or exercise
    /// match, where the opponent cue's stat is used.
    /// </summary>
    public static int GetCurrentSpinStatValue()
    {
        int spinStat = CueModel.MyCue.CurrStats[(int)CueStats.Spin];
        if( MatchHelper.isMissionStage() == true || MatchHelper.isExerciseMatch() == true ) {
            if( MatchHelper.isMyTurn() == false ) {
                spinStat = CueModel.OpponentCue.CurrStats[(int)CueStats.Spin];
            }
        }
        return spinStat;
    }
    public static float GetSpinMaxX()
    {
        if( NetworkSession.Instant.isActivated() == true ) {
            int spinStat = GetCurrentSpinStatValue();

            return (float)PAM.Instant.GetAbilitySpinX(GlobalGameData.Instant.gameMode, spinStat, MatchHelper.GetCurrTunrPlayer_CharSpin() );
        }
        else {
            return (float)PAM.Instant.GetC3_MinSpinX();
        }
    }    
    public static float GetSpinMaxY()
    {
        if( NetworkSession.Instant.isActivated() == true ) {
            int spinStat = GetCurrentSpinStatValue();
            
            return (float)PAM.Instant.GetAbilitySpinY(GlobalGameData.Instant.gameMode, spinStat, MatchHelper.GetCurrTunrPlayer_CharSpin() );
        }
        else {
            return (float)PAM.Instant.GetC3_MinSpinY();
        }
    }    
    private void TutorialNextStep()
    {
        if( MatchHelper.isTutorialMode() == true && MatchHelper.GetTutorialStep() == MatchTutorialStep.SpinControl) {
            MatchHelper.IncTutorialStep();
            TutorialManager.Instant.HideMessageTop();
            TutorialManager.Instant.HideArrow();
            TutorialManager.Instant.HideTouchBox();                    
        }
    }
    /// <summary>
    /// Multiplies each axis by its maximum. The inverse below divides, but returns an axis
    /// unchanged when its maximum is not positive.
    /// </summary>
    public static Vector2 GetSpinStrengthFromUISpinValue( Vector2 uispinvalue )
    {
        float spinmax_x = GetSpinMaxX();
        float spinmax_y = GetSpinMaxY();
        return new Vector2( uispinvalue.x * spinmax_x, uispinvalue.y * spinmax_y );
    }
    public static Vector2 GetUISpinValueFromSpinStrength( Vector2 spinstrength )
    {
        float spinmax_x = GetSpinMaxX();
        float spinmax_y = GetSpinMaxY();
        return new Vector2( spinmax_x > 0 ? spinstrength.x / spinmax_x : spinstrength.x,
                            spinmax_y > 0 ? spinstrength.y / spinmax_y : spinstrength.y  );
    }    
    #endregion
    
    #region ACTION FUCNTIONS
    /// <summary>
    /// A tap outside the ball closes the panel. At the SpinControl tutorial step it first steps the
    /// tutorial back to Spin and resets both widgets' prompts, so the button's prompt plays again.
    /// </summary>
    void OnBallBliendClick( GameObject go )
    {
        if( MatchHelper.isUIInputPossible() == false ) {
            return;
        }
        if( MatchHelper.isTutorialMode() == true  && MatchHelper.GetTutorialStep() == MatchTutorialStep.SpinControl) {
            MatchHelper.SetTutorialStep( MatchTutorialStep.Spin );
            BallSpinButtonUI.Instant.ResetTutorialData();
            tutorialData.tutorialStep = 0;
            TutorialManager.Instant.HideMessageTop();
            TutorialManager.Instant.HideArrow();
            TutorialManager.Instant.HideTouchBox();
        }
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Both press and release move the target, but only release commits it through UpdateSpin,
    /// which also hides the panel.
    /// </summary>
    void OnBallPress( GameObject go, bool isPressed )
    {
        if( MatchHelper.isUIInputPossible() == false ) {
            return;
        }
        OnTouchProc();

        if( isPressed == false ) {
            UpdateSpin( true );
            
            TutorialNextStep();
        }
    }
    void OnBallDragStart( GameObject go )
    {
    }
    /// <summary>
    /// While dragging, GameManager is updated continuously, but nothing is sent to the server and
    /// the panel stays open.
    /// </summary>
    void OnBallDrag( GameObject go, Vector2 delta )
    {
        if( MatchHelper.isUIInputPossible() == false ) {
            return;
        }
        OnTouchProc();
        CalcSpinValue();
    }
    void OnBallDragEnd( GameObject go )
    {
        if( MatchHelper.isUIInputPossible() == false ) {
            return;
        }
        OnTouchProc();

        UpdateSpin( true );

        TutorialNextStep();
    }
    /// <summary>
    /// Snaps the visible mark, skipping the easing, and recomputes the spin. The values sent are
    /// read back from GameManager after CalcSpinValue has stored them. Race, club race and exercise
    /// matches are not sent. The panel always hides afterwards.
    /// </summary>
    private void UpdateSpin( bool sendToServer )
    {
        objSelMark.transform.localPosition = targetMarkPos;
        CalcSpinValue();

        if( sendToServer == true && MatchHelper.isRaceMatch() == false && MatchHelper.isClubRaceMatch() == false && MatchHelper.isExerciseMatch() == false ) {
            NetworkSession.Instant.On_rq_pvp_cue_spin_b( GameManager.Instant.GetCurrentCueSpinX(), GameManager.Instant.GetCurrentCueSpinY(), GameManager.Instant.GetCurrentCueSpinUIX(), GameManager.Instant.GetCurrentCueSpinUIY() );
        }
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Flips the stored preference and raises the refresh flag, so the following isSpinUIRotateFix
    /// call inside CheckRotateBtnMark sees the new value.
    /// </summary>
    public void OnRotateFixButtonClick( GameObject go )
    {
        if( MatchHelper.isUIInputPossible() == false ) {
            return;
        }

        if( isSpinUIRotateFix() == true ) {
            PlayerPrefsX.SetBool( SPIN_UI_ROTATE_FIX_KEY, false );
        }
        else {
            PlayerPrefsX.SetBool( SPIN_UI_ROTATE_FIX_KEY, true );
        }
        spinUIDataRefresh = true;
        CheckRotateBtnMark();
    }    
    #endregion

    #region PUBLIC ACTIONS FUNCTIONS
    public void Reset()
    {
        targetMarkPos = Vector3.zero;
        objSelMark.transform.localPosition = targetMarkPos;

        GameManager.Instant.SetSpinUIValue( 0, 0 );
        GameManager.Instant.SetSpinStrength( 0, 0 );
    }
    /// <summary>
    /// Gives the selectable radius. For example, a stat rate of 0.5 gives 90 + 90 × 0.5 = 135.
    /// </summary>
    public float GetMaxSpinValue()
    {
        float statRate = GetSpinStatRate();
        return MAX_BALL_ABILITY_VALUE + ( MAX_BALL_SPIN_VALUE - MAX_BALL_ABILITY_VALUE ) * statRate;
    }
    public Vector2 GetSpinStrength()
    {
        return ConvertSpinStrength( targetMarkPos );
    }
    /// <summary>
    /// Moves both the target and the visible mark at once, with no easing.
    /// </summary>
    public void SetSpinPosition( Vector2 pos )
    {
        targetMarkPos = pos;
        objSelMark.transform.localPosition = pos;
    }
    /// <summary>
    /// Holds a position given before any instance woke; Awake consumes it.
    /// </summary>
    static Vector2 spinInitPos = Vector2.zero;
    static bool spinInitPosValid = false;
    public static void SetSpinPositionOnAwake( Vector2 pos )
    {
        spinInitPosValid = true;
        spinInitPos = pos;
    }
    public void Hide()
    {
        gameObject.SetActive( false );
    }
    public bool isActive()
    {
        return gameObject.activeSelf;
    }
    /// <summary>
    /// Reads the preference lazily from PlayerPrefsX and serves it from the static cache until the
    /// refresh flag is raised again.
    /// </summary>
    public static bool isSpinUIRotateFix()
    {
        if( spinUIDataRefresh == true ) {
            spinUIRotateFix = PlayerPrefsX.GetBool( SPIN_UI_ROTATE_FIX_KEY );
            spinUIDataRefresh = false;
        }

        return spinUIRotateFix;
    }
    #endregion
}
