/*
 * Shows a small spin indicator that mirrors the full spin picker (BallSpinUI) and turns with the
 * cue. Each frame, Update rotates the whole object to follow the cue angle, or holds it at zero
 * when the rotate-fix preference is on, then advances the tutorial prompt. SetSpin turns raw spin
 * values into a mark position. It places this button's own mark at a reduced scale and pushes the
 * same position to BallSpinUI, or stores it statically until that panel wakes. TurnOn, TurnOff and
 * CueShot only switch the button between enabled and disabled.
 */
using UnityEngine;
using LordeTec;

public class BallSpinButtonUI : MonoBehaviour
{
    /// <summary>
    /// Radius of the mark on this small button. SetSpinPosition maps BallSpinUI positions, which
    /// reach up to MAX_BALL_SPIN_VALUE (180), onto it by the factor 28/180.
    /// </summary>
    public const float MAX_SPIN_VALUE = 28f;
    [SerializeField]
    public GameObject   objSpinBg;
    [SerializeField]
    public GameObject   objMark;
    [SerializeField]
    public UIButton uiSpinButton;
    private static BallSpinButtonUI _Instant = null;
    
    // Tutorial
    public class TutorialSpinData
    {
        public int tutorialStep = 0;
        public ElapsedTimer timer = new ElapsedTimer();
    }
    private TutorialSpinData tutorialData = null;

    /// <summary>
    /// Last rotation applied, kept so localRotation is rewritten only when the angle actually
    /// changes.
    /// </summary>
    private double currCueAngle = 0;
    #region INTERFACES
    public static BallSpinButtonUI Instant
    {
        get { return _Instant; }
    }
    #endregion


    #region Monobehaivor Functions
    void Awake()
    {
        _Instant = this;
        uiSpinButton.enabled = false;
        // The button starts disabled and stays so until TurnOn is called.
        uiSpinButton.SetState( UIButtonColor.State.Disabled, true );
    }
    // Use this for initialization
    void Start ()
    {
        if( MatchHelper.isTutorialMode() == true ) {
            tutorialData = new TutorialSpinData();
        }        
    }
    void Update()
    {
        float fElapsed = Time.deltaTime;
        if( BallSpinUI.isSpinUIRotateFix() == false ) {
            // Converts the cue angle into a z rotation. For example, a cue angle of 30 gives -30 -
            // 90 = -120 degrees.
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
    void OnDestroy()
    {
        _Instant = null;
    }    
    #endregion

    private bool isTutorialSpinStep()
    {
         if( tutorialData != null && MatchHelper.GetTutorialStep() == MatchTutorialStep.Spin) {
            return true;
         }
         return false;
    }
    private void UpdateTutorial( float fElapsed )
    {
        if( isTutorialSpinStep() == false ) {
            return;
        }
        
        // State 0 starts a 0.5 s delay. State 1 waits for it and then shows the arrow, touch box
        // and message once. State 2 idles until ResetTutorialData returns it to 0.
        switch( tutorialData.tutorialStep ) {
            case 0:
                tutorialData.timer.StartTimer( 0.5f );
                tutorialData.tutorialStep = 1;
                break;
            case 1:
                tutorialData.timer.UpdateFrame( fElapsed );
                if( tutorialData.timer.isFinish() ) {
                    TutorialManager.Instant.ShowArrow( objSpinBg.transform, "left", "-100", "0" );
                    TutorialManager.Instant.ShowTouchBox( "left", Localization.Get("23000023"));
                    TutorialManager.Instant.ShowMessageTop( Localization.Get("23000015"));
                    tutorialData.tutorialStep = 2;              
                }
                break;
            case 2:
                break;
        }
    }    

    #region PRIVATE FUNCTIONS
    /// <summary>
    /// Turns spin into a mark position. The per-axis ratio from GetSpinToStrength is clamped to
    /// [-1, 1] and multiplied by the picker's current radius, and y is negated to match
    /// BallSpinUI.ConvertSpinStrength. For example, a ratio of (0.5, 0.25) with radius 135 gives
    /// (67.5, -33.75).
    /// </summary>
    Vector2 GetSpinToUIPos( Vector2 spin )
    {
        // Without a live BallSpinUI the largest radius, MAX_BALL_SPIN_VALUE, is used.
        float max_stick_value = BallSpinUI.MAX_BALL_SPIN_VALUE;
        if( BallSpinUI.Instant != null ) {
            max_stick_value = BallSpinUI.Instant.GetMaxSpinValue();
        }

        Vector2 spinrate = GetSpinToStrength( spin ) ;
        spinrate.x = Mathf.Max( spinrate.x, -1f );
        spinrate.x = Mathf.Min( spinrate.x,  1f );
        spinrate.y = Mathf.Max( spinrate.y, -1f );
        spinrate.y = Mathf.Min( spinrate.y,  1f );
        Vector2 ui_mark_pos = spinrate * max_stick_value;
        ui_mark_pos.y = -ui_mark_pos.y;
        return ui_mark_pos;
    }
    Vector2 GetSpinToStrength( Vector2 spin )
    {
        float spin_x;
        float spin_y;
        // The per-axis maxima are chosen the same way as in BallSpinUI.GetSpinMaxX/GetSpinMaxY:
        // stat-based while the network session is active, fixed values otherwise.
        if( NetworkSession.Instant.isActivated() == true ) {
            int spin_stat = BallSpinUI.GetCurrentSpinStatValue();

            spin_x = (float)PAM.Instant.GetAbilitySpinX(GlobalGameData.Instant.gameMode, spin_stat, MatchHelper.GetCurrTunrPlayer_CharSpin() );
            spin_y = (float)PAM.Instant.GetAbilitySpinY(GlobalGameData.Instant.gameMode, spin_stat, MatchHelper.GetCurrTunrPlayer_CharSpin() );        
        }
        else {
            spin_x = (float)PAM.Instant.GetC3_MinSpinX();
            spin_y = (float)PAM.Instant.GetC3_MinSpinY();
        }
        // Only the upper bound of 1 is applied here; the lower bound of -1 is applied by
        // GetSpinToUIPos.
        return new Vector2( Mathf.Min( spin.x / spin_x ,1.0f ), Mathf.Min( spin.y / spin_y, 1.0f ) );
    }
    #endregion
    
    #region PUBLIC FUNCTIONS
    public void Reset()
    {
        objMark.transform.localPosition = Vector3.zero;
    }
    public void SetSpinPosition( Vector2 spinPos )
    {
        // With the constants as they are, the factor is 28 / 180 ≈ 0.156, so a picker position of
        // 90 lands at about 14.
        float mark_scale_danwi = MAX_SPIN_VALUE / BallSpinUI.MAX_BALL_SPIN_VALUE;
        objMark.transform.localPosition = spinPos * mark_scale_danwi;
    }
    public void SetSpin( double spinX, double spinY )
    {
        Vector2 spinUIPos = GetSpinToUIPos( new Vector2((float)spinX,(float)spinY) ); 
        SetSpinPosition( spinUIPos );

        // Keeps the picker in step. If it does not exist yet, the position is queued and applied
        // in its Awake.
        if( BallSpinUI.Instant != null ) {
            BallSpinUI.Instant.SetSpinPosition( spinUIPos );
        }
        else {
            BallSpinUI.SetSpinPositionOnAwake( spinUIPos );
        }
    }
    public void CueShot()
    {
        uiSpinButton.enabled = false;
        uiSpinButton.SetState( UIButtonColor.State.Disabled, true );
    }
    public void TurnOn()
    {
        uiSpinButton.enabled = true;
        uiSpinButton.SetState( UIButtonColor.State.Normal, true );
    }
    public void TurnOff()
    {
        uiSpinButton.enabled = false;
        uiSpinButton.SetState( UIButtonColor.State.Disabled, true );
    }
    public void NetSyncCueSpin( float spinX, float spinY )
    {
        SetSpin( spinX, spinY );
    }
    /// <summary>
    /// BallSpinUI calls this only in tutorial mode, which is the only mode in which Start creates
    /// tutorialData.
    /// </summary>
    public void ResetTutorialData()
    {
        tutorialData.tutorialStep = 0;
    }
    #endregion
}
