/*
 * Draws and drives the player's cue on the table during a match, one physics step at a time.
 * FixedUpdate hides the cue and its guide lines before the match starts, once the cue is put away,
 * or while a video replay plays a shot. Otherwise it turns the cue toward a pending target angle
 * or moves a ball held in hand, eases the shot power, places the cue sprite, and draws the aim
 * line, contact marker and two follow-on direction lines from a sphere cast. Touch handlers and
 * network callbacks mostly record pending deltas that those steps drain a fraction at a time. One
 * shared timer throttles the outgoing angle and ball-in-hand messages, and ChangeCueState(In) must
 * run before most touch input is accepted.
 */
namespace LordeTec
{
    using System.Collections.Generic;
    using UnityEngine;

    public class CueController : MonoBehaviour
    {
        /// <summary>
        /// Set to the most recently awakened controller in Awake and reset to null in OnDestroy, so
        /// the Instant property returns null whenever no controller is alive.
        /// </summary>
        private static CueController _Instant = null;

        /// <summary>
        /// Progress of the cue-rotation tutorial. Update moves tutorialStep from 0 to 1 the first
        /// time the arrow and prompt are shown. CueTouchDrag adds each absolute drag angle to
        /// tutorialDeltaAngle until the total reaches 50 degrees, which advances the tutorial.
        /// </summary>
        public class TutorialRotateData
        {
            public int tutorialStep = 0;
            public float tutorialDeltaAngle = 0f;
        }

        /// <summary>
        /// Created in Start only in tutorial mode; while it is null, both tutorial blocks in Update
        /// and CueTouchDrag are skipped.
        /// </summary>
        private TutorialRotateData tutorialData = null;
	
        // CueTexture offset
        public const float CUE_RENDER_2DOFFSET = -0.05f;

        /// <summary>
        /// SetCuePosition multiplies this by the spin UI X value to push the cue along its negative
        /// up axis. For a spin value of 1 the cue moves 0.035 world units sideways, and for 0 it
        /// stays on the shot axis.
        /// </summary>
        public const float CUE_RENDER_MAXSPIN_2DOFFSET = 0.035f;

        // CueTouch Control
        public const float CUE_ROTATE_MOUSESCALE = 1f;

        // CueLineImage Width
        public const float CUE_LINE_IMAGEWIDTH = 64f;

        // Cue Shot Max Length
        public const float MAX_CUE_SHOT_LENGTH = 480f;

        // Masse Cue Layout
        public const float MASSE_CUE1_WIDTH = 256f;

        /// <summary>
        /// With MASSE_CUE1_WIDTH this sets the second masse segment's local x. As the first segment
        /// shrinks by some width w, this segment moves right by w times 190/256, so it keeps its
        /// place along the shrinking first segment.
        /// </summary>
        public const float MASSE_CUE2_POSX = -190f;

        /// <summary>
        /// The third masse segment moves right by the full amount the first segment shrank, so it
        /// stays attached to the first segment's far end.
        /// </summary>
        public const float MASSE_CUE3_POSX = -256f;

        //
        // Cue GUI gameObject link
        // 
        [SerializeField]
        public GameObject objCue;

        [SerializeField]
        public GameObject objCueLine;

        [SerializeField]
        public GameObject objTargetNextLine;

        [SerializeField]
        public GameObject objSourceNextLine;

        [SerializeField]
        public GameObject objCollisionELine;

        [SerializeField]
        public GameObject objCollisionDLine;

        /// <summary>
        /// The white line objects mirror the coloured guide lines. CueUpdateDrawLine gives them the
        /// same positions, rotations and widths, and HideCue and CueDrawActiveCheck hide them
        /// together with the coloured ones.
        /// </summary>
        [SerializeField]
        public GameObject objCueWhiteLine;
        [SerializeField]
        public GameObject objTargetNextWhiteLine;
        [SerializeField]
        public GameObject objSourceNextWhiteLine;
        [SerializeField]
        public GameObject objCollisionEWhiteLine;
        [SerializeField]
        public GameObject objCollisionDWhiteLine;

        /// <summary>
        /// Parent of three child segments that Awake finds by name. CueUpdateDrawLine shows this in
        /// place of objCue whenever the masse angle is above -83 degrees.
        /// </summary>
        [SerializeField]
        public GameObject objMasseCue;
        /// <summary>
        /// Used only as a unit converter in CueUpdateDrawLine. Its world x is set to a distance
        /// measured in UI space, and its local x is then read back.
        /// </summary>
        [SerializeField]
        public GameObject objDummyCueLine;

        /// <summary>
        /// Ring kept over the ball being placed while a ball is in hand, on either player's side.
        /// CueUpdateDrawLine hides it on every step in which the lines are drawn.
        /// </summary>
        [SerializeField]
        public GameObject objFreeBallMark;
        /// <summary>
        /// Shown when the cue enters In on the local player's turn with a break or free ball.
        /// CueTouchPress, CuePower and CueShot hide it, and SetCuePosition keeps it just beside the
        /// cue ball.
        /// </summary>
        [SerializeField]
        public GameObject objFreeBallHandMark;
        /// <summary>
        /// FreeCueBallUpdate hides this at the start of each step, and FreeCueBallCollision shows
        /// it again when the ball is placed for a break, so it is visible only while a break ball
        /// is being dragged.
        /// </summary>
        [SerializeField]
        public GameObject objBreakBallAreaMark;

        /// <summary>
        /// The InGameCircleLine components on these objects are cached in Awake. They run after a
        /// ball simulation in CheckCueRayCollision and stop when a ball is picked up. Every use of
        /// them checks for null.
        /// </summary>
        [SerializeField]
        public GameObject objNextCircleLine;
        [SerializeField]
        public GameObject objNextExtraCircleLine;

        [SerializeField]
        public GameObject objTutorialArrow;

        //
        // Cachd UITexture Component
        // 
        private UITexture uiCueTexture;

        /// <summary>
        /// These UITexture fields are cached in Awake from the linked objects of the same name.
        /// CueUpdateDrawLine sets all of their colours and some of their widths on every drawing
        /// step without checking them, so each linked object needs a UITexture.
        /// </summary>
        private UITexture uiCueLineTexture;

        private UITexture uiTargetNextLineTexture;

        private UITexture uiSourceNextLineTexture;

        private UITexture uiCollisionEnableTexture;

        private UITexture uiCollisionDisableTexture;

        private UITexture uiCueLineWhiteTexture;

        private UITexture uiTargetNextLineWhiteTexture;

        private UITexture uiSourceNextLineWhiteTexture;

        private UITexture uiCollisionEnableWhiteTexture;

        private UITexture uiCollisionDisableWhiteTexture;

        /// <summary>
        /// The three masse segment textures come from the children MasseCue1, MasseCue2 and
        /// MasseCue3. SetCuePosition and CueUpdateDrawLine use all three whenever the masse cue is
        /// shown.
        /// </summary>
        private UITexture uiMasseCueTexture1;

        private UITexture uiMasseCueTexture2;

        private UITexture uiMasseCueTexture3;

        //
        // Cached UIComponent
        //
        private InGameCircleLine compCircleLine;

        /// <summary>
        /// This one is optional; every use checks it for null before the call.
        /// </summary>
        private InGameCircleLine compExtraCircleLine;

        // Cached Cue Effect
        private CueEffectMananger cueEffectMananger;

        /// <summary>
        /// The cue and the masse cue use curAlphaColor at half opacity, and the guide lines use
        /// lineAlphaColor at 0.3. They apply while the local player watches another player's turn,
        /// outside an observer seat and outside game replay.
        /// </summary>
        private UnityEngine.Color curAlphaColor = new UnityEngine.Color(1f, 1f, 1f, 0.5f);
        private UnityEngine.Color lineAlphaColor = new UnityEngine.Color(1f, 1f, 1f, 0.3f);

        // TouchInfo
        private UnityEngine.Vector2 touchPrevPos = UnityEngine.Vector2.zero;

        // Cue Flag
        private bool sendCurrCueAngle = false;

        // FixedUpdate State
        private float fElapsedFU;
        /// <summary>
        /// Both fields are recomputed at the start of every FixedUpdate before anything else runs.
        /// </summary>
        private bool hideCue;
        private MatchState matchState;

        // FROM ScreenPhysics
        public class FreeBallCollisionUnit
        {
            /// <summary>
            /// One entry per ball, index-aligned with GameManager's ball indices.
            /// FreeCueBallCollision refreshes in_game and pos from the live balls on each call, and
            /// it clears collision before setting it for each ball that overlaps. radius is fixed
            /// when the list is built.
            /// </summary>
            public bool in_game;
            public bool collision;
            public Vector3 pos;
            public float radius;
        }

        // Static Method
        public static CueController Instant
        {
            get
            {
                return CueController._Instant;
            }
        }
        /// <summary>
        /// None is the starting value, and In lasts only inside ChangeCueState, which moves
        /// straight on to Idle. Touch rotation, aiming and ball pick-up need Idle. FixedUpdate and
        /// CueDrawActiveCheck hide the cue only for Out.
        /// </summary>
        public enum CueState
        {
            None = 0,
            In = 1,
            Idle = 2,
            Out = 3
        }

        /// <summary>
        /// Cue direction in degrees. It is the z rotation of the cue sprite and the aim line, and
        /// it is sent to GameManager with its sign flipped.
        /// </summary>
        private double currCueAngle = 0.0d;
        /// <summary>
        /// Rotation still waiting to be applied. Drags add to it, while network and AI callbacks
        /// set it to the target minus the current angle. CueUpdateTargetAngle applies a fraction of
        /// it each step.
        /// </summary>
        private double deltaTargetAngle = 0d;

        // Cue
        private UnityEngine.Vector2 touchPrevFreeCuePos = UnityEngine.Vector2.zero;
        /// <summary>
        /// Latest drag position of the ball in hand, in screen coordinates. FreeCueBallUpdate
        /// converts it to world space on each step.
        /// </summary>
        private UnityEngine.Vector2 touchFreeCuePos = UnityEngine.Vector2.zero;

        // UILine
        private UnityEngine.Vector2 ui_curBallPos = UnityEngine.Vector2.zero;
        /// <summary>
        /// Filled by CheckCueRayCollision: the cue ball's centre at first contact, a point one unit
        /// along the cue ball's new direction, the struck ball's position and a point one unit
        /// along its direction, all in UI coordinates. CueUpdateDrawLine turns these into line
        /// placements.
        /// </summary>
        private UnityEngine.Vector2 ui_firstCollisionPos = UnityEngine.Vector2.zero;
        private UnityEngine.Vector2 ui_firstCollisionFowardPos = UnityEngine.Vector2.zero;
        /// <summary>
        /// Stays at one. The aim line's length is set through texture width, not through scale.
        /// </summary>
        private UnityEngine.Vector3 firstLineScale = UnityEngine.Vector3.one;
        private UnityEngine.Vector2 ui_secondBallPos = UnityEngine.Vector2.zero;
        private UnityEngine.Vector2 ui_secondBallFowardPos = UnityEngine.Vector2.zero;
        private float ui_firstBallAngle = 0f;
        private float ui_secondBallAngle = 0f;

        // Cache . UI Coordinate
        private UnityEngine.Vector3 tempCalcPos = UnityEngine.Vector3.zero;

        // Cue Draw
        private bool enableFirstCollision = false;
        /// <summary>
        /// CheckCueRayCollision sets these flags and CueUpdateDrawLine reads them. When drawing, a
        /// bad collision outranks a first collision. The flags keep their last values on any step
        /// the ray check is skipped or returns early.
        /// </summary>
        private bool enableSecondCollision = false;
        private bool enableBadCollision = false;

        // FreeCueBall
        private bool freeCueBallMove = false;

        // NetALL FreeBallPos
        private Vect netSyncFreeBallPos = Vect.vec_null;

        // NetALL DeltaFreeBallPos
        private Vect netSyncDeltaFreeBallPos = Vect.vec_null;
        /// <summary>
        /// Set by NetSyncFreeBallPos when the other player moves a ball in hand. It is cleared once
        /// the remaining eased delta is tiny, or by NetSyncFreeBallPosFinish. While it is set,
        /// FixedUpdate eases the ball instead of turning the cue.
        /// </summary>
        private bool otherPlayerFreeBallMove = false;

        // Ball in Hand Index
        private int ballInHandIndex = -1;

        // CueRotate & PowerControl
        private ElapsedTimer sendNetTimer = new ElapsedTimer();
        /// <summary>
        /// Scales the pull-back distance in CuePowerUpdate: 480 reference pixels times cuePower
        /// times the screen-width ratio.
        /// </summary>
        private double cuePower = 0.0d;
        /// <summary>
        /// On the local turn this is the power change still to apply, and CuePowerUpdate eases it
        /// in thirds. On other turns NetSyncCuePower makes it a fixed per-step increment, added
        /// once for each count left in cuePowerSyncCount.
        /// </summary>
        private double deltaCuePower = 0.0d;
        private double cuePowerSyncCount = 0.0d;

        // CueShotOffset
        private double cueShotOffset = 0.0d;

        // Cue State
        private CueState cueState = CueState.None;

        // FreeBallCollision
        private List<FreeBallCollisionUnit> fbColliList = new List<FreeBallCollisionUnit>();

        // CueChange
        private long currPlayerSerialId = 0;

        /// <summary>
        /// These defaults equal GetCueScale's result when no table value overrides them. Only the Y
        /// component ever changes.
        /// </summary>
        private UnityEngine.Vector3 player1CueScale = new UnityEngine.Vector3(1.05f, 0.8f, 1.05f);
        private UnityEngine.Vector3 player2CueScale = new UnityEngine.Vector3(1.05f, 0.8f, 1.05f);

        /// <summary>
        /// While either texture is null, Update calls the matching create method every frame. In
        /// race and club race matches player2CueTexture is not filled by CreatePlayerCue, so that
        /// call repeats.
        /// </summary>
        private UnityEngine.Texture2D player1CueTexture = null;
        private UnityEngine.Texture2D player2CueTexture = null;

        private UnityEngine.GameObject player1CueFX = null;
        private UnityEngine.GameObject player2CueFX = null;

        /// <summary>
        /// The evolution table last used to build each player's cue effect. AddCueFX compares it by
        /// reference so it can skip rebuilding an unchanged effect.
        /// </summary>
        private BS_CUE_EVOLUTION player1PrevCueTable = null;
        private BS_CUE_EVOLUTION player2PrevCueTable = null;

        // UIMarginOn/Off & CueHideControl
        private bool cueDrag = false;

        /// <summary>
        /// CueTouchPress overwrites this from AGGameManager on each touch during the local turn, so
        /// a value set in the inspector holds only until the first touch.
        /// </summary>
        public bool IsSupportFreeBallInExcerciseMatch = false;
        /// <summary>
        /// When this is false, CueTouchClick does nothing after its checks, and tapping a ball does
        /// not aim at it.
        /// </summary>
        public bool IsSupportCueAngleChangeToBallByTouch = true;
		

        private void Awake()
        {
            // Claimed before any other setup so that other components can reach this controller
            // through Instant from Awake onward.
            _Instant = this;
			
            // Cached UITexture
            if (this.objCue != null)
            {
                this.uiCueTexture = this.objCue.GetComponent<UITexture>();
                this.objCue.transform.Rotate(new Vector3(0, 0, (float)currCueAngle));
            }
            if (this.objCueLine != null)
            {
                this.uiCueLineTexture = this.objCueLine.GetComponent<UITexture>();
            }
            if (this.objTargetNextLine != null)
            {
                this.uiTargetNextLineTexture = this.objTargetNextLine.GetComponent<UITexture>();
            }
            if (this.objSourceNextLine != null)
            {
                this.uiSourceNextLineTexture = this.objSourceNextLine.GetComponent<UITexture>();
            }
            if (this.objCollisionELine != null)
            {
                this.uiCollisionEnableTexture = this.objCollisionELine.GetComponent<UITexture>();
            }
            if (this.objCollisionDLine != null)
            {
                this.uiCollisionDisableTexture = this.objCollisionDLine.GetComponent<UITexture>();
            }

            if (this.objCueWhiteLine != null)
            {
                this.uiCueLineWhiteTexture = this.objCueWhiteLine.GetComponent<UITexture>();
            }
            if (this.objTargetNextWhiteLine != null)
            {
                this.uiTargetNextLineWhiteTexture = this.objTargetNextWhiteLine.GetComponent<UITexture>();
            }
            if (this.objSourceNextWhiteLine != null)
            {
                this.uiSourceNextLineWhiteTexture = this.objSourceNextWhiteLine.GetComponent<UITexture>();
            }
            if (this.objCollisionEWhiteLine != null)
            {
                this.uiCollisionEnableWhiteTexture = this.objCollisionEWhiteLine.GetComponent<UITexture>();
            }
            if (this.objCollisionDWhiteLine != null)
            {
                this.uiCollisionDisableWhiteTexture = this.objCollisionDWhiteLine.GetComponent<UITexture>();
            }

            if (this.objMasseCue != null)
            {
                // Missing children leave the matching texture null, and SetCuePosition and
                // CueUpdateDrawLine then dereference it. The masse prefab therefore needs all
                // three named children.
                Transform tfcue1 = this.objMasseCue.transform.FindChild("MasseCue1");
                if (tfcue1 != null)
                {
                    this.uiMasseCueTexture1 = tfcue1.GetComponent<UITexture>();
                }
                Transform tfcue2 = this.objMasseCue.transform.FindChild("MasseCue2");
                if (tfcue2 != null)
                {
                    this.uiMasseCueTexture2 = tfcue2.GetComponent<UITexture>();
                }
                Transform tfcue3 = this.objMasseCue.transform.FindChild("MasseCue3");
                if (tfcue3 != null)
                {
                    this.uiMasseCueTexture3 = tfcue3.GetComponent<UITexture>();
                }
            }

            // Cached UIComponent
            if (this.objNextCircleLine != null)
            {
                this.compCircleLine = this.objNextCircleLine.GetComponent<InGameCircleLine>();
            }

            if (this.objNextExtraCircleLine != null)
            {
                this.compExtraCircleLine = this.objNextExtraCircleLine.GetComponent<InGameCircleLine>();
            }

            // hide objFreeBallMark
            this.objFreeBallMark.SetActive(false);

            // The sync interval comes from PAM. The same timer later throttles both the cue-angle
            // messages and the ball-in-hand position messages.
            this.sendNetTimer.StartTimer(PAM.Instant.GetNetCueMoveSyncTime());
        }

        void Start()
        {
            #region TUTORIAL
            // Tutorial state exists only in tutorial mode, so a null tutorialData is how the rest
            // of the class skips tutorial work.
            if (MatchHelper.isTutorialMode() == true)
            {
                this.tutorialData = new TutorialRotateData();
            }
            #endregion
        }

        private void  Update() 
        {
            // The video replay branch takes both cue skins from the replayed shot's cue indices
            // instead of the live cue models.
            if (MatchHelper.isVideoReplay() == true)
            {
                if (player1CueTexture == null || player2CueTexture == null)
                {
                    CreatePlayerVideoReplayCue();
                }

                Player vPlayer = MatchHelper.GetCurrTurnPlayer();
                // currPlayerSerialId remembers whose cue is shown, so the texture, scale and
                // effect are swapped only once per change of turn, not every frame.
                if (vPlayer != null && vPlayer.serialID != currPlayerSerialId)
                {
                    // arrayIndex 0 selects the player 1 slot; every other index uses the player 2
                    // skin.
                    if (vPlayer.arrayIndex == 0)
                    {
                        ChangeVideoReplayCueTexture(true, player1CueTexture);
                    }
                    else
                    {
                        ChangeVideoReplayCueTexture(false, player2CueTexture);
                    }
                    currPlayerSerialId = vPlayer.serialID;
                }
            }
            else
            {
                if (player1CueTexture == null || player2CueTexture == null)
                {
                    CreatePlayerCue();
                }

                Player vPlayer = MatchHelper.GetCurrTurnPlayer();
                if (vPlayer != null && vPlayer.serialID != currPlayerSerialId)
                {
                    CueInfo vCueInfo = null;
                    if (vPlayer.arrayIndex == 0)
                    {
                        // The scale is set before the texture so that the new skin is shown with
                        // its own proportions.
                        this.objCue.transform.localScale = player1CueScale;

                        if (MatchHelper.isGameReplay() == true)
                        {
                            vCueInfo = CueModel.Player1Cue;
                        }
                        else
                        {
                            // A player (not an observer) sees their own cue model in the player 1
                            // slot and the opponent model in the player 2 slot. Observers and game
                            // replays read the per-slot cue models instead.
                            vCueInfo = NetData.Instant.isMyObserver() == false ? CueModel.MyCue : CueModel.Player1Cue;
                        }

                        ChangeMyCueTexture(player1CueTexture, vCueInfo.EvolutionTable);
                    }
                    else
                    {
                        this.objCue.transform.localScale = player2CueScale;

                        if (MatchHelper.isGameReplay() == true)
                        {
                            vCueInfo = CueModel.Player2Cue;
                        }
                        else
                        {
                            vCueInfo = NetData.Instant.isMyObserver() == false ? CueModel.OpponentCue : CueModel.Player2Cue;
                        }

                        ChangeOpponentCueTexture(player2CueTexture, vCueInfo.EvolutionTable);
                    }
                    currPlayerSerialId = vPlayer.serialID;
                }
            }

            #region TUTORIAL
            if (this.tutorialData != null && MatchHelper.GetTutorialStep() == MatchTutorialStep.CueRotate)
            {
                // Because tutorialStep moves past 0 here, the arrow and the prompt are shown only
                // once per tutorial.
                if (MatchHelper.GetMatchState() == MatchState.ShotWait && this.tutorialData.tutorialStep == 0)
                {
                    this.objTutorialArrow.SetActive(true);

                    // 큐를 돌려보세요
                    TutorialManager.Instant.ShowMessageTop(Localization.Get("23000014"));

                    this.tutorialData.tutorialStep++;
                }
            } 
            #endregion
        }
	
	
        /// <summary>
        /// The step order matters. Hiding returns early. The turn-dependent rotation or ball
        /// placement comes next. CuePowerUpdate must come before CueUpdate, because SetCuePosition
        /// reads the cueShotOffset that CuePowerUpdate has just computed.
        /// </summary>
        private void FixedUpdate() 
        {
            #region isHideCue
            this.fElapsedFU = UnityEngine.Time.fixedDeltaTime;

            this.hideCue = false;

            if (MatchHelper.isVideoReplay() == false)
            {
                // cue is hide
                this.matchState = MatchHelper.GetMatchState();
                // Match states are compared by their integer values, so every state numbered at or
                // below Intro hides the cue.
                if ((int)this.matchState <= (int)MatchState.Intro || this.cueState == CueState.Out)
                {
                    this.hideCue = true;
                }
            }
            else
            {
                if (this.cueState == CueState.Out || (MatchHelper.GetCurrTurnPlayer() == null))
                {
                    this.hideCue = true;
                }
                else
                {
                    VideoReplay vReplay = MatchHelper.GetVideoReplay();
                    // During replay playback the cue is hidden while the shot is running, so it
                    // shows only between replayed shots.
                    if ((vReplay.GetReplayState() == VideoReplayState.Play || vReplay.GetReplayState() == VideoReplayState.PlayAI))
                    {
                        this.hideCue = true;
                    }
                }
            }

            if (this.hideCue == true)
            {
                // Returning here also skips the angle and power easing. Pending deltas stay as
                // they are until the cue is visible again.
                this.HideCue();
                return;
            }
            #endregion
		
            #region isCheckTouchStatus
            // Update TouchCheck
            this.CheckTouchStatus();
            #endregion
		
            #region isUpdate	
            if (MatchHelper.isMyTurn() == true)
            {
                #region isMyTurn
                // A ball in hand counts only in 8-ball, exercise and mission stage matches. In
                // other matches the cue keeps rotating even when freeCueBallMove is set.
                if (this.isFreeCueBallMove() == true)
                {
                    #region FreeBall Update
                    // Retry
                    FreeCueBallUpdate(fElapsedFU);

                    // SendNetKit
                    SendNetFreeCueBallUpdate(fElapsedFU);
                    #endregion
                }
                else
                {
                    // Rotate
                    CueUpdateTargetAngle(fElapsedFU);
                } 
                #endregion
            }
            else
            {
                #region isOtherPlayTurn
                // On another player's turn, received ball-in-hand moves take priority over the cue
                // rotation they sent.
                if (this.otherPlayerFreeBallMove == true)
                {
                    // Retry
                    NetSyncFreeCueBallUpdate(fElapsedFU);
                }
                else
                {
                    // Rotate
                    CueUpdateTargetAngle(fElapsedFU);
                } 
                #endregion
            }

            // Cue Power
            CuePowerUpdate(fElapsedFU);

            // Cue Draw Line
            CueUpdate(fElapsedFU);
            #endregion
        }

        //
        // Unity Method
        //
        private void OnDestroy()
        {
            _Instant = null;
        }

        //
        // CrossTile Func
        //
        private bool isFreeCueBallMove()
        {
            // Gates freeCueBallMove by mode: the stored flag is returned only in 8-ball mode or in
            // exercise or mission stage matches, and false otherwise.
            if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball ||
                GlobalGameData.Instant.matchType == MatchType.Exercise ||
                GlobalGameData.Instant.matchType == MatchType.MissionStage)
            {
                return this.freeCueBallMove;
            }
            return false;
        }

        /// <summary>
        /// Circle guides are allowed only when no ball is held, the mode is not 8-ball and the
        /// table option for lines is on.
        /// </summary>
        private bool isActiveCircleLine()
        {
            // no break & freeball
            if (this.freeCueBallMove == true)
            {
                return false;
            }

            if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
            {
                return false;
            }

            // Table Option Check
            if( AGGameManager.Instant.isTableNoLine() == true )
            {
                return false;
            }
			
            return true;
        }

        //
        // Load로 CuePlayer Create
        //
        private void CreatePlayerCue()
        {
            // Player 1's skin is filled only when the network session is verified and active.
            // Otherwise the texture stays null, and Update retries every frame.
            if (NetworkSession.Verify() == true && 
                NetworkSession.Instant.isActivated() == true)
            {
                if (this.player1CueTexture == null)
                {
                    Player vPlayer1 = MatchHelper.GetPlayer(0);
                    if (vPlayer1 != null)
                    {
                        CueInfo vCueInfo = null;
                        if (MatchHelper.isGameReplay() == true)
                        {
                            vCueInfo = CueModel.Player1Cue;
                        }
                        else
                        {
                            vCueInfo = NetData.Instant.isMyObserver() == false ? CueModel.MyCue : CueModel.Player1Cue;
                        }
						
                        this.player1CueTexture = vCueInfo.Image;
                        this.player1CueScale = this.GetCueScale(vCueInfo.Scale);
                    }
                }
            }
			
            if (MatchHelper.isRaceMatch() == false && 
                MatchHelper.isClubRaceMatch() == false)
            {
                if (this.player2CueTexture == null)
                {
                    Player vPlayer2 = MatchHelper.GetPlayer(1);
                    if (vPlayer2 != null)
                    {
                        if (NetworkSession.Verify() == true && 
                            NetworkSession.Instant.isActivated() == true)
                        {
                            // Exercise matches have no opponent data, so player 2 reuses the local
                            // cue, and the opponent cue model is filled from it. Update later
                            // reads OpponentCue for the player 2 skin and finds those values
                            // there.
                            if (MatchHelper.isExerciseMatch() == true)
                            {
                                this.player2CueTexture = CueModel.MyCue.Image;
                                this.player2CueScale = this.GetCueScale(CueModel.MyCue.Scale);

                                // Opponent is My Cue . 연습모드에서는 상대방 데이타가 없음
                                CueModel.SetOpponentCue(CueModel.MyCue.ThisCueData.Index,
                                    CueModel.MyCue.ThisCueData.Grade,
                                    CueModel.MyCue.ThisCueData.CurrLvl,
                                    CueModel.MyCue.ThisCueData.CurrStatLvs);
                            }
                            else
                            {
                                CueInfo vCueInfo = null; 						
                                if (MatchHelper.isGameReplay() == true)
                                {
                                    vCueInfo = CueModel.Player2Cue;
                                }
                                else
                                {
                                    vCueInfo = NetData.Instant.isMyObserver() == false ? CueModel.OpponentCue : CueModel.Player2Cue;
                                }
	
                                this.player2CueTexture = vCueInfo.Image;
                                this.player2CueScale = this.GetCueScale(vCueInfo.Scale);
                            }
                        }
                    }
                }
            }
        }

        private void CreatePlayerVideoReplayCue()
        {
            // Both replay skins are built from the cue indices stored with the replayed shot,
            // through the evolution table lookup. Each slot is built only while its texture is
            // still null.
            if (NetworkSession.Verify() == true &&
                NetworkSession.Instant.isActivated() == true)
            {
                if (this.player1CueTexture == null)
                {
                    VideoReplay vReplay = MatchHelper.GetVideoReplay();
                    if (vReplay != null)
                    {
                        BS_CUE_EVOLUTION vCueTable = TableUtil.cueEvolutionTable(vReplay.replayShotData.player1CueIndex);
                        this.player1CueTexture = CueUtils.CueTextureByEvolutionTable(vCueTable);
                        this.player1CueScale = this.GetCueScale(vCueTable.Scale);
                    }
                }

                if (this.player2CueTexture == null)
                {
                    VideoReplay vReplay = MatchHelper.GetVideoReplay();
                    if (vReplay != null)
                    {
                        BS_CUE_EVOLUTION vCueTable = TableUtil.cueEvolutionTable(vReplay.replayShotData.player2CueIndex);
                        this.player2CueTexture = CueUtils.CueTextureByEvolutionTable(vCueTable);
                        this.player2CueScale = this.GetCueScale(vCueTable.Scale);
                    }
                }
            }
        }

        //
        // CueTable Data To CueImage
        //
        private UnityEngine.Texture2D CreateCueTexture(int tableIndex)
        {
            // The default cue image is loaded first so that it is returned when the document or
            // the table row is unavailable.
            string vFileNamePath = "GUI/UI_Table/UI_Cue/Cue_normal.png";
            UnityEngine.Texture2D texture = AssetFiles.Instant.LoadAsset(vFileNamePath) as UnityEngine.Texture2D;

            if (Document.Verify() == false)
            {
                return texture;
            }
            BS_CUETABLE vTableData = Document.Instant.Table.FindData<BS_CUETABLE>(tableIndex);
            if(vTableData == null)
            {
                return texture;
            }

            // if file no exist, set default file
            texture = AssetFiles.Instant.LoadAsset(vFileNamePath) as UnityEngine.Texture2D;
            // When the load returns null, the default path is loaded once more before the texture
            // is returned.
            if (texture == null)
            {
                vFileNamePath = "GUI/UI_Table/UI_Cue/Cue_normal.png";
                texture = AssetFiles.Instant.LoadAsset(vFileNamePath) as UnityEngine.Texture2D;
            }
            return texture;
        }

        //
        // To CueScale From BS_CUETABLE
        //
        private Vector3 GetCueScale(float cueScaleY)
        {
            // The default scale is returned when the document is unavailable or the table scale is
            // exactly 1. Any other value replaces only Y: 0.9 gives (1.05, 0.9, 1.05), while 1.0
            // gives (1.05, 0.8, 1.05).
            Vector3 vCueScale = new Vector3(1.05f, 0.8f, 1.05f);

            if (Document.Verify() == false)
            {
                return vCueScale;
            }

            if (cueScaleY == 1.0f)
            {
                return vCueScale;
            }

            vCueScale = new Vector3(1.05f, cueScaleY, 1.05f);

            return vCueScale;
        }

        //
        // Create FreeBall Collision
        //
        private void CreateFreeBallCollision()
        {
            // Balls Count
            int vBallsCount = AGGameManager.Instant.ballsCount;
            float vBallRadius = AGGameManager.Instant.ballRadius;

            // Balls Create
            for (int vIndex = 0; vIndex < vBallsCount; vIndex++)
            {
                CueController.FreeBallCollisionUnit vUnit = new CueController.FreeBallCollisionUnit();
                vUnit.in_game = true;
                vUnit.collision = false;
                vUnit.pos = Vector3.zero;
                vUnit.radius = vBallRadius;

                this.fbColliList.Add(vUnit);
            }
        }
		
        //
        // CueTexture Set Position .. InputPos
        //
        private void SetCuePosition(Vector2 ballPos)
        {
            Vector2 vSpinOffset = Vector2.zero;

            // Cue Post Offset - Spin
            double x = GameManager.Instant.GetCurrentCueSpinUIX();
            // The cue sits back along its own right axis by 0.05 plus the shot offset.
            // cueShotOffset is zero or negative and grows with power, so the cue pulls back
            // further as power rises. Spin shifts the cue sideways. With no power and spin 1 the
            // shift is 0.05 back and 0.035 sideways.
            vSpinOffset = objCue.transform.right * (CUE_RENDER_2DOFFSET + (float)this.cueShotOffset) + 
                -objCue.transform.up * CUE_RENDER_MAXSPIN_2DOFFSET * (float)x;
            objCue.transform.position = ballPos + vSpinOffset;
            objCue.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, (float)currCueAngle));

            // Cue in Hand
            if (objFreeBallHandMark.activeSelf == true)
            {
                // The hand mark sits 0.02 right of and 0.003 below the cue ball, and it moves with
                // the ball.
                Vector2 vInHandPos = ballPos + new Vector2(0.02f, -0.003f);
                objFreeBallHandMark.transform.position = vInHandPos;
            }

            // Masse Cue Posision & Rotation & Scale
            double masseAngle = GameManager.Instant.GetCurrentCueMasseAngle();
            // Masse angles run negative, and above -83 the masse cue is shown. After adding 90 the
            // angle maps to a ratio over 45..85. For -45 the ratio is 0 and the first segment
            // stays at 256 wide. For -5 the ratio is 1, the width is 56, segment 2 sits at x =
            // -190 + 200·190/256 ≈ -41.6 and segment 3 at x = -56. Between -83 and -45 the ratio
            // is negative, so the first segment grows beyond 256.
            if( masseAngle > -83.0) 
            {
                objMasseCue.transform.position = ballPos + vSpinOffset * 0.3f;
                objMasseCue.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, (float)currCueAngle));

                masseAngle = masseAngle + 90;
                float ratio = ((float)masseAngle - 45) / 40.0f ; // 45 ~ 85
                float size = MASSE_CUE1_WIDTH - 200 * ratio;
                uiMasseCueTexture1.width = (int)size;

                Vector3 posm = uiMasseCueTexture2.gameObject.transform.localPosition;
                posm.x = MASSE_CUE2_POSX + (MASSE_CUE1_WIDTH - size) * (Mathf.Abs(MASSE_CUE2_POSX) / MASSE_CUE1_WIDTH);
                uiMasseCueTexture2.gameObject.transform.localPosition = posm;

                posm = uiMasseCueTexture3.gameObject.transform.localPosition;
                posm.x = MASSE_CUE3_POSX + (MASSE_CUE1_WIDTH - size);
                uiMasseCueTexture3.gameObject.transform.localPosition = posm;
            }
        }
		
        //
        // 각도 구하기 ... Left + , Right - 각도기준
        //
        private float GetSignAngle(UnityEngine.Vector2 v1, UnityEngine.Vector2 v2)
        {
            // The 2D cross product gives the turn direction: positive is counterclockwise. (1,0)
            // to (0,1) gives +90 and (1,0) to (0,-1) gives -90. Mathf.Sign of zero is 1, so
            // exactly opposite vectors give +180.
            float signAngle = Mathf.Sign(v1.x * v2.y - v1.y * v2.x);

            return Vector2.Angle(v1, v2) * signAngle;
        }



        //
        // Set Ball to FreeCueBall A
        // 
        private void FreeCueBallCollision(Vector3 unityPos)
        {
            // check inhand ball
            BallsType vBallType = GameManager.Instant.GetBallsType();
            // A negative or out-of-range index, such as the -1 that FreeBallTouchUp leaves, ends
            // the hold here and places nothing.
            if (this.ballInHandIndex < 0 || this.ballInHandIndex >= vBallType.nr)
            {
                this.freeCueBallMove = false;
                this.ballInHandIndex = -1;
                return;
            }

            Vector3 v3Pos = unityPos;
            if (fbColliList.Count == 0)
            {
                this.CreateFreeBallCollision();
            }
			
            // The ball radius is scaled by the game mode's ball scale and then used to shrink the
            // allowed placement area.
            double vBallRadius = 0.028574999421834946 * MatchHelper.GetGameModeBallScale();
            VRect vFreeBallArea = GameManager.Instant.GetFreeBallArea(vBallRadius);
			
            // A break shot uses the smaller break area in place of the free-ball area, and the
            // break area marker is shown.
            if (MatchHelper.isBreakCueBall() == true)
            {
                // break shot check
                vFreeBallArea = GameManager.Instant.GetBreakBallArea(vBallRadius);
                // display area
                this.objBreakBallAreaMark.SetActive(true);
            }

            // Insert Collision
            for (int Index = 0; Index < fbColliList.Count; Index++)
            {
                // Each unit is refreshed from the live ball, so balls that are off the table are
                // skipped by the overlap test below.
                this.fbColliList[Index].collision = false;
                this.fbColliList[Index].in_game = GameManager.Instant.GetBall(Index).in_game;
                this.fbColliList[Index].pos = AGGameManager.Instant.GetUnityBallPosition(Index);
            }
			
            // Free Area
            Vect vPos = BPCoordinateConverter.UnityToFooAreaInPosition(v3Pos, vFreeBallArea);
            v3Pos = BPCoordinateConverter.FooToUnityPosition(vPos);
			
            // Two balls count as overlapping within 2.05 radii, slightly more than touching, so a
            // placed ball keeps a small gap.
            float vCollisionDistance = fbColliList[0].radius * 2.05f;
            Vector3 vDeltaDir = Vector3.zero;

            int indexG = 0;
            int currBallIndex = this.ballInHandIndex;

            bool bRetryTry = true;
            // Each pass scans the balls in index order, skipping the held ball, and moves the held
            // ball out of the first in-game ball it overlaps. The scan then starts again from
            // index 0. The loop ends when a full pass finds no overlap, or after 100 pushes.
            while (bRetryTry == true)
            {
                bRetryTry = false;

                for (int NotCollideIndex = 0; NotCollideIndex < fbColliList.Count; NotCollideIndex++)
                {
                    if (NotCollideIndex == currBallIndex)
                    {
                        continue;
                    }
					
                    float vDistance = Vector3.Distance(v3Pos, fbColliList[NotCollideIndex].pos);
                    if (vDistance > vCollisionDistance)
                    {
                        continue;
                    }

                    if (fbColliList[NotCollideIndex].in_game == false)
                    {
                        continue;
                    }
					
                    fbColliList[NotCollideIndex].collision = true;

                    // Updated로 vDeltaDir를 찾는다.
                    if (vDeltaDir == Vector3.zero)
                    {
                        // The push direction is fixed at the first overlap and reused for later
                        // ones, so the held ball keeps sliding the same way through a cluster
                        // instead of bouncing back and forth.
                        vDeltaDir = v3Pos - fbColliList[NotCollideIndex].pos;
                        vDeltaDir.Normalize();
                    }
                    
                    // CollideTo v2Pos to ResetPos
                    v3Pos = fbColliList[NotCollideIndex].pos + vDeltaDir * vCollisionDistance * 1.05f;
					
                    // Check UnityArea
                    if (BPCoordinateConverter.isUnityToFooAreaIn(v3Pos, vFreeBallArea) == false)
                    {
                        // When the push leaves the allowed area, the direction flips and the ball
                        // goes to the opposite side at exactly the overlap distance. Later pushes
                        // keep the flipped direction.
                        vDeltaDir = -vDeltaDir;
                        v3Pos = fbColliList[NotCollideIndex].pos + vDeltaDir * vCollisionDistance;
                    }
					
                    // Infinity Loop Break
                    if (++indexG < 100)
                    {
                        bRetryTry = true;
                    }
                    break;
                }
            }

            // CurrCueBallIndex
            Vector3 v2Temp = v3Pos;
            // The result is clamped into the allowed area once more before it is written to the
            // ball, because a push can land outside it.
            Vect vTempPos = BPCoordinateConverter.UnityToFooAreaInPosition(v2Temp, vFreeBallArea);
            BallType CurrBall = null;

            CurrBall = GameManager.Instant.GetBall(currBallIndex);

            if (CurrBall != null)
            {
                // After 100 pushes no free spot was found, so the ball goes back to the cue ball's
                // starting centre instead of the last pushed spot.
                if (indexG >= 100)
                {
                    CurrBall.r = GameManager.Instant.GetInitCueBallCenter();
                }
                else
                {
                    CurrBall.r = vTempPos;
                }
            }


            // ExcerciseShotClip
            if (MatchHelper.isShotClipSave() == true &&
                MatchHelper.isExerciseMatch() == true)
            {
                // Moving a ball in an exercise match that records shot clips ends the clip's
                // replay mode, so the clip no longer matches the table.
                ShotClipManager.Instant.ClearShotReplayMode();
            }
        }

        //
        // Update FreeCueBall
        //
        private void FreeCueBallUpdate(float fElapsed)
        {
            // Cue don't Draw
            HideCue();
			
            this.objBreakBallAreaMark.SetActive(false);

            // X,Y Screen to Unity Position ... Z = 0.0f
            Vector3 PositionOnLayer = BPUIHelper.ScreenToWorldPosition(this.touchFreeCuePos);

            // Free Ball Collision
            FreeCueBallCollision(PositionOnLayer);
			
            // FreeBallMarkObject Visible
            this.objFreeBallMark.SetActive(true);

            // Current BallInHand To FreeBallMark Update
            int currBallIndex = this.ballInHandIndex;
            // The mark follows ballInHandIndex, the ball picked up by touch, which can differ from
            // the current cue ball in exercise free-ball mode.
            this.ui_curBallPos = BPUIHelper.BallToUIPosition(currBallIndex);
            this.objFreeBallMark.transform.position = this.ui_curBallPos;
        }

        //
        // update FreeCueBall Coordinate
        // Net
        private void NetSyncFreeCueBallUpdate(float fElapsed)
        {
            // Eases the current cue ball toward the position the other player last sent. Each step
            // moves a tenth of the remaining offset, so the motion slows geometrically.
            if (false == MatchHelper.isMyTurn())
            {
                #region isNetOpponentFreeBallMove
                if (false == this.otherPlayerFreeBallMove)
                {
                    return;
                }
				
                // Cue don't Draw
                HideCue();

                // Delta Divide
                double vDivideCount = 10.0d;
                // For example, 0.01 remaining moves 0.001 and leaves 0.009. Once both per-step
                // moves are at most 0.0002, meaning less than 0.002 remains on each axis, the ball
                // snaps to the received position and easing stops.
                double vDeltaSyncX = netSyncDeltaFreeBallPos.x / vDivideCount;
                double vDeltaSyncY = netSyncDeltaFreeBallPos.y / vDivideCount;

                // Current BallInHand
                int currBallIndex = MatchHelper.GetCurrCueBallIndex();
                BallType currBall = GameManager.Instant.GetBall(currBallIndex);
                currBall.r.x = currBall.r.x + vDeltaSyncX;
                currBall.r.y = currBall.r.y + vDeltaSyncY;

                // Check Equal
                float fUpdateFloor = 0.0002f;
                if (Mathf.Abs((float)vDeltaSyncX) <= fUpdateFloor &&
                    Mathf.Abs((float)vDeltaSyncY) <= fUpdateFloor)
                {
                    currBall.r.x = netSyncFreeBallPos.x;
                    currBall.r.y = netSyncFreeBallPos.y;
                    netSyncDeltaFreeBallPos.x = 0;
                    netSyncDeltaFreeBallPos.y = 0;
                    this.otherPlayerFreeBallMove = false;
                }
                else
                {
                    netSyncDeltaFreeBallPos.x = netSyncDeltaFreeBallPos.x - vDeltaSyncX;
                    netSyncDeltaFreeBallPos.y = netSyncDeltaFreeBallPos.y - vDeltaSyncY;
                }

                // FreeBallMarkObject Visible
                this.objFreeBallMark.SetActive(true);

                // Current BallInHand To FreeBallMark Update
                this.ui_curBallPos = BPUIHelper.BallToUIPosition(currBallIndex);
                this.objFreeBallMark.transform.position = this.ui_curBallPos;
                #endregion
            }
        }

        //
        // Send FreeCueBall Move Update
        // Net
        //
        private void SendNetFreeCueBallUpdate(float fElapsed)
        {
            if (MatchHelper.isMyTurn())
            {
                #region isMyFreeBallSend
                // Shares sendNetTimer with the angle messages. At most one ball-in-hand position
                // goes out per interval. The timer resets even in race matches, where nothing is
                // sent.
                this.sendNetTimer.UpdateFrame(fElapsed);
                if (this.sendNetTimer.isFinish())
                {
                    if (MatchHelper.isRaceMatch() == false &&
                        MatchHelper.isClubRaceMatch() == false)
                    {
                        // Current BallInHand
                        int currBallIndex = MatchHelper.GetCurrCueBallIndex();
                        BallType currBall = GameManager.Instant.GetBall(currBallIndex);
                        NetworkSession.Instant.On_rq_pvp_ball_inhand_b(currBall.r.x, currBall.r.y);
                    }
                    this.sendNetTimer.Reset();
                }
                #endregion
            }
        }

        //
        // Cue do not Draw
        //
        private void HideCue()
        {
            // Hides only the cue, the masse cue and the ten guide lines. The free-ball mark, hand
            // mark, break area and circle guides keep their state.
            this.objCue.SetActive(false);
            this.objMasseCue.SetActive(false);
            this.objCueLine.SetActive(false);
            this.objTargetNextLine.SetActive(false);
            this.objSourceNextLine.SetActive(false);
            this.objCollisionELine.SetActive(false);
            this.objCollisionDLine.SetActive(false);

            this.objCueWhiteLine.SetActive(false);
            this.objTargetNextWhiteLine.SetActive(false);
            this.objSourceNextWhiteLine.SetActive(false);
            this.objCollisionEWhiteLine.SetActive(false);
            this.objCollisionDWhiteLine.SetActive(false);
        }

        //
        //CueObject Target Angle Update
        //
        private void CueUpdateTargetAngle(float fElapsed)
        {
            // Each step moves the angle a fifth of the remaining delta on the local turn, or a
            // tenth when watching or during game replay. A remaining delta of 10 degrees turns by
            // 2, then 1.6, and so on. At 0.1 degrees or less the rest is applied at once.
            if (this.deltaTargetAngle != 0.0d)
            {
                float fUpdateFloor = 0.1f;
			
                if (Mathf.Abs((float)deltaTargetAngle) <= fUpdateFloor)
                {
                    this.currCueAngle = this.currCueAngle + deltaTargetAngle;
                    this.deltaTargetAngle = 0.0d;
                }
                else
                {
                    float fSpeedFactor = 5.0f;

                    #region SPROTS_BILLIARD
                    if (MatchHelper.isMyTurn() == false || MatchHelper.isGameReplay() == true)
                    {
                        fSpeedFactor = 10.0f;
                    } 
                    #endregion

                    this.currCueAngle = this.currCueAngle + deltaTargetAngle / fSpeedFactor;
                    this.deltaTargetAngle = this.deltaTargetAngle - deltaTargetAngle / fSpeedFactor;
                }

                // send to core
                GameManager.Instant.CueAngle(-this.currCueAngle);

                // Send Cue Angle
                this.sendCurrCueAngle = true;
            }

            // Called on every step, even when the angle did not change, so that the timer keeps
            // running and a pending flag is eventually sent.
            SendNetCueUpdateTargetAngle(fElapsed);
        }

        // Net
        private void SendNetCueUpdateTargetAngle(float fElapsed)
        {
            // Safety Check
            bool canSend = false;
            // Angles are sent on the local turn, or when the current player is an AI, so a local
            // AI's aiming is shared too.
            if (MatchHelper.isMyTurn() == true)
            {
                canSend = true;
            }
            else
            {
                Player currPlayer = MatchHelper.GetCurrTurnPlayer();
                if (currPlayer != null && currPlayer.aiPlayer)
                {
                    canSend = true;
                }
            }

            if (canSend == true)
            {
                // The timer ticks only while sending is allowed. A message goes out when the
                // interval has passed and the angle changed since the last send. Race matches skip
                // the message but still clear the flag.
                this.sendNetTimer.UpdateFrame(fElapsed);
                if (this.sendNetTimer.isFinish())
                {
                    // SendMessage
                    if (sendCurrCueAngle == true)
                    {
                        if (MatchHelper.isRaceMatch() == false && 
                            MatchHelper.isClubRaceMatch() == false)
                        {
                            NetworkSession.Instant.On_rq_pvp_cue_move_b(this.currCueAngle);
                        }

                        this.sendCurrCueAngle = false;
                    }
                    this.sendNetTimer.Reset();
                }
            }
        }
        //
        // Update CueAngle To Draw Line
        //
        private float GetDefaultSourceNextLinePixel()
        {
            // The base width of the two follow-on lines in pixels, before the angle and aim
            // factors scale it. A factor of 0.5 gives 36 pixels.
            return 72f;
        }

        private float GetDefaultTargetNextLinePixel()
        {
            return 72f;
        }

        //Cue Ray Draw lines
        private void CueUpdateDrawLine(float fElapsed)
        {
            // Hide FreeBallMark
            this.objFreeBallMark.SetActive(false);
			
            // Hide BreakBallAreaMark
            this.objBreakBallAreaMark.SetActive(false);
			
            //Masse Cue
            double masseAngle = GameManager.Instant.GetCurrentCueMasseAngle();
            // The masse cue replaces the normal cue above -83 degrees, matching the test in
            // SetCuePosition.
            if (masseAngle > -83.0)
            {
                this.objCue.SetActive(false);
                this.objMasseCue.SetActive(true);
            }
            else
            {
                this.objCue.SetActive(true);
                this.objMasseCue.SetActive(false);
            }

            objCueLine.SetActive(true);
            objCueWhiteLine.SetActive(true);

            Vector2 vRotationPos = Vector2.zero;
            // Lines are shifted 0.01 world units back along their own direction, so they start
            // just behind the ball centre.
            float vRotationOffset = 0.01f;

            // Line Scale ... ScreenEnd to CollisionLength
            float lineDistance = Vector2.Distance(ui_curBallPos, ui_firstCollisionPos);
            tempCalcPos.Set(lineDistance, 0f, 0f);
            objDummyCueLine.transform.position = tempCalcPos;
            // Writing the distance as a world x and reading back the local x gives the length in
            // the dummy's parent units, which is the unit of the texture width set below.
            float scaleX = Mathf.Abs(objDummyCueLine.transform.localPosition.x);

            // Cue First Collision Line . Length/CueLineImageWith
            float localLineScale = scaleX / CUE_LINE_IMAGEWIDTH;

            // Change Transparent Color
            if ((MatchHelper.isMyTurn() == true) ||
                (NetData.Instant.isMyObserver() == true) ||
                (MatchHelper.isGameReplay() == true))
            {
                this.uiCueTexture.color = Color.white;
                foreach (SpriteRenderer vSpriteRenderer in this.uiCueTexture.transform.GetComponentsInChildren<SpriteRenderer>(true))
                {
                    vSpriteRenderer.color = Color.white;
                }

                this.uiMasseCueTexture1.color = Color.white;
                this.uiMasseCueTexture2.color = Color.white;
                this.uiMasseCueTexture3.color = Color.white;

                this.uiCueLineTexture.color = Color.white;
                this.uiSourceNextLineTexture.color = Color.white;
                this.uiTargetNextLineTexture.color = Color.white;
                this.uiCollisionEnableTexture.color = Color.white;
                this.uiCollisionDisableTexture.color = Color.white;

                this.uiCueLineWhiteTexture.color = Color.white;
                this.uiTargetNextLineWhiteTexture.color = Color.white;
                this.uiSourceNextLineWhiteTexture.color = Color.white;
                this.uiCollisionEnableWhiteTexture.color = Color.white;
                this.uiCollisionDisableWhiteTexture.color = Color.white;
            }
            else
            {
                this.uiCueTexture.color = this.curAlphaColor;
                foreach (SpriteRenderer vSpriteRenderer in this.uiCueTexture.transform.GetComponentsInChildren<SpriteRenderer>(true))
                {
                    vSpriteRenderer.color = this.curAlphaColor;
                }

                this.uiMasseCueTexture1.color = this.curAlphaColor;
                this.uiMasseCueTexture2.color = this.curAlphaColor;
                this.uiMasseCueTexture3.color = this.curAlphaColor;

                this.uiCueLineTexture.color = this.lineAlphaColor;
                this.uiSourceNextLineTexture.color = this.lineAlphaColor;
                this.uiTargetNextLineTexture.color = this.lineAlphaColor;
                this.uiCollisionEnableTexture.color = this.lineAlphaColor;
                this.uiCollisionDisableTexture.color = this.lineAlphaColor;
                this.uiCueLineWhiteTexture.color = this.lineAlphaColor;
                this.uiTargetNextLineWhiteTexture.color = this.lineAlphaColor;
                this.uiSourceNextLineWhiteTexture.color = this.lineAlphaColor;
                this.uiCollisionEnableWhiteTexture.color = this.lineAlphaColor;
                this.uiCollisionDisableWhiteTexture.color = this.lineAlphaColor;
            }
            // Set Draw CueLine
            uiCueLineTexture.width = (int)scaleX + 8; 			// do not chage scale
            objCueLine.transform.position = this.ui_curBallPos;
            objCueLine.transform.localScale = firstLineScale;
            // The rotation is set before the offset is computed, so the offset uses this step's
            // direction.
            objCueLine.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, (float)currCueAngle));
            // Top Layer ... Offset
            vRotationPos = -objCueLine.transform.right * vRotationOffset;
            objCueLine.transform.position = ui_curBallPos + vRotationPos;
			
            // Set Draw CueLine
            uiCueLineWhiteTexture.width = (int)scaleX + 8; 			// do not chage scale
            objCueWhiteLine.transform.position = this.ui_curBallPos;
            objCueWhiteLine.transform.localScale = firstLineScale;
            objCueWhiteLine.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, (float)currCueAngle));
            // Top Layer ... Offset
            vRotationPos = -objCueWhiteLine.transform.right * vRotationOffset;
            objCueWhiteLine.transform.position = ui_curBallPos + vRotationPos;
			
            //===============================================
            //	when Player Turn
            //===============================================
            if (MatchHelper.isMyTurn())
            {
                // Not Use FreeBall
                if (false == this.isFreeCueBallMove())
                {
                    /////////////////////////////////////////////////////////////////////
                    // Ray Check First Collision
                    /////////////////////////////////////////////////////////////////////
                    CheckCueRayCollision();
                }
            }
            else
            {
                if (false == this.otherPlayerFreeBallMove)
                {
                    /////////////////////////////////////////////////////////////////////
                    // Ray Check First Collision
                    /////////////////////////////////////////////////////////////////////
                    CheckCueRayCollision();
                }
            }
			
            /////////////////////////////////////////////////////////////////////
            // Draw Second White Ball IMAGE exhibition
            /////////////////////////////////////////////////////////////////////
            if (enableBadCollision == true)
            {
                objCollisionELine.SetActive(false);
                objCollisionDLine.SetActive(true);

                objCollisionEWhiteLine.SetActive(false);
                objCollisionDWhiteLine.SetActive(true);

                // Collision Cycle Draw
                objCollisionDLine.transform.position = ui_firstCollisionPos;
                objCollisionDWhiteLine.transform.position = ui_firstCollisionPos;
            }
            else if (enableFirstCollision == true)
            {
                objCollisionELine.SetActive(true);
                objCollisionDLine.SetActive(false);

                objCollisionEWhiteLine.SetActive(true);
                objCollisionDWhiteLine.SetActive(false);

                // Collision Cycle Draw
                objCollisionELine.transform.position = ui_firstCollisionPos;
                objCollisionEWhiteLine.transform.position = ui_firstCollisionPos;
            }
            else
            {
                objCollisionELine.SetActive(false);
                objCollisionDLine.SetActive(false);

                objCollisionEWhiteLine.SetActive(false);
                objCollisionDWhiteLine.SetActive(false);
            }
			
            /////////////////////////////////////////////////////////////////////
            // Draw Second Ball
            /////////////////////////////////////////////////////////////////////
            if (enableSecondCollision == true)
            {
                // Enable SourceLineImage
                objSourceNextLine.SetActive(true);
                objSourceNextWhiteLine.SetActive(true);
				
                // FirstBall Angles
                Vector2 vFirstBallRay = ui_firstCollisionFowardPos - ui_firstCollisionPos;
                vFirstBallRay.Normalize();
                ui_firstBallAngle = GetSignAngle(Vector2.right, vFirstBallRay);
				
                objSourceNextLine.transform.position = ui_firstCollisionPos;
                objSourceNextLine.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, ui_firstBallAngle));

                // Offset
                vRotationPos = -objSourceNextLine.transform.right * vRotationOffset;
                objSourceNextLine.transform.position = ui_firstCollisionPos + vRotationPos;

                // White
                objSourceNextWhiteLine.transform.position = ui_firstCollisionPos;
                objSourceNextWhiteLine.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, ui_firstBallAngle));
                // Top Layer ... Offset
                vRotationPos = -objSourceNextWhiteLine.transform.right * (vRotationOffset * 1.3f);
                objSourceNextWhiteLine.transform.position = ui_firstCollisionPos + vRotationPos;


                // Enable TargetLineImage
                objTargetNextLine.SetActive(true);
                objTargetNextWhiteLine.SetActive(true);

                Vector2 vSecondBallRay = ui_secondBallFowardPos - ui_secondBallPos;
                vSecondBallRay.Normalize();
                ui_secondBallAngle = GetSignAngle(Vector2.right, vSecondBallRay);
				
                objTargetNextLine.transform.position = ui_secondBallPos;
                objTargetNextLine.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, ui_secondBallAngle));
                // Top Layer ... Offset
                vRotationPos = -objTargetNextLine.transform.right * vRotationOffset;
                objTargetNextLine.transform.position = ui_secondBallPos + vRotationPos;


                // White
                objTargetNextWhiteLine.transform.position = ui_secondBallPos;
                objTargetNextWhiteLine.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, ui_secondBallAngle));
                // Top Layer ... Offset
                vRotationPos = -objTargetNextWhiteLine.transform.right * vRotationOffset;
                objTargetNextWhiteLine.transform.position = ui_secondBallPos + vRotationPos;

                /////////////////////////////////////////////////////////////////
                // Replay Mode PreventUpdate
                /////////////////////////////////////////////////////////////////
                if (MatchHelper.isVideoReplay() == false)
                {
                    // +Update FirstCollisionVector
                    Vect vFirstCollisionVector = BPCoordinateConverter.UnityToFooVector(objTargetNextWhiteLine.transform.right);
                    GameManager.Instant.SetWhiteBallFCV(vFirstCollisionVector);
                }

                /////////////////////////////////////////////////////////////////
                // AngleRecommend
                /////////////////////////////////////////////////////////////////
                Vector2 firstLineV = (Vector2)objCueLine.transform.right;
                // Vector2.Angle returns 0 to 180 degrees. A 30 degree cut gives line factors of
                // 0.333 for the cue ball and 0.667 for the object ball. Above 90 degrees the angle
                // becomes 360 minus the angle, so 120 becomes 240, which gives a cue ball factor
                // of 2.67 and an object ball factor of 0.02 after the floor.
                float vOriginAngle = Vector2.Angle(vSecondBallRay, firstLineV);
                if (vOriginAngle > 90)
                {
                    vOriginAngle = 360 - vOriginAngle;
                }

                float vSourceNextLen = vOriginAngle / 90f;
                float vTargetNextLen = (90 - vOriginAngle) / 90f;

                // 3Cushion
                if (GlobalGameData.Instant.gameMode == GameMode.Mode3Cushion)
                {
                    // 3Cushion min 20%
                    vSourceNextLen = vSourceNextLen * 0.8f + 0.2f;
                    vTargetNextLen = vTargetNextLen * 0.8f + 0.2f;
                }

                // A 0.02 floor keeps each line at least 1 pixel wide (72 × 0.02 = 1.44, truncated
                // to 1) instead of zero or negative.
                if (vSourceNextLen < 0.02f)
                {
                    vSourceNextLen = 0.02f;
                }

                if (vTargetNextLen < 0.02f)
                {
                    vTargetNextLen = 0.02f;
                }

                // Aim에 따른 조정치
                Player vPlayer = MatchHelper.GetCurrTurnPlayer();
                // aimRate stays 1 unless the network is active. In that case the aim stat comes
                // from the replay data or the current cue's stats, and PAM turns it into a
                // multiplier.
                float aimRate = 1f;
                if (vPlayer != null)
                {
                    if (NetworkSession.Instant.isActivated() == true)
                    {
                        int aim = 0;
                        if (MatchHelper.isVideoReplay() == true)
                        {
                            VideoReplay vReplay = MatchHelper.GetVideoReplay();
                            aim = MatchHelper.isMyTurn() == true ?
                                vReplay.replayShotData.player1CueStatAim : vReplay.replayShotData.player2CueStatAim;
                        }
                        else
                        {
                            CueInfo ci = MatchHelper.GetCurrPlayerCueInfo();
                            aim = ci.CurrStats[StatKindIndex.Aim];
                        }
                        aimRate = PAM.Instant.GetAbilityAimRate(PAM.Instant.GetAimRate(), aim, MatchHelper.GetCurrTunrPlayer_CharAim());
                    }
                }

                // In 8-ball the aim rate lengthens or shortens the object-ball line. In other
                // modes it changes the cue-ball line.
                if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
                {
                    vTargetNextLen *= aimRate;
                }
                else
                {
                    vSourceNextLen *= aimRate;
                }

                // Set Recommend Angle
                // SourceNextLine Width
                // modified angle value. current Angle To Recommend Angle
                uiSourceNextLineTexture.width = (int)(GetDefaultSourceNextLinePixel() * vSourceNextLen);
                uiSourceNextLineWhiteTexture.width = (int)(GetDefaultSourceNextLinePixel() * vSourceNextLen);

                // TargetNextLine Width
                // modified angle value. current Angle To Recommend Angle
                uiTargetNextLineTexture.width = (int)(GetDefaultTargetNextLinePixel() * vTargetNextLen);
                uiTargetNextLineWhiteTexture.width = (int)(GetDefaultTargetNextLinePixel() * vTargetNextLen);

                bool bEnable = true;
                // Outside exercise, an 8-ball table with lines turned off hides both follow-on
                // lines even though their widths were computed.
                if (MatchHelper.isExerciseMatch() == false && 
                    GlobalGameData.Instant.gameMode == GameMode.Mode8Ball && 
                    AGGameManager.Instant.isTableNoLine() == true)
                {
                    bEnable = false;
                }

                objSourceNextLine.SetActive(bEnable);
                objSourceNextWhiteLine.SetActive(bEnable);

                objTargetNextLine.SetActive(bEnable);
                objTargetNextWhiteLine.SetActive(bEnable);
            }
            else
            {
                /////////////////////////////////////////////////////////////////
                // Setting InitialValue ... CurrBall
                /////////////////////////////////////////////////////////////////
                if (MatchHelper.isVideoReplay() == false)
                {
                    // Without a second collision GameManager gets no direction, and the follow-on
                    // lines are hidden.
                    GameManager.Instant.SetWhiteBallFCV(Vect.vec_null);
                }

                // 자동추천 라인 삭제
                objSourceNextLine.SetActive(false);
                objTargetNextLine.SetActive(false);
                objSourceNextWhiteLine.SetActive(false);
                objTargetNextWhiteLine.SetActive(false);
            }
        } // Draw Lines
	
        // Cue Power Control
        private void CuePowerUpdate(float fElapsed) 
        {
            // On the local turn outside game replay, any delta below 0.02, including every
            // decrease, is applied at once. A larger increase applies a third per step: 0.3
            // becomes 0.1, then about 0.067, until the remainder drops below 0.02.
            if (MatchHelper.isGameReplay() == false && MatchHelper.isMyTurn() == true)
            {
                #region isMyTurn
                // Safty
                if (this.deltaCuePower < 0.02f)
                {
                    // Clear
                    this.cuePower += this.deltaCuePower;
                    this.deltaCuePower = 0;
                }
                else
                {
                    // Smooth
                    double fSmoothValue = 3.0f;
                    double s = this.deltaCuePower / fSmoothValue;
                    this.cuePower += s;
                    this.deltaCuePower = this.deltaCuePower - s;
                }
                #endregion
            }
            else
            {
                #region isOtherPlayTurn
                // Time Smooth
                if (this.cuePowerSyncCount > 0)
                {
                    // On other turns NetSyncCuePower set a fixed increment. It is added once per
                    // step until the count runs out, so the power reaches the received value in 10
                    // steps.
                    this.cuePowerSyncCount--;
                    this.cuePower += this.deltaCuePower;
                } 
                #endregion
            }
			
            // Cue Move Pixel Get
            const double physicalLine = 480f;
            double fWidthRatio = Screen.width/1280f;
            Vector2 v1 = BPUIHelper.ScreenToUIPosition(new Vector2(0, 0));
            Vector2 v2 = BPUIHelper.ScreenToUIPosition(new Vector2((float)(physicalLine * fWidthRatio * this.cuePower), 0));
            v2 = v2 - v1;
            v2.y = 0;

            // Physical Unit Distance = cueShotOffset
            this.cueShotOffset = -Mathf.Abs(v2.x);
        }
		
        //Cue  Locate Cue&Line Position&Rotate
        private void CueUpdate(float fElapsed) 
        {
            // The cue is placed on the current cue ball on every visible step. Only the lines are
            // skipped while a ball is held.
            int currBallIndex = MatchHelper.GetCurrCueBallIndex();
            ui_curBallPos = BPUIHelper.BallToUIPosition(currBallIndex);
            SetCuePosition(ui_curBallPos);

            bool bDraw = true;
            if (this.isFreeCueBallMove() == true || this.otherPlayerFreeBallMove == true)
            {
                bDraw = false;
            }

            if (bDraw == true)
            {
                CueUpdateDrawLine(fElapsed);
            }
        }

        public void AddDeltaTargetAngle(double deltaAngle)
        {
            // Drags accumulate here, and CueUpdateTargetAngle drains the total gradually, so
            // several quick drags add up.
            this.deltaTargetAngle = this.deltaTargetAngle + deltaAngle;
        }

        // Net
        public void NetSyncCueAngle(double angle)
        {
            // Replaces any pending turn with the gap to the received angle. With the cue at 10 and
            // 40 received, 30 degrees are eased in.
            this.deltaTargetAngle = angle - this.currCueAngle;
        }

        public void AICueAngle(double angle)
        {
            // Same as NetSyncCueAngle: the AI's chosen angle becomes the easing target.
            this.deltaTargetAngle = angle - this.currCueAngle;
        }

        //
        // Net
        //
        public void NetSyncFreeBallPos(double x, double y)
        {
            // Update DeltaSyncData
            int currBallIndex = MatchHelper.GetCurrCueBallIndex();
            BallType currBall = GameManager.Instant.GetBall(currBallIndex);

            this.netSyncDeltaFreeBallPos.x = x - currBall.r.x;
            this.netSyncDeltaFreeBallPos.y = y - currBall.r.y;

            this.netSyncFreeBallPos.x = x;
            this.netSyncFreeBallPos.y = y;

            this.otherPlayerFreeBallMove = true;
        }

        //
        // Net
        //
        public void NetSyncFreeBallPosFinish()
        {
            // Ends a remote placement at once: the ball jumps to the last received position, and
            // the eased offset is dropped.
            if (false == MatchHelper.isMyTurn())
            {
                if (false == this.otherPlayerFreeBallMove)
                {
                    return;
                }

                // Prev Smooth double count
                double fPrevSmooth = 10.0d;
                double vDeltaSyncX = this.netSyncDeltaFreeBallPos.x / fPrevSmooth;
                double vDeltaSyncY = this.netSyncDeltaFreeBallPos.y / fPrevSmooth;

                // Current BallInHand
                int currBallIndex = MatchHelper.GetCurrCueBallIndex();
                BallType currBall = GameManager.Instant.GetBall(currBallIndex);
                currBall.r.x = this.netSyncFreeBallPos.x;
                currBall.r.y = this.netSyncFreeBallPos.y;

                this.netSyncDeltaFreeBallPos.x = 0;
                this.netSyncDeltaFreeBallPos.y = 0;

                this.otherPlayerFreeBallMove = false;
            }
        }

        // Check MouseStataus
        private void CheckMouseStatus()
        {
            // when RMouseButton click out FreeBall
            if (Input.GetMouseButtonDown(1))
            {
                Vector3 unityWorld = BPUIHelper.ScreenToWorldPosition(Input.mousePosition);
                Vect screenPos = BPCoordinateConverter.UnityToFooPosition(unityWorld);

                int currBallIndex = MatchHelper.GetCurrCueBallIndex();
                BallType currBall = GameManager.Instant.GetBall(currBallIndex);
                currBall.r = screenPos;
            }
        }

        // Cue Move
        private void CheckTouchStatus()
        {
        }

        public void CueTouchClick(Vector2 touchPos)
        {
            // A tap aims only on the local turn, outside break and free-ball placement, and only
            // while the cue is Idle.
            if (MatchHelper.isMyTurn() == false)
            {
                return;
            }

            if (MatchHelper.isBreakCueBall() == true || MatchHelper.isFreeCueBall() == true)
            {
                return;
            }

            // ONLY Cue Idle State
            if (this.cueState != CueState.Idle)
            {
                return;
            }

            //
            // 가까운 공을 향해 Aim이동
            //
            if (this.IsSupportCueAngleChangeToBallByTouch == true)
            {
                // The same point is passed as both start and end, so the tapped ball must be
                // within exact touch range of that point.
                this.CheckMoveAngleToTouchBallCenter(touchPos, touchPos);
            }
        }

        private void CueDrawActiveCheck(CueState state)
        {
            // Only Out hides anything here, and that includes the free-ball mark. In and Idle
            // leave visibility to FixedUpdate.
            switch (state)
            {
                case CueState.In:
                case CueState.Idle:
                    {
                    } break;
                case CueState.Out:
                    {
                        this.objCue.SetActive(false);
                        this.objMasseCue.SetActive(false);
                        this.objCueLine.SetActive(false);
                        this.objTargetNextLine.SetActive(false);
                        this.objSourceNextLine.SetActive(false);
                        this.objCollisionELine.SetActive(false);
                        this.objCollisionDLine.SetActive(false);

                        this.objCueWhiteLine.SetActive(false);
                        this.objTargetNextWhiteLine.SetActive(false);
                        this.objSourceNextWhiteLine.SetActive(false);
                        this.objCollisionEWhiteLine.SetActive(false);
                        this.objCollisionDWhiteLine.SetActive(false);

                        this.objFreeBallMark.SetActive(false);
                    } break;
            }
        }


        // Touch Cue DragBall Move
        private bool CheckUpdateBallInHandNearTouchPos(int ballid, Vector2 touchPos, bool exactmode)
        {
            // On a hit the hold starts from the touch point. The ball's screen position is kept as
            // the previous point, and the circle guides stop while the ball is moved.
            if (this.CheckUpdateBallNearTouchPos(ballid, touchPos, exactmode) == true)
            {
                this.touchPrevFreeCuePos = BPUIHelper.BallToScreenPosition(ballid);
                this.touchFreeCuePos = touchPos;

                this.freeCueBallMove = true;
                this.ballInHandIndex = ballid;
				
                // Line Hide
                if (this.compCircleLine != null)
                {
                    this.compCircleLine.RunCircleLine(false);
                }

                if (this.compExtraCircleLine != null)
                {
                    this.compExtraCircleLine.RunCircleLine(false);
                }
				
                return true;
            }
			
            return false;
        }

        //
        //Cue Set DeltaAngle to White Touch
        //
        private void CheckMoveAngleToTouchBallCenter(Vector2 touchStartPos, Vector2 touchEndPos)
        {
            Player vCurrPlayer = MatchHelper.GetCurrTurnPlayer();
            if (vCurrPlayer == null)
            {
                return;
            }

            // The first ball in index order that is under both points is used. The aiming ball is
            // the player's cushion ball in three-cushion and four-ball, and ball 0 in 8-ball.
            for (int vIndex = 0; vIndex < AGGameManager.Instant.ballsCount; vIndex++)
            {
                if (this.CheckUpdateBallNearTouchPos(vIndex, touchEndPos, true) == true)
                {
                    if (this.CheckUpdateBallNearTouchPos(vIndex, touchStartPos, true) == true)
                    {
                        BallType vWhiteBall = null;
                        BallType vTargetBall = GameManager.Instant.GetBall(vIndex);

                        if (GlobalGameData.Instant.gameMode == GameMode.Mode3Cushion ||
                            GlobalGameData.Instant.gameMode == GameMode.Mode4Ball)
                        {
                            vWhiteBall = GameManager.Instant.GetBall((int)vCurrPlayer.cushionBall);
                        }
                        else if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
                        {
                            vWhiteBall = GameManager.Instant.GetBall(0);
                        }

                        Vect vTempNorthPos = new Vect(0, 1, 0);
                        // The target angle is measured at the aiming ball, from straight up in
                        // table coordinates to the tapped ball.
                        double targetAngle = Vect.ComputeAngleBAC(vWhiteBall.r, vWhiteBall.r + vTempNorthPos, vTargetBall.r);
                        double deltaAngle = targetAngle - this.currCueAngle;
                        bool bTouchBallCenterEnable = false;
                        // The cue snaps when the turn exceeds 90 degrees. Otherwise it snaps only
                        // when the current aim line passes the tapped ball by more than
                        // BallPoolDef.BALL_CUSHION3_D(), so a tap on a ball already in line leaves
                        // the aim as it is.
                        if (Mathf.Abs((float)deltaAngle) > 90f)
                        {
                            bTouchBallCenterEnable = true;
                        }
                        else
                        {
                            // 1 ball cross cue , enable
                            float distance = (float)(Vect.Distance(vWhiteBall.r, vTargetBall.r));
                            // 0.0174533 converts degrees to radians. 2·d·sin(Δ/2) is the chord
                            // between the two aim lines at the target's distance. At d = 0.5 and Δ
                            // = 10 degrees it is about 0.087.
                            float sinV = Mathf.Abs(distance * Mathf.Sin((float)(deltaAngle * 0.01745329238474369) / 2) * 2);
                            if (sinV > BallPoolDef.BALL_CUSHION3_D())
                            {
                                bTouchBallCenterEnable = true;
                            }
                        }
                        if (bTouchBallCenterEnable == true)
                        {
                            SetCueAngle(targetAngle);
                        }
                        break;
                    }
                }
            }
        }

        // mutiscreen....
        private bool CheckUpdateBallNearTouchPos(int ballid, Vector2 touchPos, bool exactmode)
        {
            BallType vBallType = GameManager.Instant.GetBall(ballid);
            // Balls that are off the table or pocketed can never be picked up or aimed at.
            if (vBallType == null || vBallType.in_game == false || vBallType.in_hole != 0)
            {
                return false;
            }

            Vector2 xyPos = BPUIHelper.BallToScreenPosition(ballid);

            //BallScale
            double collisionTypes;

            // The exact mode radius scales with screen width and BALL_CUSHION3_D. The loose mode
            // is 60 plus the width ratio, so a 1920-wide screen gives 61.5 pixels.
            if (exactmode == true)
            {
                collisionTypes = 0.5 * (Screen.width/1280f * (768.0000305175781 / (0.8760000208858401 /BallPoolDef.BALL_CUSHION3_D())));
            }
            else
            {
                collisionTypes = 60 + Screen.width/1280f;
            }

            float distance = Vector2.Distance(touchPos, xyPos);
            return (distance < collisionTypes);
        }

        // ClickUp
        private void FreeBallTouchUp()
        {
            // When a hold ends, the final position is sent once so the other side can settle its
            // easing. Exercise and race matches send nothing. The hold is cleared whether or not a
            // ball was held.
            if (this.freeCueBallMove == true)
            {
                // Net
                if (MatchHelper.isExerciseMatch() == false &&
                    MatchHelper.isRaceMatch() == false &&
                    MatchHelper.isClubRaceMatch() == false)
                {
                    // Current BallInHand
                    int currBallIndex = MatchHelper.GetCurrCueBallIndex();
                    BallType currBall = GameManager.Instant.GetBall(currBallIndex);
                    NetworkSession.Instant.On_rq_pvp_ball_inhand_b(currBall.r.x, currBall.r.y);
                }
            }

            // free
            this.freeCueBallMove = false;
            this.ballInHandIndex = -1;
        }

        // cue touch press
        // Add NGUI event manager
        public void CueTouchPress(bool pressed, Vector2 touchPos)
        {
            // free
            if (pressed == false)
            {
                // The drag flag is cleared on every release, before any checks, so isCueDrag
                // cannot stay true when input is blocked.
                this.cueDrag = false;
            }
			
            if (pressed == true)
            {
                #region POP_UI_FORCED_CLOSE
                // Any press closes the pause, chat and masse controls, even when this controller
                // then ignores the touch.
                if( PauseUI.Instant != null )
                {
                    PauseUI.Instant.Hide();
                }

                if( InGameChatUI.Instant != null )
                {
                    InGameChatUI.Instant.Hide();
                }

                if( CueMasseUI.Instant != null )
                {
                    CueMasseUI.Instant.HideControl();
                }
                #endregion
            }

            // Not Running
            if (MatchHelper.isUIInputPossible() == false)
            {
                return;
            }
			
            // not my turn
            if (MatchHelper.isMyTurn() == false)
            {
                return;
            }
            // Any accepted touch on the local turn hides the hand mark.
            this.objFreeBallHandMark.SetActive(false);

            this.IsSupportFreeBallInExcerciseMatch = AGGameManager.Instant.isExerciseFreeball();
			
            if (pressed == true && this.cueState == CueState.Idle)
            {
                // During break or free-ball placement only the current cue ball can be picked up,
                // using the looser touch radius.
                if (MatchHelper.isBreakCueBall() == true || MatchHelper.isFreeCueBall() == true)
                {
                    // 흰공 고는거
                    CheckUpdateBallInHandNearTouchPos(MatchHelper.GetCurrCueBallIndex(), touchPos, false);
                }
                else if (this.IsSupportFreeBallInExcerciseMatch == true &&
                    MatchHelper.isExerciseMatch() == true && MatchHelper.isMissionStage() == false)
                {
                    // 연습모드에서 자유롭게 공들이 움직임
                    // Up FreeBall Drag
                    for (int vIndex = 0; vIndex < AGGameManager.Instant.ballsCount; vIndex++)
                    {
                        if (CheckUpdateBallInHandNearTouchPos(vIndex, touchPos, true) == true)
                        {
                            break;
                        }
                    }
                }
            }
            else
            {
                // This also runs for a press when the cue is not Idle, so such a press ends any
                // hold.
                this.FreeBallTouchUp();
            }

            if (pressed == false && this.cueState == CueState.Idle)
            {
                if (MatchHelper.isRaceMatch() == false &&
                    MatchHelper.isClubRaceMatch() == false)
                {
                    // A release while Idle sends the final angle at once, without waiting for the
                    // throttle timer.
                    NetworkSession.Instant.On_rq_pvp_cue_move_b(this.currCueAngle);
                }
            }
        }

        public void CueTouchStart(Vector2 touchPos)
        {
            if (MatchHelper.isUIInputPossible() == false)
            {
                return;
            }

            if (MatchHelper.isMyTurn() == false)
            {
                return;
            }

            if (this.cueState != CueState.Idle)
            {
                return;
            }

            if (GameManager.Instant.IsReplaying == true)
            {
                return;
            }

            if (this.isFreeCueBallMove() == true)
            {
                // Drag - Hild Free Ball
                return;
            }
            else
            {
                // The drag baseline is the camera's last event position, not the touchPos
                // argument. CueTouchDrag measures against the same source.
                this.touchPrevPos = UICamera.lastEventPosition;
            }
        }

        public void CueTouchDrag(Vector2 touchPos)
        {
            // Cue Drag
            this.cueDrag = true;

            // from TouchBegin Filter
            if (MatchHelper.isUIInputPossible() == false)
            {
                return;
            }

            // Return .... have display view
            if (MatchHelper.isMyTurn() == false)
            {
                return;
            }

            // Check Idle
            if (this.cueState != CueState.Idle)
            {
                return;
            }

            // Only Replay
            if (GameManager.Instant.IsReplaying == true)
            {
                return;
            }

            if (this.isFreeCueBallMove() == true)
            {
                // free ball drag
                // Drag - Hild Free Ball ! It's a PHYSICAL BALL !
                this.touchPrevFreeCuePos = this.touchFreeCuePos;
                this.touchFreeCuePos = touchPos;
                return;
            }

            // Get BallHide .... CueRotate
            Vector2 cueBallPos = BPUIHelper.BallToScreenPosition(MatchHelper.GetCurrCueBallIndex());

            // PrevTouchpos relate to cue
            // touchPosition --- unityCoordinate <<abs
            Vector2 v1 = this.touchPrevPos - cueBallPos;

            // curTouchDownpos relate to cue
            Vector2 v2 = UICamera.lastEventPosition - cueBallPos;
				
            // The turn is the signed angle between the previous and current touch, both measured
            // from the cue ball's screen position. Dragging around the ball rotates the cue.
            float signAngle = GetSignAngle(v1, v2);
            float signAngleAbs = Mathf.Abs(signAngle);
            bool acceleExecute = false;

            // Default Scale
            float spinAccelerFactor = 1.0f;
            float acceleFactor = 1.0f;

            // AccelParam
            float p1 = 0.3f;  // x1~x2
            float p2 = 0.5f;  // x2~x3
            float p3 = 2.0f;  // Accel Check

            // Small moves are damped and large ones pass through. With an accel value of 1 on a
            // 1280x720 screen, 0.2 degrees gives a factor of 1.44 and a divisor of 4.47, so 0.045
            // degrees is applied. 1 degree applies about 0.63. Moves of 2 degrees or more are
            // applied in full.
            if (signAngleAbs < p1)
            {
                // x < 0.3
                acceleFactor = Mathf.Pow(signAngleAbs + 1.0f, 2.0f);
                acceleExecute = true;
            }
            else if (signAngleAbs < p2)
            {
                // x < 0.5
                acceleFactor = Mathf.Pow(signAngleAbs + 1.2f, 2.0f);

                // Accel On
                acceleExecute = true;
            }
            else if (signAngleAbs < p3)
            {
                // x < 2.0 .. Powing Y
                float powY = 2.0f + (signAngleAbs - p2) / (p3 - p2);
                acceleFactor = Mathf.Pow(signAngleAbs + 1.5f, powY);

                // Accelerator On 800% OverOk
                acceleExecute = true;
            }

            // Accel Execute
            if (acceleExecute == true)
            {
                // Get Adjust Value
                acceleFactor = acceleFactor * PAM.Instant.GetCueControlAccelValue();

                // For Tablet
                // 1280 x 720 => 1.33 , 2048 x 1536 => 1.45 so...
                // 1280 x 720 => 1.78 , 2048 x 1024 => 2.00 , 2048 x 1152 = > 1.80 so...
                float screenFactor = (1280.0f / Screen.width + 720f / Screen.height) / 2f;

                // the other Factor
                spinAccelerFactor = 1.0f + (5.0f / acceleFactor) / screenFactor;
            }

            // Factor Query
            signAngle = signAngle / spinAccelerFactor;

            this.deltaTargetAngle = this.deltaTargetAngle + signAngle * CueController.CUE_ROTATE_MOUSESCALE;

            // Back
            this.touchPrevPos = UICamera.lastEventPosition;

            #region TUTORIAL
            if (this.tutorialData != null && MatchHelper.GetTutorialStep() == MatchTutorialStep.CueRotate)
            {
                // Add Rotate Angle
                this.tutorialData.tutorialDeltaAngle += signAngleAbs;
                if (this.tutorialData.tutorialDeltaAngle >= 50f)
                {
                    MatchHelper.IncTutorialStep();
                    objTutorialArrow.SetActive(false);
                    TutorialManager.Instant.HideMessageTop();
                }
            } 
            #endregion
        }

        //
        // Cue Power Control
        //
        public void CuePower(double power)
        {
            // CUE Power Change
            this.deltaCuePower = power - this.cuePower;

            // freeball hand mark off
            this.objFreeBallHandMark.SetActive(false);
        }

        //
        // Net CuePowerSync
        //
        public void NetSyncCuePower(double power)
        {
            // Clear Prev Smooth Count
            double prevSmooth = 10d;
            // A received power is split into 10 equal increments. From 0.2 to 0.7 this gives 0.05
            // per step for 10 steps.
            this.deltaCuePower = power - this.cuePower;
            this.deltaCuePower = this.deltaCuePower / prevSmooth;
            this.cuePowerSyncCount = (int)prevSmooth;
        }

        //
        // Cue Move Start
        //
        public void CueShot()
        {
            if (this.compCircleLine != null)
            {
                this.compCircleLine.Clear();
            }
            if (this.compExtraCircleLine != null)
            {
                this.compExtraCircleLine.Clear();
            }

            // The pull-back is zeroed before the cue goes Out, so the next shot starts from the
            // ball. CueState.Out then hides the cue in FixedUpdate.
            this.cueShotOffset = 0.0d;
            this.objFreeBallHandMark.SetActive(false);

            this.ChangeCueState(CueState.Out);
        }

        //
        // Mission 스테이지에서 Result Won 플레이어 큐가 Cue표시됨(수정08.22)
        //
        public void ResetCueTexture()
        {
            // Nulling the textures makes Update build them again on the next frame. The new skin
            // appears only after the turn player changes, because currPlayerSerialId is left as it
            // is.
            this.player1CueTexture = null;
            this.player2CueTexture = null;
        }

        //
        // Replay Mode Cue ANgle Sync
        //
        public void SetRecommendedCueAngle(double angle)
        {
            const double zeroAngle = 0.0d;

            // A zero angle is taken as no recommendation and ignored.
            if (angle != zeroAngle)
            {
                SetCueAngle(angle);
            }
        }

        public void SetCueAngle(double angle)
        {
            // Sets the angle at once with no easing. Any pending deltaTargetAngle is kept and
            // still applied afterwards.
            this.currCueAngle = angle;

            // send to core
            GameManager.Instant.CueAngle(-this.currCueAngle);

            // Send Cue Angle
            this.sendCurrCueAngle = true;

            // The timer ticks by zero here, so the message goes out only if the interval has
            // already passed. Otherwise the flag waits for the next step.
            this.SendNetCueUpdateTargetAngle(0);
        }

        public void VideoReplayCueAngle(double angle)
        {
            // Only the drawn angle changes. GameManager and the network are not told.
            this.currCueAngle = angle;
        }

        //
        //Cue Draw On Idle
        //
        public void TurnOn()
        {
            // In moves straight to Idle inside ChangeCueState, so touch input works as soon as
            // this returns.
            this.ChangeCueState(CueState.In);
        }

        //
        // Cue Score & Position Reset
        //
        public void TurnOff()
        {
            this.cueShotOffset = 0.0d;

            this.ChangeCueState(CueState.Out);
        }

        //
        // FreeCue Only ... Hide
        //
        public void TurnFinish()
        {
            // A hold is ended only in 8-ball: the local player sends and clears their hold, while
            // the remote one snaps to its last received spot.
            if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
            {
                // Hide Free Ball
                if (MatchHelper.isMyTurn() == true)
                {
                    // My Move finally
                    FreeBallTouchUp();
                }
                else
                {
                    // else me Other Player
                    NetSyncFreeBallPosFinish();
                }
            }
        }

        //
        //Cue State Change
        //
        public void ChangeCueState(CueState state)
        {
            // For In, power state is reset and the state is replaced by Idle before the visibility
            // check. CueState.In is therefore never stored after this call returns.
            this.cueState = state;
            switch (this.cueState)
            {
                case CueState.In:
                    {
                        #region MatchHelper.isMyTurn
                        if (MatchHelper.isMyTurn() == true)
                        {
                            if (MatchHelper.isBreakCueBall() == true || MatchHelper.isFreeCueBall() == true)
                            {
                                this.objFreeBallHandMark.SetActive(true);
                            }
                        }
                        #endregion

                        this.cuePower = 0.0d;
                        this.deltaCuePower = 0.0d;
                        this.cuePowerSyncCount = 0.0d;

                        this.cueState = CueState.Idle;
                    } break;
                case CueState.Out:
                    {
                    } break;
            }

            this.CueDrawActiveCheck(this.cueState);
        }

        //
        // Cue Texture Change
        //
        private void ChangeMyCueTexture(UnityEngine.Texture2D texture, BS_CUE_EVOLUTION evolutionTable)
        {
            // A missing texture or evolution table leaves the current skin and effect unchanged.
            if (texture == null)
            {
                return;
            }

            // ++CueChange
            if (evolutionTable == null)
            {
                return;
            }

            // Add Effect FX
            this.AddCueFX(ref this.player1CueFX, ref this.player1PrevCueTable, evolutionTable);

            // Cue CustomizeTexture
            this.ChangeCueTexture(texture);
        }

        private void ChangeOpponentCueTexture(UnityEngine.Texture2D texture, BS_CUE_EVOLUTION evolutionTable)
        {
            if (texture == null)
            {
                return;
            }

            // ++CueChange
            if (evolutionTable == null)
            {
                return;
            }

            // Add Effect FX
            this.AddCueFX(ref this.player2CueFX, ref this.player2PrevCueTable, evolutionTable);

            // Cue CustomizeTexture
            this.ChangeCueTexture(texture);
        }

        private void ChangeVideoReplayCueTexture(bool isMyCue, UnityEngine.Texture2D texture)
        {
            if (MatchHelper.isVideoReplay() == false)
            {
                return;
            }

            BS_CUE_EVOLUTION vCueTable = null;
            VideoReplay vReplay = MatchHelper.GetVideoReplay();

            // The scale and skin come from the replayed shot's cue index for that slot, not from
            // the live cue models.
            if (isMyCue == true)
            {
                vCueTable = TableUtil.cueEvolutionTable(vReplay.replayShotData.player1CueIndex);
                this.objCue.transform.localScale = player1CueScale;
                ChangeMyCueTexture(texture, vCueTable);
            }
            else
            {
                vCueTable = TableUtil.cueEvolutionTable(vReplay.replayShotData.player2CueIndex);
                this.objCue.transform.localScale = player2CueScale;
                ChangeOpponentCueTexture(texture, vCueTable);
            }
        }

        //
        // To +FX
        //
        private void AddCueFX(ref UnityEngine.GameObject cueFX, ref BS_CUE_EVOLUTION previousCueTable, BS_CUE_EVOLUTION newCueTable)
        {
            // Both players' effects are hidden first, so only the effect chosen below stays
            // visible.
            if (this.player1CueFX != null)
            {
                this.player1CueFX.SetActive(false);
            }
            if (this.player2CueFX != null)
            {
                this.player2CueFX.SetActive(false);
            }

            // FX CueChange
            if (cueFX == null)
            {
                previousCueTable = newCueTable;
                cueFX = CueUtils.AddCueEffectInGame(this.uiCueTexture.transform, ref cueFX, newCueTable);
                
                if (this.cueEffectMananger == null)
                {
                    this.cueEffectMananger = this.uiCueTexture.GetComponent<CueEffectMananger>();
                }
            }
            else
            {
                cueFX.SetActive(true);

                // An effect is rebuilt only when the evolution table is a different object. The
                // same table just shows the existing effect again.
                if ((object)previousCueTable == (object)newCueTable)
                {
                    return;
                }

                GameObject.DestroyImmediate(cueFX);
                previousCueTable = newCueTable;
                cueFX = CueUtils.AddCueEffectInGame(this.uiCueTexture.transform, ref cueFX, newCueTable);
            }
        }
		
        // update cue texture
        public void ChangeCueTexture(UnityEngine.Texture2D texture)
        {
            this.uiCueTexture.mainTexture = texture;
        }

        public void ChangeCueOnPlay()
        {
            // Cue Index Match Cue마다 (수정18.07.24)
            this.player1CueTexture = null;
            this.player2CueTexture = null;

            // Setting -1 makes Update treat the next turn player as new, so the rebuilt textures
            // are applied on the next frame.
            this.currPlayerSerialId = -1;
        }

        // free cue check .. once only
        public void HoleInFreeBallCollision()
        {
            // Current BallInHand
            int currBallIndex = MatchHelper.GetCurrCueBallIndex();
            BallType currBall = GameManager.Instant.GetBall(currBallIndex);

            // CueBall
            Vector3 unityPos = BPCoordinateConverter.FooToUnityPosition(currBall.r);

            // check hole take free ball
            this.FreeCueBallCollision(unityPos);
        }
        public bool isCueDrag()
        {
            return this.cueDrag;
        }

        // Ray to Target Ball
        private bool CheckTargetAfterRayCollision(Vector3 uiPos, Vector3 rayDir, ref Vector2 colliPos)
        {
            // Detach Parent
            Vector3 testDir = BPUIHelper.UIToWorldVector(rayDir);
            testDir.Normalize();
            float colliBallRadius = BPCoordinateConverter.GetUnityBallRadius();
            Vector3 testPos = BPUIHelper.UIToWorldPosition(uiPos);
            Ray ray1 = new Ray(testPos, testDir);
            RaycastHit hit1;

            int ballLayer = LayerMask.NameToLayer("Ball");
            ballLayer = ~ballLayer;
			
            if (Physics.SphereCast(ray1, colliBallRadius * 1f, out hit1, 1000.0f, ballLayer))
            {
                // Collision
                Vector3 reflectPoint = hit1.point + (colliBallRadius * 1.02f * hit1.normal); //1.01f
					
                // World to UI
                colliPos = BPUIHelper.WorldToUIPosition(reflectPoint);
				
                return true;
            }

            return false;
        }

        private void CheckCueRayCollision()
        {
			#region CALCULATE_RAYCOLLIDE
            // Only the bad flag is reset on entry. The other two flags are set by whichever branch
            // runs, and they keep their values when the collider has no ColliderName or when the
            // method returns early.
            this.enableBadCollision = false;

            // Detect
            Vector3 dir = BPUIHelper.UIToWorldVector((Vector2)objCue.transform.right);
            dir.Normalize();

            // Mutiscreen? WorldPosition
            int currBallIndex = MatchHelper.GetCurrCueBallIndex();
            Vector3 pos = BPCoordinateConverter.GetUnityBallPosition(currBallIndex);

            // Is Spher.... not Radius but Diameter !!!!
            float colliBallRadius = BPCoordinateConverter.GetUnityBallRadius();
            pos = pos;
            Ray ray1 = new Ray(pos, dir);
            RaycastHit hit1;

            int ballLayer = LayerMask.NameToLayer("Ball");
            ballLayer = ~ballLayer;

            if (Physics.SphereCast(ray1, colliBallRadius * 1f, out hit1, 1000.0f, ballLayer))
            {
                // ColliBall
                #region SPROTS_COLLIDE
                Vector3 reflectPoint = hit1.point + (colliBallRadius * 1.02f * hit1.normal); //1.01f
                this.ui_firstCollisionPos = BPUIHelper.WorldToUIPosition(reflectPoint);

                // 2Tset - Get Tags
                ColliderName vColliderName = hit1.collider.gameObject.GetComponent<ColliderName>();
                if (vColliderName != null)
                {
                    // Result
                    bool validCollider = false;
                    // The speed used for the simulations defaults to PAM's value. With an active
                    // network it comes from the player's power stat. An 8-ball break adds a random
                    // extra on each call, so it can vary from one step to the next.
                    float bsMinSpeed = PAM.Instant.GetB8_QBMinSpeed();

                    #region isNetwork
                    if (NetworkSession.Instant.isActivated() == true)
                    {
                        CueInfo vCueInfo = MatchHelper.GetCurrPlayerCueInfo();
                        if (vCueInfo == null)
                        {
                            return;
                        }

                        int power = vCueInfo.CurrStats[StatKindIndex.Power];
                        // 리플레이중...
                        if (MatchHelper.isVideoReplay() == true)
                        {
                            VideoReplay vReplay = MatchHelper.GetVideoReplay();
                            power = MatchHelper.isMyTurn() == true ?
                                vReplay.replayShotData.player1CueStatPower : vReplay.replayShotData.player2CueStatPower;
                        }

                        if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
                        {
                            // 브레이크샷 보공계산
                            if (MatchHelper.isBreakCueBall() == true)
                            {
                                bsMinSpeed = PAM.Instant.GetAbilityPower(GlobalGameData.Instant.gameMode, true, power, MatchHelper.GetCurrTunrPlayer_CharPower());
                                bsMinSpeed += UnityEngine.Random.Range(0f, PAM.Instant.GetB8_BSMinSpeedDelta());
                            }
                            else
                            {
                                bsMinSpeed = PAM.Instant.GetAbilityPower(GlobalGameData.Instant.gameMode, false, power, MatchHelper.GetCurrTunrPlayer_CharPower());
                            }
                        }
                        else
                        {
                            bsMinSpeed = PAM.Instant.GetAbilityPower(GlobalGameData.Instant.gameMode, false, power, MatchHelper.GetCurrTunrPlayer_CharPower());
                        }
                    } 
                    #endregion

                    if (vColliderName.colliderName == "Ball")
                    {
                        // Get Collider's Object Component
                        AGBallController vHitBall = hit1.collider.gameObject.GetComponent<AGBallController>();

                        // Check if the hitting ball should be counted as a bad collision (hitting a wrong ball)
                        Player currPlayer = MatchHelper.GetCurrTurnPlayer();
                        if (currPlayer != null)
                        {
                            // Once the player has a ball group in 8-ball, hitting the 8 is wrong
                            // while the player still has balls, and so is hitting the other group.
                            // Both guide lines are turned off here, and a valid hit turns them
                            // back on below.
                            if (currPlayer.CurrPlayBallType != PlayBallType.NoAssign)
                            {
                                if (vHitBall.id == 8)
                                {
                                    if (currPlayer.CurrPlayBallType != PlayBallType.NoAssign)
                                    {
                                        if (currPlayer.HaveBalls.Count > 0) //never fail at first 8 shot
                                            this.enableBadCollision = true;
                                    }
                                    else
                                    {
                                        this.enableBadCollision = true;
                                    }
                                }
                                else if (currPlayer.CurrPlayBallType != PlayBallType.NoAssign)
                                {
                                    PlayBallType targetType = BallPoolMatch.Instant.ConvertPlayBallType(vHitBall.id); //Get the type of ball we;re hitting (collision)
                                    if (currPlayer.CurrPlayBallType != targetType)
                                    {
                                        this.enableBadCollision = true;
                                    }
                                }
                                // Disable Collision Line in any case
                                this.enableFirstCollision = false;
                                this.enableSecondCollision = false;
                            }
                        }

                        if (this.enableBadCollision == false)
                        {
                            Vect v_c_p = BPCoordinateConverter.UnityToFooPosition(reflectPoint);

                            Vect vCollisionWhiteBallVec = Vect.vec_null;
                            Vect vCollisionTargetBallVec = Vect.vec_null;
                            // The simulation gives the two post-impact directions. They become
                            // points one unit ahead of the cue ball at contact and of the struck
                            // ball, which set the follow-on line rotations.
                            GameManager.Instant.SimulSecondBallVelocity(v_c_p, vHitBall.id, ref vCollisionWhiteBallVec, ref vCollisionTargetBallVec, 0.5d, bsMinSpeed);

                            // Update Enable
                            validCollider = true;

                            // -+UI +Current White
                            Vector3 UI_temp = BPCoordinateConverter.FooToUnityVector(vCollisionWhiteBallVec);
                            UI_temp.Normalize();
                            this.ui_firstCollisionFowardPos = BPUIHelper.WorldToUIPosition(reflectPoint + UI_temp);

                            // -+UI +Next White
                            UI_temp = BPCoordinateConverter.FooToUnityVector(vCollisionTargetBallVec);
                            UI_temp.Normalize();
                            Vector3 TargetBallPos = BPCoordinateConverter.GetUnityBallPosition(vHitBall.id);
                            this.ui_secondBallPos = BPUIHelper.BallToUIPosition(vHitBall.id);
                            this.ui_secondBallFowardPos = BPUIHelper.WorldToUIPosition(TargetBallPos + UI_temp);

                            // Enable Line First Ball
                            this.enableFirstCollision = true;
                            this.enableSecondCollision = true;
                        }
                    }
                    else if (vColliderName.colliderName == "Wall" ||
                        vColliderName.colliderName == "Hole")
                    {
                        // EnableFirst Bad Collision
                        this.enableFirstCollision = true;
                        this.enableSecondCollision = false;
                        // Update Enable
                        validCollider = true;
                    }

                    /////////////////////////////////////////////////////////////////////
                    // Make Circle
                    /////////////////////////////////////////////////////////////////////
                    // Update Enable
                    if (validCollider == true && GlobalGameData.Instant.gameMode != GameMode.Mode8Ball)
                    {
                        // Cin Update
                        if (this.compCircleLine != null)
                        {
                            // Simulation
                            if (NetworkSession.Instant.isActivated() == true)
                            {
                                if (this.isActiveCircleLine() == true)
                                {
                                    float vResultSpeed = 0.7f;

                                    Player vPlayer = MatchHelper.GetCurrTurnPlayer();
                                    CueInfo vCueInfo = MatchHelper.GetCurrPlayerCueInfo();
                                    int vCurrStatAim = 0;
                                    if (MatchHelper.isVideoReplay() == true)
                                    {
                                        VideoReplay vReplay = MatchHelper.GetVideoReplay();
                                        vCurrStatAim = MatchHelper.isMyTurn() == true ?
                                            vReplay.replayShotData.player1CueStatAim : vReplay.replayShotData.player2CueStatAim;
                                    }
                                    else
                                    {
                                        vCurrStatAim = vCueInfo.CurrStats[StatKindIndex.Aim];
                                    }

                                    // 로비/옵저버에서는 보조선 TOnMode 없음
                                    int vExtraStep = vPlayer.GetExtraAimCount();

                                    GameManager.Instant.SimulationBalls(vResultSpeed, 
                                        bsMinSpeed, 
                                        vCurrStatAim, 
                                        MatchHelper.GetCurrTunrPlayer_CharAim(), 
                                        false,
                                        vExtraStep);

                                    this.compCircleLine.RunCircleLine(true);
                                    if (this.compExtraCircleLine != null)
                                    {
                                        this.compExtraCircleLine.RunCircleLine(true);
                                    }
                                }
                                else
                                {
                                    // Simulation
                                    this.compCircleLine.RunCircleLine(false);
                                    if (this.compExtraCircleLine != null)
                                    {
                                        this.compExtraCircleLine.RunCircleLine(false);
                                    }
                                }
                            }
                        }
                    }
                }
                #endregion
            }
            else
            {
                // Clear Line
                this.enableFirstCollision = false;
                this.enableSecondCollision = false;
            }
			#endregion
        }
    }
}
