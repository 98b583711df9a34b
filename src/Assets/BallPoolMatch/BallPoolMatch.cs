/*
 * Runs one eight-ball pool match on the client: it tracks which balls are on the table or
 * pocketed, whose turn it is by serial ID, and a small state machine driven by UpdateFrame.
 * OnEnter, or OnEnerRejoin which defers ProcEnterRejoin to the next frame, builds the two players
 * and either an exercise match or a video replay. ChangeMatchState then moves through ShotWait,
 * Shot and ShotResultWait. While in Shot, HoleInCheck records newly pocketed balls each frame, and
 * ShotFinishCheck, once every ball stops and a half-second timer has run, packs cushion, pocket,
 * position and rotation lists for the exercise match or the network session. NextTurn switches the
 * active player, resets spin and cue controls and returns to ShotWait, while opponent results
 * arriving through RecvTurnUserPosAndRotate are written onto the physics balls.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using LordeTec;

namespace LordeTec
{
	public class BallPoolMatch
	{
        MatchType currMacthType = MatchType.Exercise;

		/// <summary>
		/// Always two players; index 0 is the one isMyTurn compares against outside exercise
		/// matches.
		/// </summary>
		Player[] players = new Player[2];
        bool matchUserGameOut = false;
		/// <summary>
		/// True until DecideBallGroup assigns solid and stripe groups; while true, pocketed balls
		/// are not removed from either player's group.
		/// </summary>
		bool breakingStep = true;
		bool breakCueBall = true;
		/// <summary>
		/// Ball IDs 0 to 15 still on the table; holeInBalls holds the pocketed ones, and the code
		/// keeps each ID in at most one of the two lists.
		/// </summary>
		List<int> tableBalls = new List<int>();
		List<int> holeInBalls = new List<int>();

        /// <summary>
        /// Balls pocketed during the current shot only; cleared by NextTurn and turned into
        /// holeInDataList by ShotFinishCheck.
        /// </summary>
        List<int> sendHoleInBalls = new List<int>();
        public ExerciseBall8Match exerciseMatch = null;
        public VideoReplay videoReplay = null;
        List<NetCushionData> cushionDataList = new List<NetCushionData>();
        List<NetHoleInData> holeInDataList = new List<NetHoleInData>();

		BS_GAMETABLE tableGame = null;
        MatchState matchState;
		ElapsedTimer stateTimer = new ElapsedTimer();
        /// <summary>
        /// Position list with one Vect per ball (x, y, ball ID in z); tableRotList holds three
        /// Vects per ball in the same order, which is the layout the rotation loops rely on.
        /// </summary>
        List<Vect> tablePosList = new List<Vect>();
        List<Vect> tableRotList = new List<Vect>();
        /// <summary>
        /// Opponent shot result held until it can be applied; entering Shot clears these lists.
        /// </summary>
        List<int> recvBallInfo = new List<int>();
        List<Vect> recvPosInfo = new List<Vect>();
        List<Vect> recvRotInfo = new List<Vect>();

        bool freeCueBall = false;

		/// <summary>
		/// The serial ID of the player whose turn it is; turn lookups compare against players'
		/// serialID rather than an array index.
		/// </summary>
		long currTurnSerialID = 0;
        int first_collision_ball_id = 0;

        NetMatchSyncStep currNetSyncStep;
        /// <summary>
        /// Set by OnEnerRejoin so that ProcEnterRejoin runs on the next UpdateFrame instead of at
        /// once.
        /// </summary>
        bool isNeedRejoinProc = false;
        /// <summary>
        /// Set by OnEnter and cleared by OnExit, so Instant is null outside a match.
        /// </summary>
        static BallPoolMatch _Instant = null;
		public static BallPoolMatch Instant
		{
			get
			{
				return _Instant;
			}
		}

        public MatchType CurrMatchType
        {
            get
            {
                return currMacthType;
            }
        }

        public bool isBreakingStep
        {
            get
            {
                return breakingStep;
            }
        }

        public bool isBreakCueBall
        {
            get
            {
                return breakCueBall;
            }
        }

        public bool isFreeCueBall
        {
            get
            {
                return freeCueBall;
            }
        }

        public NetMatchSyncStep CurrNetMatchSyncStep
        {
            get
            {
                return currNetSyncStep;
            }
        }
		/// <summary>
		/// Match가 시작할때 플레이어 데이터 셋팅
		/// </summary>
		void SetPlayerUIData()
		{
            PlayerUI player1 = InGameUI.Instant.GetPlayerUIComponent((int)PlayerIndex.Index_Player1);
            PlayerUI player2 = InGameUI.Instant.GetPlayerUIComponent((int)PlayerIndex.Index_Player2);
			player1.ownerPlayer = players[0];
			player2.ownerPlayer = players[1];

			player1.SetUserData();
			player2.SetUserData();

			CueController.Instant.ResetCueTexture();


            CueMasseUI.Instant.ChangeCue();
		}

        /// <summary>
        /// 입구에 들어간 공 체크
        /// </summary>
        void HoleInCheck(float fElapsed)
        {
            BallsType ballType = GameManager.Instant.GetBallsType();
            for (int i = 0; i < ballType.ball.Length; ++i)
            {
                var ball = ballType.ball[i];
                if (!ball.in_game)
                {
                    if (!holeInBalls.Contains(i))
                    {
                        // SE
                        if (i == 0)
                            MonoSingleton<JukeBox>.Instant.Play("FOUL");
                        // Sinking the 8 ball plays the foul sound only when the current player no
                        // longer holds the 8 ball as a target.
                        if (i == 8)
                        {
                            var play = GetCurrTurnPlayer();
                            if (!play.Have8Ball)
                                MonoSingleton<JukeBox>.Instant.Play("FOUL");
                        }

                        holeInBalls.Add(i);
                        tableBalls.Remove(i);
                        AGGameManager.Instant.HoleInBall(i);

                        sendHoleInBalls.Add(i);
                        if (exerciseMatch != null)
                        {
                            exerciseMatch.HoleInBall(BallPhysic.first_collision_ball_id(), i);
                        }

                        // After the break, an object ball goes to the player whose group matches
                        // its type: for ball 3 (solid), if player 1 plays solids it leaves player
                        // 1's group, otherwise player 2's.
                        if (i != 0 && i != 8)
                        {
                            if (!breakingStep)
                            {
                                var type = ConvertPlayBallType(i);
                                var currPlayBallType = players[(int)PlayerIndex.Index_Player1].CurrPlayBallType;
                                if (currPlayBallType == type)
                                    players[(int)PlayerIndex.Index_Player1].RemoveBall(i);
                                else
                                    players[(int)PlayerIndex.Index_Player2].RemoveBall(i);
                            }

                        }
                        else
                        {

                            // 8번은 별도 처리
                            if (i == 8)
                            {
                                if (!breakingStep)
                                {
                                    // The 8 ball is always taken from the player whose turn it is,
                                    // matched by serial ID.
                                    if (players[(int)PlayerIndex.Index_Player1].serialID == currTurnSerialID)
                                        players[(int)PlayerIndex.Index_Player1].Remove8Ball();
                                    else
                                        players[(int)PlayerIndex.Index_Player2].Remove8Ball();
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Maps a one-based pocket number from physics to the game's pocket index through the
        /// table: for example 1 becomes index 0 and yields 4, and 6 yields 3. Input outside 1 to 6
        /// throws IndexOutOfRangeException.
        /// </summary>
        public int ConvertFooHoleIdToGame(int fooHoleIn)
        {
            // Hole 0번이 왼쪽으로 되도록 1~6을 게임에서 0~5 로 변경..
            int[] nIDMap = { 4, 1, 5, 2, 0, 3 };
            fooHoleIn -= 1;
            return nIDMap[fooHoleIn];
        }
        /// <summary>
        /// 모든 공의 정지 체크
        /// </summary>
        void ShotFinishCheck(float fElapsed)
        {
            stateTimer.UpdateFrame(fElapsed);
            if (stateTimer.isFinish() && GameManager.Instant.isShotFinish())
            {
                //Cushion 횟수를 서버에 보내줌..
                cushionDataList.Clear();

                BallsType ballType = GameManager.Instant.GetBallsType();
                // Starts at 1 so the cue ball only joins the cushion list through the
                // first-wall-hit check below.
                for (int i = 1; i < ballType.nr; i++)
                {
                    if (ballType.ball[i].wallcnt > 0)
                    {
                        NetCushionData cushionData = new NetCushionData();
                        cushionData.ballId = i;
                        cushionDataList.Add(cushionData);
                    }
                }

                // 큐볼이 먼저 쿠션과 부딪혔으면 ballid 0으로 셋팅..
                if (BallPhysic.is_queball_first_wall_collision())
                {
                    NetCushionData cushionData = new NetCushionData();
                    cushionData.ballId = 0;
                    cushionDataList.Add(cushionData);
                }

                //Hole in 된 볼 정보를 서버에 보내줌.
                holeInDataList.Clear();
                // Pairs each ball pocketed this shot with the game pocket index from the stored
                // hole number.
                for (int i = 0; i < sendHoleInBalls.Count; i++)
                {
                    NetHoleInData holeData = new NetHoleInData();
                    holeData.holeInBallId = sendHoleInBalls[i];

                    BallType ballData = GameManager.Instant.GetBall(holeData.holeInBallId);
                    holeData.holdId = ConvertFooHoleIdToGame(ballData.in_hole_store);

                    holeInDataList.Add(holeData);
                }

                //모든 공의 위치를 세팅
                tablePosList.Clear();
                for (int i = 0; i < ballType.nr; i++)
                {
                    // Pocketed object balls are left out of the position list; a pocketed cue ball
                    // is added back at its initial center so it stays on the table.
                    if (!ballType.ball[i].in_game)
                    {
                        //홀인 공일경우 큐가 보상되도록..
                        if (i == 0)
                        {
                            Vect InCueBallCenter = GameManager.Instant.GetInitCueBallCenter();
                            // The ball ID goes in z so the receiver can tell which ball each entry
                            // belongs to.
                            Vect BallPos = new Vect(InCueBallCenter.x, InCueBallCenter.y, i);
                            tablePosList.Add(BallPos);
                        }
                    }
                    else
                    {
                        Vect BallPos = new Vect(ballType.ball[i].r.x, ballType.ball[i].r.y, i);
                        tablePosList.Add(BallPos);
                    }
                }


                // Must skip and include exactly the same balls as the position loop, three entries
                // per ball, because receivers index position entry i / 3 for rotation entry i.
                tableRotList.Clear();
                //모든 공의 회전 정보를 셋팅..
                for (int i = 0; i < ballType.nr; i++)
                {
                    if (!ballType.ball[i].in_game)
                    {
                        if (i == 0)
                        {
                            //q.x,q.y,q.z 담아준다..
                            for (int nRot = 0; nRot < 3; nRot++)
                            {
                                // A pocketed cue ball gets three zero rows to keep the alignment
                                // with its position entry.
                                Vect qPos = new Vect(0.0f, 0.0f, 0.0f);
                                tableRotList.Add(qPos);
                            }
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else
                    {

                        //q.x,q.y,q.z 담아준다..
                        for (int nRot = 0; nRot < 3; nRot++)
                        {
                            Vect qPos = new Vect(ballType.ball[i].b[nRot].x, ballType.ball[i].b[nRot].y, ballType.ball[i].b[nRot].z);
                            tableRotList.Add(qPos);
                        }
                    }
                }
                first_collision_ball_id = BallPhysic.first_collision_ball_id();
                

                if (exerciseMatch != null)
                {
                    exerciseMatch.TurnEnd(sendHoleInBalls, first_collision_ball_id, cushionDataList);
                }
                else
                {
                    // In network play the result goes to the server; in exercise play the exercise
                    // match gets the pocketed ball IDs directly.
                    MonoSingleton<NetworkSession>.Instant.On_rq_pvp_shot_result_b(first_collision_ball_id,
                                                                                              holeInDataList,
                                                                                              cushionDataList,
                                                                                              tablePosList,
                                                                                              tableRotList);
                }

                if (MatchHelper.isVideoReplay())
                {
                    videoReplay.SendShotResult();
                }

                ChangeMatchState(MatchState.ShotResultWait);

            }
        }

        /// <summary>
        /// Unlike CueControlTurnOn, this skips the null checks and does not set a recommended cue
        /// angle.
        /// </summary>
        void CallPocketCueControlTurnOn()
        {
            if (isMyTurn())
            {
                CuePowerUI.Instant.TurnOn();
                BallSpinButtonUI.Instant.TurnOn();
            }

            CueController.Instant.TurnOn();
        }

        void CueControlTurnOff()
        {
            CuePowerUI.Instant.TurnOff();
            BallSpinButtonUI.Instant.TurnOff();
            CueController.Instant.TurnOff();
        }


        /// <summary>
        /// Plays the break, free-ball or turn notice; free-ball notices show only on the local
        /// player's turn. When the cue ball is free, a pocketed-cue or no-hit notice is played
        /// first when it applies, followed by the FreeBall notice.
        /// </summary>
        void TurnNotifyText(long serialID, bool breakCueBall, bool freeCueBall, float turnTime)
        {
            int nfirstCollisionBallId = 0;
            BallsType ballType = GameManager.Instant.GetBallsType();
            for (int i = 1; i < ballType.nr; i++)
            {
                if (ballType.ball[i].wallcnt > 0)
                {
                    nfirstCollisionBallId++;
                }
            }

            if (breakCueBall)
            {
                NotifyDisplayUI.Instant.PlayNotifyText(NotifyDisplayUI.PlayNotifyType.CueBreakBall);
            }
            else if (isMyTurn())
            {
                if (freeCueBall)
                {
                    if (holeInBalls.Contains(0))
                    { 
                        NotifyDisplayUI.Instant.PlayNotifyText(NotifyDisplayUI.PlayNotifyType.CueBallPocket);
                    }
                    else if (BallPhysic.first_collision_ball_id() < 0)
                    {
                        NotifyDisplayUI.Instant.PlayNotifyText(NotifyDisplayUI.PlayNotifyType.CueBallNotHit);
                    }

                    NotifyDisplayUI.Instant.PlayNotifyText(NotifyDisplayUI.PlayNotifyType.FreeBall);
                }
                else
                {
                    NotifyDisplayUI.Instant.PlayNotifyText(NotifyDisplayUI.PlayNotifyType.Turn);
                }
            }
        }

        /// <summary>
        /// Decides whether the player must call a pocket before shooting. It returns false in
        /// exercise matches, without a game table, and in standard rules. Under the call rule it
        /// returns true only when it is not a break shot, the player has a group, no group balls
        /// remain and the 8 ball is still held; any other room rule returns true.
        /// </summary>
        bool isCallTurn()
        {
            if (exerciseMatch != null)
            {
                return false;
            }

            if (tableGame == null)
            {
                return false;
            }

            if (tableGame.game_RoomRule1 == BS_DATA.EGAME_ROOM_RULE1._3CUSHION_STANDARD ||
               tableGame.game_RoomRule1 == BS_DATA.EGAME_ROOM_RULE1._8BALL_STANDARD)
            {
                return false;
            }


            if (tableGame.game_RoomRule1 == BS_DATA.EGAME_ROOM_RULE1._8BALL_CALL)
            {
                var player = GetCurrTurnPlayer();
                if (isBreakCueBall || (player.HaveBalls.Count > 0) || player.CurrPlayBallType == PlayBallType.None || player.Have8Ball == false)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Builds fresh players and, outside replay, fills tableBalls with 0 to 15; exercise
        /// matches also get an ExerciseBall8Match. Replay mode builds only players and a
        /// VideoReplay, and AssignVideoReplayTableSetting later fills the ball lists.
        /// </summary>
        void ProcEnter(MatchType matchType)
        {
            currMacthType = matchType;

            if (!MatchHelper.isVideoReplay())
            {
                for (int i = 0; i < 2; ++i)
                {
                    players[i] = new Player();
                    players[i].arrayIndex = i;
                }

                for (int i = 0; i < 16; ++i)
                {
                    tableBalls.Add(i);
                }

                if (isExerciseMatch())
                {
                    ProfileAccount profile = MonoSingleton<NetData>.Instant.AccountProfile.account;

                    players[0].grade = 101;
                    players[1].grade = 101;


                    exerciseMatch = new ExerciseBall8Match();
                    exerciseMatch.OnEnter(this);

                }
            }
            else
            {
                for (int i = 0; i < 2; ++i)
                {
                    players[i] = new Player();
                    players[i].arrayIndex = i;
                }

                videoReplay = new VideoReplay();
                videoReplay.On8BallEnter(this);
            }


            if (MonoSingleton<Document>.Verify())
                tableGame = MonoSingleton<Document>.Instant.Table.FindData<BS_GAMETABLE>(GlobalGameData.Instant.CurrentRoomIndex);

            MonoSingleton<JukeBox>.Instant.Play("RACK");
            MonoSingleton<JukeBox>.Instant.Play("GAME_START", false, 0.9f);
        }

        /// <summary>
        /// Rebuilds a match from server rejoin data: player identities, flags, ball positions and
        /// rotations, ball groups, turn owner and timers, cue controls, and any selected call
        /// pocket. It ends in ShotWait.
        /// </summary>
        void ProcEnterRejoin()
        {
            Player player1 = GetPlayer(0);
            Player player2 = GetPlayer(1);

            // 유저 데이타 세팅..
            MatchPlayerInfo info = MonoSingleton<NetData>.Instant.MatchPlayer1;
            MatchPlayerInfo info2 = MonoSingleton<NetData>.Instant.MatchPlayer2;

            player1.serialID = info.serialID;
            player1.nickName = info.nickName;
            player1.grade = info.grade;
            player1.lv = info.lv;
            player1.userProfile = info.profileURL;

            player2.serialID = info2.serialID;
            player2.nickName = info2.nickName;
            player2.grade = info2.grade;
            player2.lv = info2.lv;
            player2.userProfile = info2.profileURL;

            // 재접속 정보 셋팅..
            MatchRejoinInfo rejoinInfo = MonoSingleton<NetData>.Instant.MatchRejoin;

            // Bit 0x1 sets the break-cue-ball flag and bit 0x8 the free-cue-ball flag; the switch
            // below then overrides breakCueBall for the exact values 0, 1 and 2.
            if ((rejoinInfo.matchState & 0x1) != 0)
                breakCueBall = true;
            else
                breakCueBall = false;
            
            if ((rejoinInfo.matchState & 0x8) != 0)
                freeCueBall = true;
            else
                freeCueBall = false;

            switch (rejoinInfo.matchState)
            {
                case 0:
                    breakCueBall = false;
                    break;
                case 1:
                    breakCueBall = true;
                    break;
                case 2:
                    breakCueBall = false;
                    break;
                default:
                    break;
            }

            // Table 위치 잡아 주기..
            holeInBalls.Clear();

            recvPosInfo = BallMathConverter.ConvertByteListToVectList(rejoinInfo.tableBytePosInfo);
            recvRotInfo = BallMathConverter.ConvertByteListToVectList(rejoinInfo.tableByteRotInfo);

            // With no received positions tableBalls keeps its current contents, and holeInBalls is
            // rebuilt from it.
            if (recvPosInfo != null && recvPosInfo.Count > 0)
            {
                tableBalls.Clear();
            }

            if (recvPosInfo != null)
            {
                for (int i = 0; i < recvPosInfo.Count; i++)
                {
                    int nBallID = (int)recvPosInfo[i].z;
                    tableBalls.Add(nBallID);     
                }
            }

            // Any ID from 0 to 15 missing from the received positions counts as pocketed.
            for (int i = 0; i < 16; i++)
            {
                if (tableBalls.Contains(i) == false)
                {
                    holeInBalls.Add(i);
                    AGGameManager.Instant.ShowHoleInBall(i);
                }
            }

            if (recvPosInfo != null && recvPosInfo.Count > 0)
            {
                BallsType ballType = GameManager.Instant.GetBallsType();


                
                // Every ball is marked out first so that only balls with received positions end up
                // in game.
                for (int i = 0; i < 16; i++)
                {
                    
                    ballType.ball[i].in_game = false;
                }

                for (int i = 0; i < recvPosInfo.Count; i++)
                {
                    int nBallID = (int)recvPosInfo[i].z;
                   
                    ballType.ball[nBallID].r = new Vect(recvPosInfo[i].x, recvPosInfo[i].y);
                    ballType.ball[nBallID].in_game = true;
                }

                // Starts at 1, so only object balls are placed in the outlet, each at the next
                // slot index.
                int count = 0;
                for (int i = 1; i < 16; i++)
                {
                    if (ballType.ball[i].in_game == false)
                    {
                        BallPhysic.force_position_holein_outlet(ballType.ball[i], count);
                        count++;
                    }
                }

                // Cue가 포션인경우..
                if (rejoinInfo.cueBallBytePos != null && rejoinInfo.cueBallBytePos.Count > 0)
                {
                    Vector2 vCuePos = BallMathConverter.ConvertByteListToVector2(rejoinInfo.cueBallBytePos);
                    ballType.ball[0].r = new Vect(vCuePos.x, vCuePos.y, 0);
                }

                // 볼 회전..
                for (int i = 0; i < recvRotInfo.Count; i++)
                {
                    int index = i / 3;
                    int index1 = (int)recvPosInfo[index].z;
                    int index2 = i % 3;
                    ballType.ball[index1].b[index2] = new Vect(recvRotInfo[i].x, recvRotInfo[i].y, recvRotInfo[i].z);
                }
            }

            bool break_shot;
            // Bit 0x2 marks a break shot; ball groups are assigned only when neither the break
            // flag nor this bit is set.
            if ((rejoinInfo.matchState & 0x2) != 0 )
                break_shot = true;
            else
                break_shot = false;
            if (breakCueBall == false  && break_shot == false)
            {
                PlayBallType myballtype = PlayBallType.SolidBall;
                // myBall 1 means stripes for the local account, any other value solids; the
                // opponent gets the other group.
                if (rejoinInfo.myBall == 1)
                    myballtype = PlayBallType.StripeBall;

                Instant.DecideBallGroup(MonoSingleton<NetData>.Instant.AccountProfile.account.serialID, myballtype);
            }

            currTurnSerialID = rejoinInfo.turnPlayer;
            if (players[0].serialID == rejoinInfo.turnPlayer)
            {
                players[(int)PlayerIndex.Index_Player1].SetPlayTurn(PlayTurn.TurnOn);
                players[(int)PlayerIndex.Index_Player2].SetPlayTurn(PlayTurn.TurnOff);
            }
            else
            {
                players[(int)PlayerIndex.Index_Player2].SetPlayTurn(PlayTurn.TurnOn);
                players[(int)PlayerIndex.Index_Player1].SetPlayTurn(PlayTurn.TurnOff);
            }

            Player currPlayer = GetCurrTurnPlayer();
            // Times arrive in milliseconds: 30000 becomes 30 seconds.
            currPlayer.SetPlayTurnTime(rejoinInfo.turnTime / 1000.0f);
            currPlayer.SetPlayRemainTime(rejoinInfo.remainTime / 1000.0f);

            if (BallSpinUI.Instant != null)
            {
                BallSpinUI.Instant.Reset();
            }
            BallSpinButtonUI.Instant.Reset();
            if (breakCueBall == false && isCallTurn())
            {
                CueControlTurnOff();
                RuleCallMarkUI.Instant.TurnOn();
            }
            else
            {
                CueControlTurnOn();
                RuleCallMarkUI.Instant.TurnOff();
            }

            // The pocket selection sits in the low six bits above bit 16: pocketState 0x40000
            // gives 4, bit 2 is set, so pocket 2 is reselected. Only the lowest set bit is used.
            int nSelectPocketState = rejoinInfo.pocketState >> 16;
            if ((nSelectPocketState & 0x3F) > 0)
            {
                for (int i = 0; i < 6; ++i)
                {
                    if ((nSelectPocketState & (1 << i)) > 0)
                    {
                        NetCallPocketSelect(i);
                        break;
                    }
                }
            }

            SetPlayerUIData();
            ChangeMatchState(MatchState.ShotWait);
        }

        void ProcMatchKeepRejoin()
        {

        }

        /// <summary>
        /// Writes the opponent's final table onto the physics balls. Received positions are applied
        /// and those balls forced back into game. Balls missing from the result that are still in
        /// game locally are moved to the outlet and treated as pocketed.
        /// </summary>
        void ApplyRecvShotResultTurnUserData()
        {
            if (recvPosInfo == null || recvRotInfo == null)
            {
                return;
            }

            // Starts with every ball ID; each received position removes its ID, leaving only balls
            // absent from the result.
            List<int> balls = new List<int>();
            BallsType ballType = GameManager.Instant.GetBallsType();

            for (int i = 0; i < ballType.nr; i++)
            {
                balls.Add(i);
            }


            // Table 위치 잡아 주기..
            if (recvPosInfo != null)
            {
                for (int i = 0; i < recvPosInfo.Count; i++)
                {
                    int nBallID = (int)recvPosInfo[i].z;

                    // ballPhysic으로 위치 변경... 
                    if (ballType.ball[nBallID].in_game == false && nBallID != 0)
                    {
                        holeInBalls.Remove(nBallID);
                        tableBalls.Add(nBallID);

                        AGGameManager.Instant.ShowBall(nBallID);
                    }

                    //Stop된 볼들 정보 다시 셋팅..
                    ballType.ball[nBallID].r = new Vect(recvPosInfo[i].x, recvPosInfo[i].y);
                    ballType.ball[nBallID].in_game = true;
                    ballType.ball[nBallID].in_hole = 0;
                    ballType.ball[nBallID].in_hole_store = 0;
                    ballType.ball[nBallID].in_outlet = 1;

                    balls.Remove(nBallID);
                }

                // 볼 회전..
                for (int i = 0; i < recvRotInfo.Count; i++)
                {
                    int index = i / 3;
                    int index1 = (int)recvPosInfo[index].z;
                    int index2 = i % 3;
                    ballType.ball[index1].b[index2] = new Vect(recvRotInfo[i].x, recvRotInfo[i].y, recvRotInfo[i].z);
                }
            }

            // Counts absent balls already out of game; the count is passed as the outlet slot
            // index when placing the newly pocketed ones.
            int nHoleInCount = 0;

            for (int i = 0; i < balls.Count; i++)
            {
                int id = balls[i];
                if (!ballType.ball[id].in_game)
                {
                    nHoleInCount++; ;
                }
            }

            for (int i = 0; i < balls.Count; i++)
            {
                //홀아웃된 볼의 정보를 정리한다..
                int id = balls[i];
                if (ballType.ball[id].in_game)
                {
                    BallPhysic.force_position_holein_outlet(ballType.ball[id], nHoleInCount);


                    holeInBalls.Add(id);
                    tableBalls.Remove(id);

                    AGGameManager.Instant.HoleInBall(id);

                    if (id != 0 && id != 8)
                    {
                        // Same group bookkeeping as HoleInCheck, so ownership matches whichever
                        // path saw the pocketing.
                        if (!breakingStep)
                        {
                            var type = ConvertPlayBallType(id);
                            var currPlayBallType = players[(int)PlayerIndex.Index_Player1].CurrPlayBallType;
                            if (currPlayBallType == type)
                                players[(int)PlayerIndex.Index_Player1].RemoveBall(id);
                            else
                                players[(int)PlayerIndex.Index_Player2].RemoveBall(id);
                        }
                    }
                    else
                    {

                        // 8번은 별도 처리
                        if (id == 8)
                        {
                            if (!breakingStep)
                            {
                                if (players[(int)PlayerIndex.Index_Player1].serialID == currTurnSerialID)
                                    players[(int)PlayerIndex.Index_Player1].Remove8Ball();
                                else
                                    players[(int)PlayerIndex.Index_Player2].Remove8Ball();
                            }
                        }
                    }
                }

            }
        }


		/// <summary>
		/// 게임 진입 초기화
		/// </summary>
		public void OnEnter(MatchType matchType)
		{
			_Instant = this;

            ProcEnter(matchType);
		}

        /// <summary>
        /// Runs normal entry first; the rejoin state is applied on the next UpdateFrame, which
        /// needs players already created.
        /// </summary>
        public void OnEnerRejoin(MatchType matchType)
        {
            OnEnter(matchType);
            isNeedRejoinProc = true;
        }

		/// <summary>
		/// 게임 진행중 실행될 부분
		/// </summary>
		public void UpdateFrame(float fElapsed)
		{
            if (videoReplay != null)
            {
                videoReplay.UpdateFrame(fElapsed);
            }

            if (!MatchHelper.isVideoReplay())
            {
                if (isNeedRejoinProc)
                {
                    ProcEnterRejoin();
                    isNeedRejoinProc = false;
                }

                for (int i = 0; i < 2; ++i)
                {
                    players[i].UpdateFrame(fElapsed);
                }

                if (exerciseMatch != null)
                {
                    exerciseMatch.UpdateFrame(fElapsed);
                }
            }

            ATCkManager.Instant.LordeTecU(fElapsed);

			switch (matchState)
			{
            case MatchState.TurnWait:
                break;
            case MatchState.ShotWait:
                break;
			case MatchState.Shot:
				HoleInCheck(fElapsed);
				ShotFinishCheck(fElapsed);
				break;
            }
		}

		public void OnExit()
		{
			_Instant = null;
		}

        public void MatchUerGameOut()
        {
            matchUserGameOut = true;
        }

		/// <summary>
		/// Runs the entry work for the new state before assigning matchState, so inside the
		/// handlers matchState still holds the previous state.
		/// </summary>
		public void ChangeMatchState(MatchState state)
		{
			switch (state)
			{
            case MatchState.Start:
                SetPlayerUIData();
                ChangeMatchState(MatchState.TurnWait);
                break;
            case MatchState.TurnWait:
                break;
            case MatchState.ShotWait:
                // ShotWait pauses the physics update; entering Shot resumes it.
                GameManager.Instant.SetUpdatePause(true);
				break;
			case MatchState.Shot:

                if (recvBallInfo != null)
                    recvBallInfo.Clear();
                if (recvPosInfo != null)
                    recvPosInfo.Clear();
                if (recvRotInfo != null)
                    recvRotInfo.Clear();

				if (exerciseMatch != null)
				{
					exerciseMatch.CueShot();
				}
				GameManager.Instant.SetUpdatePause(false);


				// The 0.5 second timer makes ShotFinishCheck wait at least that long before it can
				// call the shot finished.
				stateTimer.StartTimer(0.5f);

				var player = GetCurrTurnPlayer();
				player.SetPlayTurn(PlayTurn.TurnShot);
				CuePowerUI.Instant.TurnOff();

                break;
            case MatchState.ShotResultWait:
                    // Applies a buffered opponent result on entry unless this is a mission stage
                    // exercise; data that came earlier in another state waits here.
                    if (isExerciseMatch() == false
                        || (isExerciseMatch() && MatchHelper.isMissionStage() == false))
                    {
                        if (isMyTurn() == false && recvPosInfo != null)
                        {
                            if (recvPosInfo.Count > 0)
                            {
                                ApplyRecvShotResultTurnUserData();
                            }
                        }
                    }
              break;
			}

			matchState = state;
		}

		public MatchState GetMatchState()
		{
			return matchState;
		}

		
		/// <summary>
		/// 공종류 분류
		/// </summary>
		public void DecideBallGroup(long serialID, PlayBallType type)
		{
			PlayBallType other = PlayBallType.SolidBall;
			
			if (type == PlayBallType.SolidBall)
				other = PlayBallType.StripeBall;

			if (serialID == players[(int)PlayerIndex.Index_Player1].serialID)
			{
				players[(int)PlayerIndex.Index_Player1].SetPlayBallType(type, tableBalls);
				players[(int)PlayerIndex.Index_Player2].SetPlayBallType(other, tableBalls);
			}
			else
			{
				players[(int)PlayerIndex.Index_Player2].SetPlayBallType(type, tableBalls);
				players[(int)PlayerIndex.Index_Player1].SetPlayBallType(other, tableBalls);
			}
			breakingStep = false;
			// break에서 제외..
		}

		/// <summary>
		/// 턴 전환
		/// </summary>
		public void NextTurn(long serialID, bool breakCueBall, bool freeCueBall, float turnTime, int suddenDeath)
		{
            CueController.Instant.TurnFinish();

            bool bTurnChange = true;
            if (currTurnSerialID == serialID)
                bTurnChange = false;

			currTurnSerialID = serialID;
            if (bTurnChange)
            {
                TurnNotifyText(serialID, breakCueBall, freeCueBall, turnTime);
            }
			this.breakCueBall = breakCueBall;
			this.freeCueBall = freeCueBall;

			// Lets HoleInCheck record the cue ball again if it is pocketed on the next shot.
			holeInBalls.Remove(0);

			// 턴을 넘기고 holein된 볼 초기화
			sendHoleInBalls.Clear();

			if (players[(int)PlayerIndex.Index_Player1].serialID == serialID)
			{
				players[(int)PlayerIndex.Index_Player1].SetPlayTurn(PlayTurn.TurnOn);
				players[(int)PlayerIndex.Index_Player2].SetPlayTurn(PlayTurn.TurnOff);

                players[(int)PlayerIndex.Index_Player1].SetPlayTurnTime(turnTime);                
			}
			else
			{
				players[(int)PlayerIndex.Index_Player2].SetPlayTurn(PlayTurn.TurnOn);
				players[(int)PlayerIndex.Index_Player1].SetPlayTurn(PlayTurn.TurnOff);

                players[(int)PlayerIndex.Index_Player2].SetPlayTurnTime(turnTime);                
			}

            if (BallSpinUI.Instant != null)
            {
                BallSpinUI.Instant.Reset();
            }
            BallSpinButtonUI.Instant.Reset();
            // On a call turn the cue stays off and the call mark shows until a pocket is chosen
            // through UXCallPocketSelect or NetCallPocketSelect.
            if (breakCueBall == false && isCallTurn())
            {
                CueControlTurnOff();
                RuleCallMarkUI.Instant.TurnOn();
            }
            else
            {
                CueControlTurnOn();
            }       

            // breakCueBall 일때 큐의 위치를 잡아준다..
            if (breakCueBall)
            {
                GameManager.Instant.InitCueBallBreakCenter();
                
            }
            else
            {
                // A free ball or a pocketed cue ball makes the cue ball free; a pocketed one is
                // first reset to the center and handed to the cue controller's hole-in placement.
                if (freeCueBall == true || GameManager.Instant.isBallInHole(0) == true)
                {
                    // CueBall을 Free하게 보내준다..
                    if (GameManager.Instant.isBallInHole(0))
                    {
                        GameManager.Instant.InitCueBallCenter();

                        CueController.Instant.HoleInFreeBallCollision();
                    }                   
                    AGGameManager.Instant.ShowBall(0);
                    this.freeCueBall = true;
                }
            }

            // Clears spin, strength, cut shot and masse angle so each turn starts from the same
            // cue setup.
            GameManager.Instant.SetSpinUIValue(0,0);
            GameManager.Instant.SetSpinStrength(0,0);
            GameManager.Instant.SetCutShotValue(0.5);
            GameManager.Instant.CueMasseAngle(-83.0f);


			InGameUI.Instant.NextTurn();

            ShotRecordManager.Instant.NextTurn();

            // Entering ShotWait pauses physics until the next shot.
            ChangeMatchState(MatchState.ShotWait);

            if (breakCueBall == false && bTurnChange)
            {
                MonoSingleton<JukeBox>.Instant.Play("YOUR_TURN", false, 0.9f);
            }
        }

        /// <summary>
        /// Local pocket choice: turns the cue on and sends the call to the server;
        /// NetCallPocketSelect only turns the cue on, for choices that come from elsewhere.
        /// </summary>
        public void UXCallPocketSelect(int callId)
        {
            CallPocketCueControlTurnOn();
            MonoSingleton<NetworkSession>.Instant.On_rq_pvp_call_pocket(callId);
        }

        public void NetCallPocketSelect(int callId)
        {
            CallPocketCueControlTurnOn();
        }

        public void AssignVideoReplayData(long turnSerialID, bool breakingStep, bool breakCueBall)
        {
            currTurnSerialID = turnSerialID;
            this.breakingStep = breakingStep;
            this.breakCueBall = breakCueBall;
        }

        /// <summary>
        /// Rebuilds tableBalls and holeInBalls from the physics in-game flags, showing each ball
        /// that is out of game as pocketed.
        /// </summary>
        public void AssignVideoReplayTableSetting()
        {
            holeInBalls.Clear();
            tableBalls.Clear();

            BallsType ballType = GameManager.Instant.GetBallsType();
            for (int i = 0; i < ballType.nr; i++)
            {
                if (ballType.ball[i].in_game == false)
                {
                    holeInBalls.Add(i);
                    AGGameManager.Instant.ShowHoleInBall(i);
                }
                else
                {
                    tableBalls.Add(i);
                }
            }
        }

        /// <summary>
        /// Power and spin controls follow isMyTurn, while the cue itself always turns on. A
        /// recommended angle is set only outside a break shot and when setBestCueAngle is true.
        /// </summary>
        public void CueControlTurnOn(bool setBestCueAngle = true)
        {
            if (isMyTurn())
            {
                if (CuePowerUI.Instant != null)
                {
                    CuePowerUI.Instant.TurnOn();
                }
                if (BallSpinButtonUI.Instant != null)
                {
                    BallSpinButtonUI.Instant.TurnOn();
                }
            }
            else
            {
                if (CuePowerUI.Instant != null)
                {
                    CuePowerUI.Instant.TurnOff();
                }
                if (BallSpinButtonUI.Instant != null)
                {
                    BallSpinButtonUI.Instant.TurnOff();
                }
            }

            if (CueController.Instant != null)
            {
                CueController.Instant.TurnOn();

                if (MatchHelper.isBreakCueBall() == false)
                {
                    if (setBestCueAngle == true)
                    {
                        double fAngle = MatchHelper.GetBestCueAngle();
                        CueController.Instant.SetRecommendedCueAngle(fAngle);
                    }
                }
            }
        }

		public Player GetPlayer(int index)
		{
			// Returns null for an index at or above the player count; a negative index throws.
			if (index >= (int)PlayerIndex.Index_OnMatchCount)
				return null;
			return players[index];
		}

		public Player GetPlayerFromSerialID(long serialID)
		{
			for (int i = 0; i < (int)PlayerIndex.Index_OnMatchCount; ++i)
			{
				if (players[i].serialID == serialID)
				{
					return players[i];
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the first player whose serial ID differs from the current turn, or null if both
		/// match it.
		/// </summary>
		public Player GetPrevTurnPlayer()
		{
			for (int i = 0; i < (int)PlayerIndex.Index_OnMatchCount; ++i)
			{
				if (players[i].serialID != currTurnSerialID)
				{
					return players[i];
				}
			}
			return null;
		}
		public Player GetCurrTurnPlayer()
		{
			return GetPlayerFromSerialID(currTurnSerialID);
		}
		
		public long GetCurrTurnSerialID()
		{
			return currTurnSerialID;
		}

        public bool isExerciseMatch()
        {
            if (CurrMatchType == MatchType.GemMarket
                || CurrMatchType == MatchType.Exercise
                || CurrMatchType == MatchType.MissionStage)
            {
                return true;
            }

            return false;
        }

        public bool isMyTurn()
        {
            // Exercise matches count every turn as the local player's; otherwise only a turn owned
            // by players[0] is.
            if (isExerciseMatch())
                return true;

            if (currTurnSerialID == players[0].serialID)
                return true;

            return false;
        }

		public PlayBallType ConvertPlayBallType(int ball_id)
		{
			// IDs below 8 are solids and anything else is stripes, so 8 itself maps to stripes;
			// callers here skip 0 and 8 before using it.
			if (ball_id < 8)
				return PlayBallType.SolidBall;
			else
				return PlayBallType.StripeBall;
		}

		/// <summary>
		/// Solids check pocketed IDs below 8, which includes the cue ball while it is in
		/// holeInBalls; stripes check IDs above 8, so the 8 ball never counts. For example,
		/// holeInBalls {3} with exclude 3 gives false for solids.
		/// </summary>
		public bool isExistHoleIn(PlayBallType type, int exclude_ball_id)
		{
			if (type == PlayBallType.SolidBall)
			{
				foreach (int ball_id in holeInBalls)
				{
					if (ball_id < 8 && ball_id != exclude_ball_id)
						return true;
				}
			}
			else
			{
				foreach (int ball_id in holeInBalls)
				{
					if (ball_id > 8 && ball_id != exclude_ball_id)
						return true;
				}
			}
			return false;
		}

        public bool isNetReconnectPossible()
        {
            // Reconnecting is refused only while a shot is in motion.
            if (matchState == MatchState.Shot)
            {
                return false;
            }

            return true;
        }

        public void SetNetMatchSyncStep(NetMatchSyncStep syncStep)
        {
            currNetSyncStep = syncStep;
        }

        public void MatchKeepRejoin()
        {
            ProcMatchKeepRejoin();
        }
        /// <summary>
        /// Resends the lists built by the last ShotFinishCheck unchanged.
        /// </summary>
        public void MatchKeepRejoinShotResult()
        {
            MonoSingleton<NetworkSession>.Instant.On_rq_pvp_shot_result_b(first_collision_ball_id,
                                                                                      holeInDataList,
                                                                                     cushionDataList,
                                                                                      tablePosList,
                                                                                      tableRotList);
        }

        /// <summary>
        /// Only valid in exercise matches; exerciseMatch is null otherwise and the call throws.
        /// </summary>
        public void RollbackExcersieMatchTurn()
        {
            exerciseMatch.RollbackTurn();
        }

        /// <summary>
        /// Ignored in exercise matches and on the local player's own turn. The data is always
        /// buffered but applied at once only in TurnWait or a state at or after ShotResultWait in
        /// enum order; otherwise it waits for ShotResultWait.
        /// </summary>
        public void RecvTurnUserPosAndRotate(List<int> ballInfo, List<byte> posInfo, List<byte> rotInfo)
        {
            if (isExerciseMatch())
            {
                return;
            }

            if (isMyTurn() == true)
            {
                return;
            }

            recvBallInfo = ballInfo;
            recvPosInfo = BallMathConverter.ConvertByteListToVectList(posInfo);
            recvRotInfo = BallMathConverter.ConvertByteListToVectList(rotInfo);

            if (!(matchState == MatchState.TurnWait || matchState >= MatchState.ShotResultWait))
            {
                return;
            }

            ApplyRecvShotResultTurnUserData();
        }

        public VideoReplay GetVideoReplay()
        {
            return videoReplay;
        }
	}

    /// <summary>
    /// Base payload tagged with the sync step it belongs to.
    /// </summary>
    public class NetMatchSync
    {
        public NetMatchSyncStep step;
    }

    /// <summary>
    /// Cue and shot parameters for syncing a shot.
    /// </summary>
    public class NetMatchShotSync : NetMatchSync
    {
        public float cueBallPosX;
        public float cueBallPosY;
        public float spinX;
        public float spinY;
        public float cueAngle;
        public float cuePower;
        public float cueSpeed;
        public Vector3 lineParam;
    }

    /// <summary>
    /// Shot outcome with the first collision ball, a result code and per-ball table and direction
    /// vectors.
    /// </summary>
    public class NetMatchShotResultSync : NetMatchSync
    {
        public int collisionBallId;
        public int shotResult;
        public List<Vector3> tableData;
        public List<Vector3> dirData;
    }

    public static class BallPoolMatchDef
    {
        public const float defaultTurnTime = 30.0f;		// 턴당 30 초
        public const bool cueAnim = true;						//	cue shoot anim 플레이 유무
        public const float defaultScreenX = 1280.0f;
        public const float defaultScreenY = 720.0f;
        public const int ABILITY_MAX_GRADE = 10;
        public const float ABILITY_MAXPOWER = 3.0f;
        public const float ABILITY_MAXSPIN_X = 0.02f;
        public const float ABILITY_MAXSPIN_Y = 0.02f;

        public const float ABILITY_MAXAIM_RATE = 2.0f;
        public const float ABILITY_MAXTIME = 8.0f;


        /// <summary>
        /// Returns null when the data document is not ready; otherwise the cue table row for
        /// tableIndex.
        /// </summary>
        public static BS_CUETABLE GetCueTable(int tableIndex)
        {
            if (!MonoSingleton<Document>.Verify())
                return null;

            BS_CUETABLE cueTable = MonoSingleton<Document>.Instant.Table.FindData<BS_CUETABLE>(tableIndex);
            return cueTable;
        }

        public static bool isValidCueDurability(int tableIndex)
        {
            return true;
        }

    }

}
