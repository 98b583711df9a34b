/*
 * Sets up and runs a billiards table scene in one of three modes, chosen in Awake from
 * GlobalGameData's game mode: 8-ball pool, three-cushion, or a four-ball mode that the final else
 * branch handles. Each setup path builds ball objects from one prefab and sets the shared
 * converter radius. It then picks a random seed and decides whether balls are randomly rolled,
 * starts the physics manager, and either starts or rejoins the match before reskinning the table
 * sprites. FixedUpdate then steps the physics manager and the active match object on every fixed
 * tick. The public methods let other code move, rotate, show and hide balls by index, and query
 * table-line, table-name and exercise settings; ballControllers and ballHoleInControllers share
 * the same ball indices. The static Instant is non-null only between Awake and OnDestroy.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace LordeTec
{
    public class AGGameManager : MonoBehaviour
    {
        /// <summary>
        /// Each ball builder overwrites this with its own count (16, 10, 3 or 4), so the inspector
        /// value does not survive Awake.
        /// </summary>
        [SerializeField]
        public int ballsCount = 16;

        [SerializeField]
        private float ballsDistance;

        /// <summary>
        /// Each ball builder recomputes this from the prefab's scale before Awake copies it into
        /// BPCoordinateConverter, so the inspector value is replaced.
        /// </summary>
        [SerializeField]
        public float ballRadius = 0.57f;

        [SerializeField]
        public AGBallController ballControllerPrefab;

        /// <summary>
        /// Indexed by ball id in the 8-ball builder, so it needs at least 16 entries.
        /// </summary>
        [SerializeField]
        public Texture2D[] ballTextures;

        /// <summary>
        /// The three-cushion and four-ball builders read indices 0 to 2, so it needs at least three
        /// entries.
        /// </summary>
        [SerializeField]
        public Texture2D[] cushionBallTextures;

        [SerializeField]
        public Transform ballsParent;

        [SerializeField]
        public Transform ballsHoleInParent;

        [SerializeField]
        public Transform ballsReflactionParent;

        [SerializeField]
        public Transform mainBallPoint;

        [SerializeField]
        public Transform firstBallPoint;

        [SerializeField]
        public Transform centerPoint;

        [SerializeField]
        public Camera mainCamera;

        [SerializeField]
        public Camera uiCamera;

        [SerializeField]
        public Camera tableCamera;

        /// <summary>
        /// HoleMeshRender writes one entry per physics hole, so it needs at least as many entries
        /// as the border data has holes.
        /// </summary>
        [SerializeField]
        public Transform[] fooHole;

        [SerializeField]
        public SpriteRenderer[] tableSpriteRender;

        [SerializeField]
        public SpriteRenderer[] tableCushionSpriteRender;

        /// <summary>Ball編號 
        /// 編號0為母球
        /// 編號1至N召號球
        /// 
        /// 當為4球時slot
        /// [0]:Target Cushion
        /// [1]:Stage Cushion
        /// [2]:Stage Cushion
        /// [3]:Stage Cushion
        /// </summary>
        [NonSerialized]
        public List<AGBallController> ballControllers = new List<AGBallController>();

        /// <summary>
        /// Pocketed-ball copies, filled only by the 8-ball setup, at the same indices as
        /// ballControllers; in the other modes it stays empty, which is why every use below checks
        /// Count first.
        /// </summary>
        [NonSerialized]
        public List<AGBallController> ballHoleInControllers = new List<AGBallController>();
        //Ball Control Code

        private GameManager gameMgr = new GameManager();
        /// <summary>
        /// Created only on the 8-ball path, so it stays null in the other modes; OnDestroy
        /// null-checks it for that reason.
        /// </summary>
        private BallPoolMatch ball8Match;
        /// <summary>
        /// Created on both the three-cushion and the four-ball paths, so the else branch in
        /// FixedUpdate drives either mode through this one object.
        /// </summary>
        private Cushion3Match cus3Match;

        /// <summary>
        /// CreateTableSprite uses each value's integer as an index into tableCushionSpriteRender,
        /// so the enum order must match that array's order and the array needs at least five
        /// entries.
        /// </summary>
        public enum TableBackSpriteType
        {
            Background,
            CushionLeft,
            CushionTop,
            CushionRight,
            CushionBottom,
        }

        /// <summary>
        /// Indexed the same way into tableSpriteRender, which therefore needs at least ten entries
        /// in this order.
        /// </summary>
        public enum TableSpriteType
        {
            TopWall,
            BottomWall,
            LeftWall,
            RightWall,
            LTHoll,
            RTHoll,
            LBHoll,
            RBHoll,
            CTHoll,
            CBHoll,
        }

        /// <summary>
        /// Read by isTableNoLine, isTNL and isExerciseFreeball, and only in exercise matches
        /// outside 8-ball mode.
        /// </summary>
        ExerciseOption exerOpt = new ExerciseOption();

        /// <summary>
        /// Every setup path falls back to this when GlobalGameData's match type is Unknown, and
        /// writes it back so later readers see the same type.
        /// </summary>
        public MatchType defaultExerciseType = MatchType.Exercise;

        /// <summary>
        /// Room table row cached by GetTableName, isTableNoLine and isTNL. A null lookup is not
        /// cached and is retried on the next call, but a found row is kept even if CurrentRoomIndex
        /// changes later.
        /// </summary>
        BS_GAMETABLE gameTable;

        private static AGGameManager _Instant;
        /// <summary>
        /// Set in Awake and cleared in OnDestroy, so it is null before the scene's manager wakes
        /// and after it is destroyed.
        /// </summary>
        public static AGGameManager Instant { get { return _Instant; } }

        public ExerciseOption ExerOpt { get { return exerOpt; } }

        private static int table_index = 1;

        void Awake()
        {
            // Assigned before any match setup, so Instant is already non-null while the setup
            // calls below run.
            _Instant = this;
            // A 0.02 s fixed step gives 50 physics ticks per second, matching the 50 fps
            // frame-rate target on the next line.
            Time.fixedDeltaTime = 0.02f;
            Application.targetFrameRate = 50;
            if (GlobalGameData.Instant.gameMode == GameMode.Mode8Pool)
            {
                AwakeBall8Match();
            }
            else if (GlobalGameData.Instant.gameMode == GameMode.Mode3Cushion)
            {
                AwakeCushion3Match();
            }
            else
            {
                // Any game mode other than 8-pool and three-cushion lands here.
                AwakeBall4Match();
            }
        }

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        /// <summary>
        /// On each tick the physics manager advances first, and then the match logic for the
        /// current mode runs on the stepped state.
        /// </summary>
        void FixedUpdate()
        {
            float timeStep = Time.fixedDeltaTime;
            gameMgr.UpdateFrame(timeStep);
            // The else branch covers both three-cushion and four-ball, because both setup paths
            // create cus3Match.
            if (GlobalGameData.Instant.gameMode == GameMode.Mode8Pool)
            {
                ball8Match.UpdateFrame(timeStep);
            }
            else
            {
                cus3Match.UpdateFrame(timeStep);
            }

            // Checked on every fixed tick, so Event_Start is called again on each tick for as long
            // as the observer reward list is non-empty.
            if (IngameObserverRewardUI.Instant != null && IngameObserverRewardUI.Instant.ObserverRewardList.Count > 0)
            {
                IngameObserverRewardUI.Instant.Event_Start();
            }
        }

        /// <summary>
        /// Both match objects are null-checked because only the one for the active mode was
        /// created.
        /// </summary>
        void OnDestroy()
        {
            gameMgr.OnExit();
            if (ball8Match != null) { ball8Match.OnExit(); }
            if (cus3Match != null) { cus3Match.OnExit(); }

            if (GlobalGameData.Instant.gameReplay)
            {
                MonoSingleton<NetData>.Instant.ClubTournamentUserInfo.Clear();
                MonoSingleton<NetData>.Instant.clubTournamentMatchInfo = null;    //離開比賽時將資料清空，回到錄影賽程

            }

            // The replay flag is reset whether or not a replay was running, so the next scene
            // starts as a live match unless something sets the flag again.
            GlobalGameData.Instant.gameReplay = false;
            _Instant = null;
        }

        /// <summary>
        /// Sets global physics values: Earth gravity along -Y, plus bounce, sleep, contact-offset
        /// and solver settings, and the same 0.02 s fixed step as Awake.
        /// </summary>
        void AwakePhysicSetting()
        {
            Physics.gravity = 9.81f * Vector3.down;
            Physics.bounceThreshold = 1f;
            Physics.sleepThreshold = 0.1f;
            Physics.defaultContactOffset = 0.01f;
            Physics.defaultSolverIterations = 10;
            Time.fixedDeltaTime = 0.02f;
        }

        void AwakeBall8Match()
        {
            ball8Match = new BallPoolMatch();
            // Two full 16-ball sets are built: the visible table balls and a hidden set of
            // pocketed copies under ballsHoleInParent. Both calls recompute ballRadius, and the
            // converter radius is assigned only afterwards, so it receives the computed value.
            CreateAndSort8Balls(ballControllers, ballsParent, false, true);
            CreateAndSort8Balls(ballHoleInControllers, ballsHoleInParent, true, false);
            BPCoordinateConverter.ballRadius = ballRadius;

            MatchType matchType = GlobalGameData.Instant.matchType;
            if (matchType == MatchType.Unknown) { matchType = defaultExerciseType; GlobalGameData.Instant.matchType = matchType; }

            // Video replays use a fixed seed of 100 and skip the network match data entirely,
            // including any rejoin state.
            if (MatchHelper.isVideoReplay())
            {
                gameMgr.OnEnter(PhysicGameType.GAME_8BALL, 100, false);
                ball8Match.OnEnter(matchType);
            }
            else
            {
                int randomSeed = MonoSingleton<NetData>.Instant.MatchData.randomSeed;
                // Exercise, Race and ClubRace draw a local seed; Unity's integer Random.Range
                // excludes its maximum, so this yields 1 to 99999. Every other match type keeps
                // the server seed.
                if (matchType == MatchType.Exercise || matchType == MatchType.Race || matchType == MatchType.ClubRace) { randomSeed = UnityEngine.Random.Range(1, 100000); }
                // A null rejoin record means a fresh entry, and the match starts with OnEnter.
                // Otherwise the rejoin record's seed replaces the seed above, and ReconnectMatch
                // restores the match instead.
                if (MonoSingleton<NetData>.Instant.MatchRejoin == null)
                {
                    gameMgr.OnEnter(PhysicGameType.GAME_8BALL, randomSeed, false);
                    ball8Match.OnEnter(matchType);
                }
                else
                {
                    randomSeed = MonoSingleton<NetData>.Instant.MatchRejoin.randomSeed;
                    gameMgr.OnEnter(PhysicGameType.GAME_8BALL, randomSeed, false);
                    ReconnectMatch();
                }
            }
            // Runs last, after ReconnectMatch may have changed CurrentRoomIndex, which
            // GetTableName reads when it picks the table art.
            CreateTableSprite();
        }

        void AwakeCushion3Match()
        {
            cus3Match = new Cushion3Match();
            // Only the three visible balls are built, and no pocketed-ball set exists in this
            // mode.
            CreateAndSort3Cushions(ballControllers, ballsParent, false, true);
            BPCoordinateConverter.ballRadius = ballRadius;

            MatchType matchType = GlobalGameData.Instant.matchType;
            if (matchType == MatchType.Unknown) { matchType = defaultExerciseType; GlobalGameData.Instant.matchType = matchType; }

            // recordInfo is set only when gameReplay is true, and it is read below only under that
            // same condition.
            GameRecordMatchInfo recordInfo = null;
            int randomSeed = MonoSingleton<NetData>.Instant.MatchData.randomSeed;
            // In a game replay the recorded seed wins. Otherwise Exercise, Race and ClubRace draw
            // a local seed from 1 to 9999 (the upper bound is exclusive), and other types keep the
            // server seed.
            if (GlobalGameData.Instant.gameReplay)
            {
                recordInfo = GameRecordManager.Instant.GetMatchInfo();
                randomSeed = recordInfo.randomSeed;
            }
            else if (matchType == MatchType.Exercise || matchType == MatchType.Race || matchType == MatchType.ClubRace) { randomSeed = UnityEngine.Random.Range(1, 10000); }

            // Random rolling is on by default. On a fresh entry it is turned off for video replays
            // and mission stages, taken from the record in game replays and from PAM for races, so
            // any other match type keeps true.
            bool isBallRandomRoll = true;
            if (MonoSingleton<NetData>.Instant.MatchRejoin == null)
            {
                if (GlobalGameData.Instant.videoReplay)
                {
                    isBallRandomRoll = false;
                }
                else if (GlobalGameData.Instant.gameReplay)
                { isBallRandomRoll = recordInfo.randomRoll; }
                else if (GlobalGameData.Instant.matchType == MatchType.MissionStage)
                {
                    isBallRandomRoll = false;
                }
                else if (GlobalGameData.Instant.matchType == MatchType.Race)
                {
                    isBallRandomRoll = PAM.Instant.isRaceRandomRoll();
                }

                gameMgr.OnEnter(PhysicGameType.GAME_3CUSHION, randomSeed, isBallRandomRoll);
                cus3Match.OnEnter(matchType);
            }
            else
            {
                // On rejoin, only an observer who joins before any shot has been taken
                // (shotTurnCount 0 or less) gets the rejoin seed and a random roll. Everyone else
                // rejoins with no roll and the seed chosen above.
                if (MonoSingleton<NetData>.Instant.isMyObserver() && MonoSingleton<NetData>.Instant.MatchRejoin.shotTurnCount <= 0)
                {
                    randomSeed = MonoSingleton<NetData>.Instant.MatchRejoin.randomSeed;
                    isBallRandomRoll = true;
                }
                else
                {
                    isBallRandomRoll = false;
                }
                gameMgr.OnEnter(PhysicGameType.GAME_3CUSHION, randomSeed, isBallRandomRoll);
                ReconnectMatch();
            }

            // The roll is applied after OnEnter or ReconnectMatch, with the same seed that was
            // passed to the physics manager.
            if (isBallRandomRoll)
            {
                cus3Match.OnBallRandomRoll(randomSeed);
            }

            CreateTableSprite();
        }

        /// <summary>
        /// Follows the three-cushion path, but it builds four balls, starts the physics manager as
        /// GAME_4BALL, and asks PAM more often whether to roll.
        /// </summary>
        void AwakeBall4Match()
        {
            // 暫時先借用cushion3的參數
            cus3Match = new Cushion3Match();
            CreateAndSort4Balls(ballControllers, ballsParent, false, true);
            BPCoordinateConverter.ballRadius = ballRadius;

            MatchType matchType = GlobalGameData.Instant.matchType;
            if (matchType == MatchType.Unknown) { matchType = defaultExerciseType; GlobalGameData.Instant.matchType = matchType; }

            GameRecordMatchInfo recordInfo = null;
            int randomSeed = MonoSingleton<NetData>.Instant.MatchData.randomSeed;
            if (GlobalGameData.Instant.gameReplay)
            {
                recordInfo = GameRecordManager.Instant.GetMatchInfo();
                randomSeed = recordInfo.randomSeed;
            }
            else if (matchType == MatchType.Exercise || matchType == MatchType.Race || matchType == MatchType.ClubRace) { randomSeed = UnityEngine.Random.Range(1, 10000); }

            bool isBallRandomRoll = true;
            if (MonoSingleton<NetData>.Instant.MatchRejoin == null)
            {
                if (GlobalGameData.Instant.videoReplay)
                {
                    isBallRandomRoll = false;
                }
                else if (GlobalGameData.Instant.gameReplay)
                { isBallRandomRoll = recordInfo.randomRoll; }
                else if (GlobalGameData.Instant.matchType == MatchType.MissionStage)
                {
                    isBallRandomRoll = false;
                }
                else if (GlobalGameData.Instant.matchType == MatchType.Race)
                {
                    isBallRandomRoll = PAM.Instant.isRaceRandomRoll();
                }
                else
                {
                    // Unlike three-cushion, a fresh entry with any remaining match type asks PAM
                    // instead of keeping the default true.
                    isBallRandomRoll = PAM.Instant.isBall4RandomRoll();
                }
                gameMgr.OnEnter(PhysicGameType.GAME_4BALL, randomSeed, isBallRandomRoll);
                cus3Match.OnEnter(matchType);
            }
            else
            {
                // The rejoin rule is the same as in three-cushion, except that an early observer's
                // roll flag comes from PAM instead of being forced on.
                if (MonoSingleton<NetData>.Instant.isMyObserver() && MonoSingleton<NetData>.Instant.MatchRejoin.shotTurnCount <= 0)
                {
                    randomSeed = MonoSingleton<NetData>.Instant.MatchRejoin.randomSeed;
                    isBallRandomRoll = PAM.Instant.isBall4RandomRoll();
                }
                else
                {
                    isBallRandomRoll = false;
                }
                gameMgr.OnEnter(PhysicGameType.GAME_4BALL, randomSeed, isBallRandomRoll);
                ReconnectMatch();
            }

            if (isBallRandomRoll)
            {
                cus3Match.OnBallRandomRoll(randomSeed);
            }

            CreateTableSprite();
        }

        /// <summary>
        /// Restores the match after a reconnect. The room index is set first, and when Document
        /// data is available the game info for the rejoin stage is set too. For champion room
        /// matches the game mode itself is replaced by the room's rule, so the branch below uses
        /// the possibly updated mode.
        /// </summary>
        void ReconnectMatch()
        {
            //重連重設gametype
            GlobalGameData.Instant.CurrentRoomIndex = MonoSingleton<NetData>.Instant.MatchRejoin.stageIndex;
            if (MonoSingleton<Document>.Verify()) {

                RoomUtils.SetGameInfo(MonoSingleton<NetData>.Instant.MatchRejoin.stageIndex);
                if (MatchHelper.isChampionRoomMatch())
                {
                    GlobalGameData.Instant.gameMode = RoomUtils.RoomRuleToGameMode(MatchHelper.GetChampionRoomMatchRule());
                }

            }

            if (GlobalGameData.Instant.gameMode == GameMode.Mode8Pool)
            {
                // OnEnerRejoin is used in place of OnEnter, with the match type already stored in
                // GlobalGameData.
                ball8Match.OnEnerRejoin(GlobalGameData.Instant.matchType);
            }
            else
            {
                cus3Match.OnEnerRejoin(GlobalGameData.Instant.matchType);
            }
        }

        /// <summary>
        /// Builds the 16-ball set. Ball i gets id i and ballTextures[i], and ball 0 goes on the
        /// main-ball layer. holeInBall switches both layers to their pocketed-copy versions, and
        /// show false deactivates every ball created.
        /// </summary>
        void CreateAndSort8Balls(List<AGBallController> controlList, Transform parent, bool holeInBall, bool show)
        {
            // The radius is half of the prefab's world-space X scale, so a lossy scale of 1.14
            // gives 0.57.
            ballRadius = 0.5f * ballControllerPrefab.transform.lossyScale.x;
            ballsCount = 16;
            for (int i = 0; i < ballsCount; i++)
            {
                AGBallController bc = null;
                GameObject bObj = GameObject.Instantiate(ballControllerPrefab.gameObject);
                bc = bObj.GetComponent<AGBallController>();
                bc.transform.localPosition = new Vector3(0, 0, 0);
                bc.transform.parent = parent;
                if (i == 0)
                {
                    if (!holeInBall)
                    {
                        bc.gameObject.layer = LayerMask.NameToLayer("MainBall");
                    }
                    else
                    {
                        bc.gameObject.layer = LayerMask.NameToLayer("HoleInMainBall");
                    }
                }
                else
                {
                    if (!holeInBall)
                    {
                        bc.gameObject.layer = LayerMask.NameToLayer("Ball");
                    }
                    else
                    {
                        bc.gameObject.layer = LayerMask.NameToLayer("HoleInBall");
                    }
                }
                bc.id = i;
                bc.GetComponent<Renderer>().material.mainTexture = ballTextures[i];
                bc.ballReflaction.GetComponent<Renderer>().material.mainTexture = ballTextures[i];
                // Each reflection is moved under the shared reflection parent, copies its ball's
                // local scale, and starts hidden.
                bc.ballReflaction.parent = ballsReflactionParent;
                bc.ballReflaction.localScale = bc.transform.localScale;
                bc.ballReflaction.gameObject.SetActive(false);

                if (!show) { bc.gameObject.SetActive(false); }
                controlList.Add(bc);
            }
        }

        /// <summary>
        /// Works like the 8-ball builder but creates ten balls, using textures 0 to 9.
        /// </summary>
        void CreateAndSort9Balls(List<AGBallController> controlList, Transform parent, bool holeInBall, bool show)
        {
            ballRadius = 0.5f * ballControllerPrefab.transform.lossyScale.x;
            ballsCount = 10;
            for (int i = 0; i < ballsCount; i++)
            {
                AGBallController bc = null;
                GameObject bObj = GameObject.Instantiate(ballControllerPrefab.gameObject);
                bc = bObj.GetComponent<AGBallController>();
                bc.transform.localPosition = new Vector3(0, 0, 0);
                bc.transform.parent = parent;
                if (i == 0)
                {
                    if (!holeInBall)
                    {
                        bc.gameObject.layer = LayerMask.NameToLayer("MainBall");
                    }
                    else
                    {
                        bc.gameObject.layer = LayerMask.NameToLayer("HoleInMainBall");
                    }
                }
                else
                {
                    if (!holeInBall)
                    {
                        bc.gameObject.layer = LayerMask.NameToLayer("Ball");
                    }
                    else
                    {
                        bc.gameObject.layer = LayerMask.NameToLayer("HoleInBall");
                    }
                }
                bc.id = i;
                bc.GetComponent<Renderer>().material.mainTexture = ballTextures[i];
                bc.ballReflaction.GetComponent<Renderer>().material.mainTexture = ballTextures[i];
                bc.ballReflaction.parent = ballsReflactionParent;
                bc.ballReflaction.localScale = bc.transform.localScale;
                bc.ballReflaction.gameObject.SetActive(false);

                if (!show) { bc.gameObject.SetActive(false); }
                controlList.Add(bc);
            }
        }

        /// <summary>
        /// Three-cushion builder. The factor k from MatchHelper scales both the radius and each
        /// ball's local scale; for example, k of 1.2 on a prefab with lossy X scale 1 gives a
        /// radius of 0.6. All three balls go on the "Ball" layer, with no main-ball layer as in
        /// 8-ball.
        /// </summary>
        void CreateAndSort3Cushions(List<AGBallController> controlList, Transform parent, bool holeInBall, bool show)
        {
            float k = (float)MatchHelper.GetGameModeBallScale();
            ballRadius = 0.5f * ballControllerPrefab.transform.lossyScale.x * (float)k;
            ballsCount = 3;
            for (int i = 0; i < ballsCount; i++)
            {
                AGBallController bc = null;
                GameObject bObj = GameObject.Instantiate(ballControllerPrefab.gameObject);
                bc = bObj.GetComponent<AGBallController>();
                var scale = bc.transform.localScale * k;
                bc.transform.localScale = scale;
                bc.transform.localPosition = new Vector3(0, 0, 0);
                bc.transform.parent = parent;
                bc.gameObject.layer = LayerMask.NameToLayer("Ball");
                bc.id = i;
                bc.GetComponent<Renderer>().material.mainTexture = cushionBallTextures[i];
                bc.ballReflaction.GetComponent<Renderer>().material.mainTexture = cushionBallTextures[i];
                bc.ballReflaction.parent = ballsReflactionParent;
                bc.ballReflaction.localScale = bc.transform.localScale;
                bc.ballReflaction.gameObject.SetActive(false);

                if (!show) { bc.gameObject.SetActive(false); }
                controlList.Add(bc);
            }
        }

        /// <summary>
        /// Four-ball builder, with the same k scaling and layer as the three-cushion one.
        /// </summary>
        void CreateAndSort4Balls(List<AGBallController> controlList, Transform parent, bool holeInBall, bool show)
        {
            float k = (float)MatchHelper.GetGameModeBallScale();
            ballRadius = 0.5f * ballControllerPrefab.transform.lossyScale.x * (float)k;
            ballsCount = 4;
            for (int i = 0; i < ballsCount; i++)
            {
                AGBallController bc = null;
                GameObject bObj = GameObject.Instantiate(ballControllerPrefab.gameObject);
                bc = bObj.GetComponent<AGBallController>();
                var scale = bc.transform.localScale * k;
                bc.transform.localScale = scale;
                bc.transform.localPosition = new Vector3(0, 0, 0);
                bc.transform.parent = parent;
                bc.gameObject.layer = LayerMask.NameToLayer("Ball");
                bc.id = i;

                // The texture index is capped at 2, so balls 2 and 3 share cushionBallTextures[2];
                // for i = 3, tindex becomes 2.
                int tindex = i;
                if (i >= 3)
                {
                    tindex = 2;
                }

                bc.GetComponent<Renderer>().material.mainTexture = cushionBallTextures[tindex];
                bc.ballReflaction.GetComponent<Renderer>().material.mainTexture = cushionBallTextures[tindex];
                bc.ballReflaction.parent = ballsReflactionParent;
                bc.ballReflaction.localScale = bc.transform.localScale;
                bc.ballReflaction.gameObject.SetActive(false);

                if (!show) { bc.gameObject.SetActive(false); }
                controlList.Add(bc);
            }
        }

        /// <summary>
        /// Places and sizes the hole markers from the physics border data. Each hole's position is
        /// converted to Unity space, and its radius r is doubled into a diameter and scaled; for
        /// example, r 0.1 with a factor of 10 gives a uniform scale of 2. This reads the static
        /// GameManager.Instant, not the gameMgr field.
        /// </summary>
        void HoleMeshRender()
        {
            BordersType borders = GameManager.Instant.GetBordesType();
            for (int i = 0; i < borders.hole.Length; i++)
            {
                Vector3 holePos = BPCoordinateConverter.FooToUnityPosition(borders.hole[i].pos);
                fooHole[i].localPosition = holePos;
                float scale = (float)(BPCoordinateConverter.FooPhysicToUnityScale() * borders.hole[i].r * 2);
                fooHole[i].localScale = new Vector3(scale, scale, scale);
            }
        }

        /// <summary>
        /// Swaps the table's sprite textures for the current room's art, one sprite per enum value,
        /// keeping each existing sprite where no texture loads.
        /// </summary>
        private void CreateTableSprite()
        {
            string tableName = GetTableName();
            // A null or empty name leaves every sprite as it was authored.
            if (string.IsNullOrEmpty(tableName))
            {
                return;
            }
            // A name such as "3table_2" becomes "table_2". The three-cushion path then adds its
            // own "3" prefix back, so both paths share one base name.
            tableName = tableName.Replace("3table", "table");
            string _8ballFilePath = "GUI/UI_Table/UI_Table/" + tableName;
            string _3ballFilePath = "GUI/UI_Table/UI_Table/3" + tableName;
            // In 8-ball mode every piece loads from the base path. In other modes the four cushion
            // pieces load from the "3" path, so CushionTop on table_2 becomes
            // "GUI/UI_Table/UI_Table/3table_2_cushion_top.png", while the background keeps the
            // base path.
            foreach (TableBackSpriteType type in Enum.GetValues(typeof(TableBackSpriteType)))
            {
                string path = string.Empty;
                if (GlobalGameData.Instant.gameMode == GameMode.Mode8Pool)
                {
                    path = _8ballFilePath + GetTableBackgroundSpriteName(type);
                }
                else
                {
                    if (isChange3CushionTableBackgroundSpriteName(type))
                    {
                        path = _3ballFilePath + GetTableBackgroundSpriteName(type);
                    }
                    else
                    {
                        path = _8ballFilePath + GetTableBackgroundSpriteName(type);
                    }
                }
                // A failed load, or an asset that is not a Texture2D, keeps the existing sprite. A
                // new sprite reuses the old one's rect and pixels per unit with a centered pivot,
                // so the loaded texture must cover that rect.
                Texture2D tex = ScriptSingleton<AssetFiles>.Instant.LoadAsset(path) as Texture2D;
                if (tex != null)
                {
                    int index = (int)type;
                    float pixelsPerUnit = tableCushionSpriteRender[index].sprite.pixelsPerUnit;
                    var rect = tableCushionSpriteRender[index].sprite.rect;
                    tableCushionSpriteRender[index].sprite = Sprite.Create(tex, rect, new Vector2(0.5f, 0.5f), pixelsPerUnit);
                }
            }

            // Walls always use the base path, and in non-8-ball modes all six hole pieces switch
            // to the "3" path.
            foreach (TableSpriteType type in Enum.GetValues(typeof(TableSpriteType)))
            {
                string path = string.Empty;
                if (GlobalGameData.Instant.gameMode == GameMode.Mode8Pool)
                {
                    path = _8ballFilePath + GetTableSpriteName(type);
                }
                else
                {
                    if (isChange3CushionTableSpriteName(type))
                    {
                        path = _3ballFilePath + GetTableSpriteName(type);
                    }
                    else
                    {
                        path = _8ballFilePath + GetTableSpriteName(type);
                    }
                }
                Texture2D tex = ScriptSingleton<AssetFiles>.Instant.LoadAsset(path) as Texture2D;
                if (tex != null)
                {
                    int index = (int)type;
                    float pixelsPerUnit = tableSpriteRender[index].sprite.pixelsPerUnit;
                    var rect = tableSpriteRender[index].sprite.rect;
                    tableSpriteRender[index].sprite = Sprite.Create(tex, rect, new Vector2(0.5f, 0.5f), pixelsPerUnit);
                }
            }
        }

        /// <summary>
        /// Maps a piece to its file suffix. Left and right cushions share "_cushion_side.png", and
        /// top and bottom share "_cushion_top.png".
        /// </summary>
        private string GetTableBackgroundSpriteName(TableBackSpriteType type)
        {
            string spriteName = string.Empty;
            switch (type)
            {
                case TableBackSpriteType.Background:
                    {
                        spriteName += "_bottom.png";
                        break;
                    }
                case TableBackSpriteType.CushionLeft:
                    {
                        spriteName += "_cushion_side.png";
                        break;
                    }
                case TableBackSpriteType.CushionTop:
                    {
                        spriteName += "_cushion_top.png";
                        break;
                    }
                case TableBackSpriteType.CushionRight:
                    {
                        spriteName += "_cushion_side.png";
                        break;
                    }
                case TableBackSpriteType.CushionBottom:
                    {
                        spriteName += "_cushion_top.png";
                        break;
                    }
            }
            return spriteName;
        }

        /// <summary>
        /// Opposite walls share one image, the four corner holes share one, and so do the two
        /// center holes.
        /// </summary>
        private string GetTableSpriteName(TableSpriteType type)
        {
            string spriteName = string.Empty;
            switch (type)
            {
                case TableSpriteType.TopWall:
                    {
                        spriteName += "_border_top.png";
                        break;
                    }
                case TableSpriteType.BottomWall:
                    {
                        spriteName += "_border_top.png";
                        break;
                    }
                case TableSpriteType.LeftWall:
                    {
                        spriteName += "_border_left.png";
                        break;
                    }
                case TableSpriteType.RightWall:
                    {
                        spriteName += "_border_left.png";
                        break;
                    }
                case TableSpriteType.LTHoll:
                    {
                        spriteName += "_corner_hole.png";
                        break;
                    }
                case TableSpriteType.RTHoll:
                    {
                        spriteName += "_corner_hole.png";
                        break;
                    }
                case TableSpriteType.LBHoll:
                    {
                        spriteName += "_corner_hole.png";
                        break;
                    }
                case TableSpriteType.RBHoll:
                    {
                        spriteName += "_corner_hole.png";
                        break;
                    }
                case TableSpriteType.CTHoll:
                    {
                        spriteName += "_center_hole.png";
                        break;
                    }
                case TableSpriteType.CBHoll:
                    {
                        spriteName += "_center_hole.png";
                        break;
                    }
            }
            return spriteName;
        }

        /// <summary>
        /// True only for the four cushion pieces, so the background keeps the base art in every
        /// mode.
        /// </summary>
        private bool isChange3CushionTableBackgroundSpriteName(TableBackSpriteType type)
        {
            switch (type)
            {
                case TableBackSpriteType.CushionLeft:
                case TableBackSpriteType.CushionTop:
                case TableBackSpriteType.CushionRight:
                case TableBackSpriteType.CushionBottom:
                    {
                        return true;
                    }
            }
            return false;
        }

        /// <summary>
        /// True for every hole piece, so walls keep the base art.
        /// </summary>
        private bool isChange3CushionTableSpriteName(TableSpriteType type)
        {
            switch (type)
            {
                case TableSpriteType.LTHoll:
                case TableSpriteType.RTHoll:
                case TableSpriteType.LBHoll:
                case TableSpriteType.RBHoll:
                case TableSpriteType.CTHoll:
                case TableSpriteType.CBHoll:
                    {
                        return true;
                    }
            }
            return false;
        }

        //盤面沒有線
        public bool isTableNoLine()
        {
            //沒document
            if (!MonoSingleton<Document>.Verify()) { return false; }

            // Decides whether the table is drawn without lines. With no Document data the answer
            // is false. In exercise matches only non-8-ball modes consult exerOpt. In club races
            // the league row's GameRule2 decides. Otherwise the cached room row's game_RoomRule2
            // decides, with false when no row is found.
            if (GlobalGameData.Instant.matchType == MatchType.Exercise)
            {
                if (GlobalGameData.Instant.gameMode == GameMode.Mode8Pool)
                {
                    return false;
                }
                else
                {
                    return exerOpt.optNoLine;
                }
            }
            else if (GlobalGameData.Instant.matchType == MatchType.ClubRace)
            {
                BS_CLUB_LEAGUE table = TableUtil.clubLeagueTable(UIModelManager.ClubBattle.LeagueState);

                // The two rule types are compared as integers, so this relies on GameRule2 and
                // OptGameRule2 sharing numbering.
                if (table != null && (int)table.GameRule2 == (int)OptGameRule2.notail) {
                    return true;
                }
                return false;
            }
            if (gameTable == null) { gameTable = MonoSingleton<Document>.Instant.Table.FindData<BS_GAMETABLE>(GlobalGameData.Instant.CurrentRoomIndex); }

            if (gameTable == null) { return false; }

            if ((int)gameTable.game_RoomRule2 != (int)OptGameRule2.notail) //盤面
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        //盤面沒有線
        public bool isTNL()
        {
            // Makes the same decision as isTableNoLine, but the exercise check comes before the
            // Document check. In an exercise match it therefore answers from exerOpt even without
            // Document data, where isTableNoLine returns false.
            if (GlobalGameData.Instant.matchType == MatchType.Exercise)
            {
                if (GlobalGameData.Instant.gameMode == GameMode.Mode8Pool)
                {
                    return false;
                }
                else
                {
                    return exerOpt.optNoLine;
                }
            }
            //沒document
            if (!MonoSingleton<Document>.Verify()) { return false; }
            if (GlobalGameData.Instant.matchType == MatchType.ClubRace)
            {
                BS_CLUB_LEAGUE table = TableUtil.clubLeagueTable(UIModelManager.ClubBattle.LeagueState);

                if (table != null && (int)table.GameRule2 == (int)OptGameRule2.notail) {
                    return true;
                }
                return false;
            }
            if (gameTable == null) { gameTable = MonoSingleton<Document>.Instant.Table.FindData<BS_GAMETABLE>(GlobalGameData.Instant.CurrentRoomIndex); }

            if (gameTable == null) { return false; }

            if ((int)gameTable.game_RoomRule2 != (int)OptGameRule2.notail)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Moves ball ballIndex, and its pocketed copy when one exists, to the converted position.
        /// Visibility follows in_game, but when both in_hole and in_hole_store are nonzero the
        /// table ball is hidden and its copy shown. This method only ever turns the copy on;
        /// ShowBall turns it off.
        /// </summary>
        public void SetBallPostion(int ballIndex, BallType ball)
        {
            Vector3 pos = BPCoordinateConverter.FooToUnityPosition(ball);
            ballControllers[ballIndex].gameObject.transform.localPosition = pos;

            if (ballHoleInControllers.Count > 0)
            {
                ballHoleInControllers[ballIndex].gameObject.transform.localPosition = pos;
            }

            ballControllers[ballIndex].gameObject.SetActive(ball.in_game);

            if (ball.in_hole != 0 && ball.in_hole_store != 0)
            {
                ballControllers[ballIndex].gameObject.SetActive(false);
                if (ballHoleInControllers.Count > 0)
                {
                    ballHoleInControllers[ballIndex].gameObject.SetActive(true);
                }
            }
        }

        public void SetBallRotate(int ballIndex, BallType ball)
        {
            Quaternion q = BPCoordinateConverter.FooToUnityRotate(ball);
            // A quaternion whose w is exactly zero is not applied, so both the ball and its copy
            // keep their previous rotation.
            if (q.w != 0)
            {
                Transform t = ballControllers[ballIndex].gameObject.transform;
                t.rotation = q;
                if (ballHoleInControllers.Count > 0)
                {
                    Transform ht = ballHoleInControllers[ballIndex].gameObject.transform;
                    ht.rotation = q;
                }
            }
        }

        /// <summary>
        /// Returns the world position, while SetBallPostion writes the local position under
        /// ballsParent.
        /// </summary>
        public Vector3 GetUnityBallPosition(int ballIndex)
        {
            return ballControllers[ballIndex].transform.position;
        }

        /// <summary>
        /// Hides only the table ball, and unlike ShowHoleInBall it leaves the pocketed copy as it
        /// was.
        /// </summary>
        public void HoleInBall(int ball_id)
        {
            ballControllers[ball_id].gameObject.SetActive(false);
        }

        /// <summary>
        /// Shows the table ball and hides its pocketed copy, reversing ShowHoleInBall.
        /// </summary>
        public void ShowBall(int ball_id)
        {
            ballControllers[ball_id].gameObject.SetActive(true);

            if (ballHoleInControllers.Count > 0)
            {
                ballHoleInControllers[ball_id].gameObject.SetActive(false);
            }
        }

        public void ShowHoleInBall(int ball_id)
        {
            ballControllers[ball_id].gameObject.SetActive(false);

            if (ballHoleInControllers.Count > 0)
            {
                ballHoleInControllers[ball_id].gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Returns "table_1" when there is no Document data. In club races it returns the league
        /// row's RoomTable, or "table_3" when no row exists. Otherwise it returns the cached room
        /// row's game_RoomTable, or "table_1" when none is found.
        /// </summary>
        public string GetTableName()
        {
            string tableName = "table_1";
            //沒document
            if (!MonoSingleton<Document>.Verify()) { return tableName; }
            if (GlobalGameData.Instant.matchType == MatchType.ClubRace)
            {
                tableName = "table_3";
                BS_CLUB_LEAGUE table = TableUtil.clubLeagueTable(UIModelManager.ClubBattle.LeagueState);
                if (table != null)
                {
                    return table.RoomTable;
                }
                return tableName;
            }
            if (gameTable == null) { gameTable = MonoSingleton<Document>.Instant.Table.FindData<BS_GAMETABLE>(GlobalGameData.Instant.CurrentRoomIndex); }

            if (gameTable == null) { return tableName; }

            return gameTable.game_RoomTable;
        }

        /// <summary>
        /// True only in an exercise match outside 8-ball mode with the freeball option set.
        /// </summary>
        public bool isExerciseFreeball()
        {
            if (GlobalGameData.Instant.matchType != MatchType.Exercise) { return false; }
            if (GlobalGameData.Instant.gameMode == GameMode.Mode8Pool) { return false; }
            return exerOpt.optFreeball;
        }

    }

}
