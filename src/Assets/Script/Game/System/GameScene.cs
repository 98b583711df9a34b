/*
 * Runs a networked billiards match scene. Awake prepares shared data, loading localization, tables
 * and audio itself when no Document singleton exists, which marks local play. Start subscribes
 * this object's handlers to NetworkSession events and may ask the server to start the match, and
 * OnDestroy removes the same subscriptions. Most Game_ and Reconnect_ handlers take one server
 * response and pass it to BallPoolMatch for 8-ball, Cushion3Match for the cushion modes, or to
 * GameManager, CueController and UI singletons, usually after ignoring messages about the local
 * player or an AI. Update polls NetData for a closed room, a result screen ready to leave, and
 * pending rejoin data, and replays that data once the match reaches a waiting state. For a
 * rejoining observer, isSkipObserverProtocol drops live shot and turn messages until
 * UpdateObserverRejoin has drained the queued ones.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace LordeTec
{
    /// <summary>
    /// One instance per game scene, reachable through the static Instant. It is the single place
    /// where server match messages meet the local match, physics and UI objects.
    /// </summary>
    public class GameScene : MonoBehaviour
    {
        public int _clipIndex;
        /// <summary>
        /// PlayerPrefs key for the local player's extra aim count. Game_rs_pvp_aim_count writes it,
        /// and Game_rs_pvp_start reads it back when player data is built at match start.
        /// </summary>
        public const string MY_EXTRA_AIM_COUNT_KEY = "my_extra_aim_count";
        /// <summary>
        /// PlayerPrefs key under which Game_rs_pvp_aim_count stores the other player's confirmed
        /// extra aim count; no code in this class reads it back.
        /// </summary>
        public const string OTHER_EXTRA_AIM_COUNT_KEY = "other_extra_aim_count";
        /// <summary>
        /// Assigned only at the very end of Awake, so Instant returns null to anything that asks
        /// for it earlier, including the calls Awake itself makes.
        /// </summary>
        private static GameScene _Instant = null;
        public static GameScene Instant
        {
            get
            {
                return _Instant;
            }
        }
        /// <summary>
        /// Runs before Start. It notifies the socket layer and clears kept shot records, then
        /// branches on whether a Document singleton exists. Without one, the scene must set the
        /// asset path, load the language table, initialize Document, sort tables and load the
        /// jukebox itself. With one, none of that happens here.
        /// </summary>
        private void Awake()
        {
            // Paired with ClientSocket.OnLeaveGame in OnDestroy, so the socket layer sees entry
            // and exit of the game scene.
            ClientSocket.OnEnterGame();

            // Kept shot records are cleared at scene entry, before any match message can add new
            // ones.
            ShotRecordManager.Instant.ClearKeepShot();

            #region 게임 null document를 통해서 게임 로컬(첫 실행, 게스트)인지 온라인 게임인지 알 수 있다.
            if (MonoSingleton<Document>.Verify() == false)
            {
                GlobalGameData.Instant.localGamePlay = true;
                // The asset root is set before LoadAsset, because the language table path below is
                // resolved through AssetFiles.
                ScriptSingleton<AssetFiles>.Instant.SetAssetFilesPath("Assets/[Main]");
                // The table name is the player's system language from PlayerSetting. When no asset
                // is found, LoadAsset's null result skips Localization.Load, and setup carries on.
                UnityEngine.Object langObj = ScriptSingleton<AssetFiles>.Instant.LoadAsset("Table/" + ScriptSingleton<PlayerSetting>.Instant.GetSystemLanguage());
                if (langObj != null)
                {
                    Localization.Load(langObj as TextAsset);
                }
                LordeTec.MonoSingleton<LordeTec.Document>.Instant.Initialize();
                TableUtil.SortData();

                LordeTec.MonoSingleton<JukeBox>.Instant.Load();
            }
            else
            {
                // With a Document already present the game is online, and the local setup above is
                // skipped.
                GlobalGameData.Instant.localGamePlay = false;
            }
            #endregion

            // Models are loaded only if not already loaded, so a scene entered from an earlier
            // scene reuses them while a direct local start still gets them.
            if ( UIModelManager.isLoaded() == false )
            {
                UIModelManager.Load();
            }

            // 튜터리얼
	        if(MatchHelper.isTutorialMode()==true)
	        {
                // In tutorial mode, the tutorial's black background is switched off as the game
                // scene comes up.
                MonoSingleton<TutorialManager>.Instant.EnableBlackBG(false);
	        }

            // Background music is stopped on entering the scene.
            MonoSingleton<JukeBox>.Instant.StopBgm();

            _Instant = this;
        }

        /// <summary>
        /// Runs after Awake. Subscriptions are made only when the session is active, so local or
        /// guest play gets no server events. This list must stay paired with the removals in
        /// OnDestroy, since the session events hold delegates to this MonoBehaviour.
        /// </summary>
        private void Start()
        {
            // 네트워크 이벤트 등록
            if (MonoSingleton<NetworkSession>.Instant.isActivated())
            {
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_closed_event += Game_rs_pvp_closed;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_start_event += Game_rs_pvp_start;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_turn_start_event += Game_rs_pvp_turn_start;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_call_pocket_event += Game_rs_pvp_call_pocket;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_shot_event += Game_rs_pvp_shot;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_shot_b_event += Game_rs_pvp_shot_b;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_my_ball_group_event += Game_rs_pvp_my_ball_group;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_ball_inhand_event += Game_rs_pvp_ball_inhand;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_ball_inhand_b_event += Game_rs_pvp_ball_inhand_b;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_cue_move_event += Game_rs_pvp_cue_move;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_cue_move_b_event += Game_rs_pvp_cue_move_b;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_cue_move2_b_event += Game_rs_pvp_cue_cutmove_b;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_cue_move3_b_event += Game_rs_pvp_cue_massemove_b;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_cue_spin_event += Game_rs_pvp_cue_spin;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_cue_spin_b_event += Game_rs_pvp_cue_spin_b;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_shot_move_event += Game_rs_pvp_shot_move;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_shot_move_b_event += Game_rs_pvp_shot_move_b;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_match_score_event += Game_rs_pvp_match_score;
                MonoSingleton<NetworkSession>.Instant.Event.rs_race_match_sub_info_event += Game_rs_race_match_sub_info;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_shot_result_event += Game_rs_pvp_shot_result;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_shot_result_b_event += Game_rs_pvp_shot_result_b;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_result_event += Game_rs_pvp_result;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_connect_event += Game_rs_pvp_connect;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_disconnect_event += Game_rs_pvp_disconnect;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_second_chance_event += Game_rs_pvp_second_chance;
                MonoSingleton<NetworkSession>.Instant.Event.rs_league_match_score_event += Game_rs_league_match_score;
				MonoSingleton<NetworkSession>.Instant.Event.rs_league_match_pass_event += Game_rs_league_match_pass;
                MonoSingleton<NetworkSession>.Instant.Event.rs_league_match_result_event += Game_rs_league_match_result;
                MonoSingleton<NetworkSession>.Instant.Event.rs_message_pack_load_event += Game_rs_message_pack_load;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_send_message_event += Game_rs_pvp_send_message;
                MonoSingleton<NetworkSession>.Instant.Event.rs_send_chat_event += Game_rs_send_chat;
                MonoSingleton<NetworkSession>.Instant.Event.rs_user_info_event += Game_rs_user_info;
                MonoSingleton<NetworkSession>.Instant.Event.rs_user_update_event += Game_rs_user_update;
                MonoSingleton<NetworkSession>.Instant.Event.rs_cue_load_event += Game_rs_cue_load;
                MonoSingleton<NetworkSession>.Instant.Event.rs_cue_change_event += Game_rs_cue_change;
                MonoSingleton<NetworkSession>.Instant.Event.rs_purchase_item_event += Game_rs_purchase_item;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_rematch_event += Game_rs_pvp_rematch;
                MonoSingleton<NetworkSession>.Instant.Event.rs_race_result_event += Game_rs_race_result;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_rejoin_match_event += Reconnect_rs_pvp_rejoin_match;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_rejoin_match_b_event += Reconnect_rs_pvp_rejoin_match_b;
                MonoSingleton<NetworkSession>.Instant.Event.rs_group_match_user_info_event += Reconnect_rs_group_match_user_info;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_lucky_gauge_event += Game_rs_pvp_lucky_gauge;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_active_skill_event += Game_rs_pvp_active_skill;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_lucky_item_event += Game_rs_pvp_lucky_item;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_foul_guard_event += Game_rs_pvp_foul_guard;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_aim_count_event += Game_rs_pvp_aim_count;
                MonoSingleton<NetworkSession>.Instant.Event.rs_save_shot_clip_event += Game_rs_save_shot_clip;
		        MonoSingleton<NetworkSession>.Instant.Event.rs_clubtm_pre_scroe_event += Game_rs_clubtm_pre_score;
		        MonoSingleton<NetworkSession>.Instant.Event.rs_clubmtr_remain_time_event += Game_rs_clubmtr_remain_time;
                // The session's timeout is unpaused once every handler is attached.
                MonoSingleton<NetworkSession>.Instant.PauseTimeOut(false);
             }

            // 리플레이 게임은 바로 시작한다.
            if (MatchHelper.isVideoReplay())
            {
                // Video replays skip the rejoin check and the start request entirely; Update also
                // ignores video and game replays.
                return;
            }

            // 리접 상황이 아닌 경우 매치 시작 요청
            if (MonoSingleton<NetData>.Instant.MatchRejoin == null)
            {
                // A start request is sent only when there is no pending rejoin and the session
                // both exists and is active.
                if (MonoSingleton<NetworkSession>.Verify() && MonoSingleton<NetworkSession>.Instant.isActivated())
                {
                    // 8-ball always requests the start here. Other modes request it for a Race
                    // without race random roll, or for 4-ball without 4-ball random roll. For
                    // example, a 3-cushion one-on-one match sends nothing from here.
                    bool startMatch = false;
                    if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
                    {
                        startMatch = true;
                    }
                    else
                    {
                        if (GlobalGameData.Instant.matchType == MatchType.Race && !PAM.Instant.isRaceRandomRoll())
                        {
                            startMatch = true;
                        }

                        if (GlobalGameData.Instant.gameMode == GameMode.Mode4Ball && !PAM.Instant.isBall4RandomRoll())
                        {
                            startMatch = true;
                        }
                    }

                    if (startMatch)
                    {
                        MonoSingleton<NetworkSession>.Instant.On_rq_pvp_start();
                    }
                }
            }
        }
        
        /// <summary>
        /// For an observer who rejoined, replays the shot, shot-result and turn-start messages
        /// queued in MatchRejoin.observerProtocol, then clears the rejoin data. It waits until the
        /// match is in StartWait or ShotWait, and Update calls it every frame until then. An empty
        /// queue clears the rejoin data at once.
        /// </summary>
        private void UpdateObserverRejoin()
        {
            MatchRejoinInfo rejoinInfo = MonoSingleton<NetData>.Instant.MatchRejoin;
            if (rejoinInfo == null)
            {
                return;
            }

            // 옵저버 프로토콜이 없는 경우
            if (rejoinInfo.observerProtocol.Count == 0)
            {
                MonoSingleton<NetData>.Instant.ClearReconnectMatch();
                return;
            }

            // 그 밖에 상황 중에서는 일단 한번만 동기화 가능
            MatchState matchState = MatchHelper.GetMatchState();
            // In any other state it returns with the queue untouched, leaving it for a later
            // frame.
            if (matchState != MatchState.StartWait && matchState != MatchState.ShotWait)
            {
                return;
            }
            // 프로토콜 복사(이 작업을 해야 단말에서 Protocol Recv하고 프로토콜 처리를 할 때의 충돌을 피할 수 있다.)
            List<XProtocol> prList = new List<XProtocol>();
            for (int i = 0; i < rejoinInfo.observerProtocol.Count; i++)
            {
                prList.Add(rejoinInfo.observerProtocol[i]);
            }
            // The queue must be emptied before dispatch: isSkipObserverProtocol returns true while
            // it holds entries, so the handlers called below would otherwise drop the very
            // messages being replayed.
            rejoinInfo.observerProtocol.Clear();

            // 복사된 프로토콜을 분석하여 옵저버의 샷 상태를 조정한다.
            for (int i = 0; i < prList.Count; i++)
            {
                // Only these three protocol types are acted on; any other queued message is
                // dropped with the rest of the cleared queue.
                switch (prList[i].ProtocolID)
                {
                // 선수의 샷이 있는 경우
                case NetProtocolProfile.rs_pvp_shot_b:
                    rs_pvp_shot_b shotProtocol = (rs_pvp_shot_b)prList[i];
                    Game_rs_pvp_shot_b(shotProtocol);

                    // 옵저버 상태에서는 샷 이후 경과 시간만큼 진행시켜야 한다.
                    if (MonoSingleton<NetData>.Instant.isMyObserver() == true)
                    {
                        if (rejoinInfo.shotAfterTime > 0)
                        {
                            float fDelta = Time.fixedDeltaTime;
                            // shotAfterTime is in milliseconds. With fixedDeltaTime 0.02 and
                            // shotAfterTime 1500, (1/0.02)*(1500/1000) gives 75 steps, truncated
                            // to int. Adding 60 makes 135 calls to UpdateFrame, all run inside
                            // this one frame.
                            int totalCount = (int)((1f / fDelta) * (rejoinInfo.shotAfterTime / 1000f));
                            totalCount += 60;  //조정 값( 이 부분을 조정하면 볼이 멈추는 줄을 대략 맞출 수 있다.)
                            for (int runner = 0; runner < totalCount; runner++)
                            {
                                GameManager.Instant.UpdateFrame(fDelta);
                            }
                        }
                    }
                    break;

                // 선수의 샷 결과가 있는 경우
                case NetProtocolProfile.rs_pvp_shot_result_b:
                    rs_pvp_shot_result_b shotResultProtocol = (rs_pvp_shot_result_b)prList[i];
                    Game_rs_pvp_shot_result_b(shotResultProtocol);
                    break;

                // 턴시작 정보가 있을 경우
                case NetProtocolProfile.rs_pvp_turn_start:
                    rs_pvp_turn_start turnProtocol = (rs_pvp_turn_start)prList[i];
                    Game_rs_pvp_turn_start(turnProtocol);
                    break;
                }
            }

            // 재접에 대한 기능 클리어
            MonoSingleton<NetData>.Instant.ClearReconnectMatch();
        }

        /// <summary>
        /// Does nothing during video or game replays. Otherwise it handles, in order, a closed
        /// room, a result screen ready to leave, and pending rejoin data. The scene change is
        /// requested before the rejoin step, and that step still runs in the same frame.
        /// </summary>
        private void Update()
        {
            if (MatchHelper.isVideoOrGameReplay())
            {
                return;
            }

            // 방이 닫혔다.
            if (MonoSingleton<NetData>.Instant.MatchData.pvpClosed == true)
            {
                // 경기시작 전에 매치가 되었을 경우와 게임이 바로 시작된 경우에 한해 방에서 나감을 처리
                if (MatchHelper.isMissionStage() == false && MatchHelper.isClubRaceMatch() == false && MatchHelper.isClubTournamentPreMatch() == false && MatchHelper.isClubTournamentMatch() == false)
                {
                    MatchHelper.SetMatchUserGameOut();
                    PauseUI.Instant.GameStartBeforeOut();
                }

                // The flag is cleared whether or not the exit ran, so one close is acted on once.
                MonoSingleton<NetData>.Instant.MatchData.pvpClosed = false;
            }

            // 게임 결과 UI가 퇴장가능한지 여부를 검사한다.
            if ( InGameResultUI.Instant != null && InGameResultUI.Instant.isGameOutReady() == true )
            {
                // An observer tells the server it leaves the match before the lobby scene is
                // requested; a player goes straight to the lobby.
                if( MonoSingleton<NetData>.Instant.isMyObserver() )
                {
                    MonoSingleton<NetworkSession>.Instant.On_rq_pvp_leave_match_observer();
                }

                ScriptSingleton<AGSceneManager>.Instant.ChangeScene(AGSceneManager.SceneType.LobbyScene);
            }

            // 리접
            MatchRejoinInfo rejoinInfo = MonoSingleton<NetData>.Instant.MatchRejoin;
            if (rejoinInfo != null)
            {
                // A club tournament pre-match score saved during rejoin is applied once and then
                // nulled, so later frames do not apply it again.
                if (rejoinInfo.clubtmPreScore != null)
                {
                    Game_rs_clubtm_pre_score(MonoSingleton<NetData>.Instant.MatchRejoin.clubtmPreScore);
                    rejoinInfo.clubtmPreScore = null;
                }
                // As long as rejoin data exists and disconnectWarning is positive, the warning
                // notify is requested every frame.
                if (rejoinInfo.disconnectWarning > 0)
                {
                    NotifyDisplayUI.Instant.PlayNotifyTextDisconnectWarning();
                }

                if (MonoSingleton<NetData>.Instant.isMyObserver())
                {
                    UpdateObserverRejoin();
                }
                else
                {
                    // A playing client, not an observer, waits for ShotWait before replaying the
                    // shot received with the rejoin. It clears the rejoin data in that same frame,
                    // with or without a shot.
                    if (MatchHelper.GetMatchState() == MatchState.ShotWait)
                    {
                        // 샷 대기 상태가 되면 재접속 때 받은 샷을 실행한다.
                        if (rejoinInfo.shotProtocol != null)
                        {
                            rs_pvp_shot_b shot = rejoinInfo.shotProtocol;
                            // Game_rs_pvp_shot_b returns early for the object held in
                            // MatchRejoin.shotProtocol. A new object with the same field values is
                            // passed instead, and the stored reference is nulled first, so this
                            // replay goes through.
                            rs_pvp_shot_b clone = new rs_pvp_shot_b();
                            clone.cueBallPosX = shot.cueBallPosX;
                            clone.cueBallPosY = shot.cueBallPosY;
                            clone.userSerial = shot.userSerial;
                            clone.hitPointX = shot.hitPointX;
                            clone.hitPointY = shot.hitPointY;
                            clone.cueDir = shot.cueDir;
                            clone.cuePower = shot.cuePower;
                            clone.shotParam = shot.shotParam;
                            clone.lineParam = shot.lineParam;
                            clone.remainTime = shot.remainTime;
                            clone.additionalParam1 = shot.additionalParam1;
                            clone.additionalParam2 = shot.additionalParam2;
                            rejoinInfo.shotProtocol = null;
                            Game_rs_pvp_shot_b(clone);
                        }

                        MonoSingleton<NetData>.Instant.ClearReconnectMatch();
                    }
                }
            }
        }

        /// <summary>
        /// Only the return to the foreground is handled; going to the background does nothing here.
        /// </summary>
        private void OnApplicationPause(bool pauseStatus)
        {
            if( pauseStatus == false )
            {
                PauseUI.Instant.AppForground();
            }
        }

        /// <summary>
        /// Coroutine that replays a shot clip in two passes. Pass 0 runs first; pass 1 runs one
        /// second later, and only if pass 0 returned true.
        /// </summary>
        private IEnumerator ReplayShot( ShotClip clip )
        {
            if (ShotClipManager.Instant.Replay(0, clip))
            {
                yield return new WaitForSeconds(1f);
                ShotClipManager.Instant.Replay(1, clip);
            }
        }

        /// <summary>
        /// Undoes the scene's setup: tells the socket layer the game was left, clears rejoin and
        /// champion match data if NetData still exists, and removes each handler Start added.
        /// NetData and NetworkSession are both checked with Verify before they are touched.
        /// </summary>
        private void OnDestroy()
        {
            ClientSocket.OnLeaveGame();

            if( MonoSingleton<NetData>.Verify() )
            {
                MonoSingleton<NetData>.Instant.ClearReconnectMatch();
                MonoSingleton<NetData>.Instant.ResetChampionMatchInfo();
            }

            // 네트워크 이벤트 등록 해제
            if (MonoSingleton<NetworkSession>.Verify() && MonoSingleton<NetworkSession>.Instant.isActivated())
            {
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_closed_event -= Game_rs_pvp_closed;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_start_event -= Game_rs_pvp_start;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_turn_start_event -= Game_rs_pvp_turn_start;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_call_pocket_event -= Game_rs_pvp_call_pocket;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_shot_event -= Game_rs_pvp_shot;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_shot_b_event -= Game_rs_pvp_shot_b;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_my_ball_group_event -= Game_rs_pvp_my_ball_group;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_ball_inhand_event -= Game_rs_pvp_ball_inhand;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_ball_inhand_b_event -= Game_rs_pvp_ball_inhand_b;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_cue_move_event -= Game_rs_pvp_cue_move;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_cue_move_b_event -= Game_rs_pvp_cue_move_b;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_cue_move2_b_event -= Game_rs_pvp_cue_cutmove_b;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_cue_move3_b_event -= Game_rs_pvp_cue_massemove_b;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_cue_spin_event -= Game_rs_pvp_cue_spin;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_cue_spin_b_event -= Game_rs_pvp_cue_spin_b;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_shot_move_event -= Game_rs_pvp_shot_move;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_shot_move_b_event -= Game_rs_pvp_shot_move_b;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_match_score_event -= Game_rs_pvp_match_score;
                MonoSingleton<NetworkSession>.Instant.Event.rs_race_match_sub_info_event -= Game_rs_race_match_sub_info;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_shot_result_event -= Game_rs_pvp_shot_result;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_shot_result_b_event -= Game_rs_pvp_shot_result_b;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_result_event -= Game_rs_pvp_result;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_connect_event -= Game_rs_pvp_connect;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_disconnect_event -= Game_rs_pvp_disconnect;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_second_chance_event -= Game_rs_pvp_second_chance;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_rematch_event -= Game_rs_pvp_rematch;
                MonoSingleton<NetworkSession>.Instant.Event.rs_league_match_score_event -= Game_rs_league_match_score;
				MonoSingleton<NetworkSession>.Instant.Event.rs_league_match_pass_event -= Game_rs_league_match_pass;
                MonoSingleton<NetworkSession>.Instant.Event.rs_league_match_result_event -= Game_rs_league_match_result;
                MonoSingleton<NetworkSession>.Instant.Event.rs_message_pack_load_event -= Game_rs_message_pack_load;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_send_message_event -= Game_rs_pvp_send_message;
                MonoSingleton<NetworkSession>.Instant.Event.rs_send_chat_event -= Game_rs_send_chat;
                MonoSingleton<NetworkSession>.Instant.Event.rs_user_info_event -= Game_rs_user_info;
                MonoSingleton<NetworkSession>.Instant.Event.rs_user_update_event -= Game_rs_user_update;
                MonoSingleton<NetworkSession>.Instant.Event.rs_cue_load_event -= Game_rs_cue_load;
                MonoSingleton<NetworkSession>.Instant.Event.rs_cue_change_event -= Game_rs_cue_change;
                MonoSingleton<NetworkSession>.Instant.Event.rs_purchase_item_event -= Game_rs_purchase_item;
                MonoSingleton<NetworkSession>.Instant.Event.rs_race_result_event -= Game_rs_race_result;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_rejoin_match_event -= Reconnect_rs_pvp_rejoin_match;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_rejoin_match_b_event -= Reconnect_rs_pvp_rejoin_match_b;
                MonoSingleton<NetworkSession>.Instant.Event.rs_group_match_user_info_event -= Reconnect_rs_group_match_user_info;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_lucky_gauge_event -= Game_rs_pvp_lucky_gauge;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_active_skill_event -= Game_rs_pvp_active_skill;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_lucky_item_event -= Game_rs_pvp_lucky_item;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_foul_guard_event -= Game_rs_pvp_foul_guard;
                MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_aim_count_event -= Game_rs_pvp_aim_count;
                MonoSingleton<NetworkSession>.Instant.Event.rs_save_shot_clip_event -= Game_rs_save_shot_clip;
		        MonoSingleton<NetworkSession>.Instant.Event.rs_clubtm_pre_scroe_event -= Game_rs_clubtm_pre_score;
		        MonoSingleton<NetworkSession>.Instant.Event.rs_clubmtr_remain_time_event -= Game_rs_clubmtr_remain_time;
            }
        }

        /// <summary>
        /// True only for an observer whose rejoin data still holds queued observer protocols.
        /// Handlers that check it drop live messages until UpdateObserverRejoin has emptied that
        /// queue and replayed its entries in order.
        /// </summary>
        private bool isSkipObserverProtocol()
        {
            // 옵저버 상태이면서 옵저버 프로토콜이면 스킵함
            if (MonoSingleton<NetData>.Instant.isMyObserver())
            {
                MatchRejoinInfo rejoinInfo = MonoSingleton<NetData>.Instant.MatchRejoin;
                if (rejoinInfo != null)
                {
                    if (rejoinInfo.observerProtocol.Count > 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Marks the local user as out for every close. The pre-start exit UI runs only outside
        /// mission stages, only while the match state is still before Start, and only when PauseUI
        /// exists.
        /// </summary>
        public void Game_rs_pvp_closed(rs_pvp_closed Protocol)
        {
            // 경기시작이전에 매치가 깨진경우 방에서 나간걸로 처리
            MatchHelper.SetMatchUserGameOut();
            if (MatchHelper.isMissionStage() == false && MatchHelper.GetMatchState() < MatchState.Start)
            {
                if (PauseUI.Instant != null)
                {
                    PauseUI.Instant.GameStartBeforeOut();
                }
            }

            // Resets the same pvpClosed flag that Update polls.
            MonoSingleton<NetData>.Instant.MatchData.pvpClosed = false;
        }

        /// <summary>
        /// Fills in player data and moves the match to Start; observers ignore it. Race adds the
        /// local player at arrayIndex 0 and each other group member after it. Club race adds two
        /// local entries plus the remaining clubs. Other types overwrite the two existing players
        /// from MatchPlayer1 and MatchPlayer2.
        /// </summary>
        public void Game_rs_pvp_start(rs_pvp_start Protocol)
        {
            if (MonoSingleton<NetData>.Instant.isMyObserver())
            {
                return;
            }
            NotifyDisplayUI.Instant.RemovePlayOtherPlayerWaitText();

            // Example: with GroupMatchUserCount 3 and the local serial at group slot 1, the local
            // player gets arrayIndex 0 and the other two get 1 and 2. The local slot is skipped
            // without advancing arrayIndex.
            if (GlobalGameData.Instant.matchType == MatchType.Race)
            {
                int arrayIndex = 0;
                ProfileAccount account = MonoSingleton<NetData>.Instant.AccountProfile.account;
                Player player = new Player();
                player.serialID = account.serialID;
                player.nickName = account.nickName;
                player.grade = account.grade;
                player.lv = account.lv;
                player.userProfile = account.profileURL;
                player.cushionBall = Ball3CushionType.BallWhite;
                player.arrayIndex = arrayIndex;
                // Only the local race entry gets the extra aim count stored under
                // MY_EXTRA_AIM_COUNT_KEY; other entries never have SetExtraAimCount called here.
                player.SetExtraAimCount(PlayerPrefsX.GetInt(MY_EXTRA_AIM_COUNT_KEY));
                player.avatar = account.avatar;
                player.profileBorder = account.profileBorder;
			    Cushion3Match.Instant.AddRacePlayer(player);
                arrayIndex++;

                for (int i = 0; i < MonoSingleton<NetData>.Instant.GroupMatchUserCount; i++)
                {
                    if (player.serialID == MonoSingleton<NetData>.Instant.GroupPlayerInfo.userSerial[i])
                    {
                        continue;
                    }
                    GroupPlayerInfo groupPlayer = MonoSingleton<NetData>.Instant.GroupPlayerInfo;
                    Player otherPlayer = new Player();
                    otherPlayer.serialID = groupPlayer.userSerial[i];
                    otherPlayer.nickName = groupPlayer.nickname[i];
                    otherPlayer.grade = groupPlayer.grade[i];
                    otherPlayer.lv = groupPlayer.lvl[i];
                    otherPlayer.userProfile = groupPlayer.profile[i];
                    otherPlayer.cushionBall = Ball3CushionType.BallWhite;
                    otherPlayer.arrayIndex = arrayIndex;
                    otherPlayer.avatar = groupPlayer.avatar[i];
                    otherPlayer.profileBorder = groupPlayer.profileBorder[i];
				    Cushion3Match.Instant.AddRacePlayer(otherPlayer);
                    arrayIndex++;
                }
            }
		    else if (GlobalGameData.Instant.matchType == MatchType.ClubRace)
		    {
                int arrayIndex = 0;
                ProfileAccount account = MonoSingleton<NetData>.Instant.AccountProfile.account;

                // Two entries are built from the same local account, with arrayIndex 0 and 1. Only
                // the first gets the stored extra aim count and the current club battle score.
                for (int j = 0; j < 2; j++)
                {
                    Player player = new Player();
                    player.serialID = account.serialID;
                    player.nickName = account.nickName;
                    player.grade = account.grade;
                    player.lv = account.lv;
                    player.userProfile = account.profileURL;
                    player.cushionBall = Ball3CushionType.BallWhite;
                    player.arrayIndex = arrayIndex;
                    player.avatar = account.avatar;
                    player.profileBorder = account.profileBorder;
                    if (j == 0)
                    {
                        player.SetExtraAimCount(PlayerPrefsX.GetInt(MY_EXTRA_AIM_COUNT_KEY));
                    }

                    Cushion3Match.Instant.AddRacePlayer(player);
                    int score = UIModelManager.ClubBattle.BattleStatusData.MyScore;
                    // A zero score leaves the cushion score untouched. The score is set on the
                    // player object after it has been handed to AddRacePlayer.
                    if (arrayIndex == 0 && score != 0)
                    {
                        player.SetCushionScore(score);
                    }
                    arrayIndex++;
                }

                List<BattleClubData> clubs = UIModelManager.ClubBattle.RemainingClubsData();
                foreach (BattleClubData club in clubs)
                {
                    // Each remaining club is registered with its current battle score, and the
                    // team list is sorted once all are added.
                    Cushion3Match.Instant.AddClubRaceTeam(club.GuildSerial, club.CurrentBattleScore);
                }
                Cushion3Match.Instant.GetClubTeamManager().Sort();
            }
            else
            {
                // One-on-one style matches reuse the two Player objects the match already holds
                // and overwrite their fields; takeMoney is reset to 0 for both.
                Player player1 = MatchHelper.GetPlayer(0);
                Player player2 = MatchHelper.GetPlayer(1);
                MatchPlayerInfo matchPlayer = MonoSingleton<NetData>.Instant.MatchPlayer1;
                player1.serialID = matchPlayer.serialID;
                player1.nickName = matchPlayer.nickName;
                player1.grade = matchPlayer.grade;
                player1.lv = matchPlayer.lv;
                player1.userProfile = matchPlayer.profileURL;
                player1.havingCoin = matchPlayer.havingMoney;
                player1.takeMoney = 0;
                // Player 1 gets the locally stored extra aim count and is always marked human.
                // Player 2's AI flag comes from the match data.
                player1.SetExtraAimCount(PlayerPrefsX.GetInt(MY_EXTRA_AIM_COUNT_KEY));
                player1.aiPlayer = false;
                player1.avatar = matchPlayer.avatar;
                player1.profileBorder = matchPlayer.profileBorder;

                matchPlayer = MonoSingleton<NetData>.Instant.MatchPlayer2;
                player2.serialID = matchPlayer.serialID;
                player2.nickName = matchPlayer.nickName;
                player2.grade = matchPlayer.grade;
                player2.lv = matchPlayer.lv;
                player2.userProfile = matchPlayer.profileURL;
                player2.havingCoin = matchPlayer.havingMoney;
                player2.takeMoney = 0;
                player2.aiPlayer = matchPlayer.aiPlayer;
                player2.avatar = matchPlayer.avatar;
                player2.profileBorder = matchPlayer.profileBorder;

                // Player 1's extra aim count is sent to the server. An incoming rs_pvp_aim_count
                // is handled by Game_rs_pvp_aim_count, which stores the value back in PlayerPrefs.
                MonoSingleton<NetworkSession>.Instant.On_rq_pvp_aim_count(player1.GetExtraAimCount());
            }

            // 8-ball state lives in BallPoolMatch; every other mode uses Cushion3Match.
            if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
            {
                BallPoolMatch.Instant.ChangeMatchState(MatchState.Start);
            }
            else
            {
                Cushion3Match.Instant.ChangeMatchState(MatchState.Start);
            }
        }

        /// <summary>
        /// Moves the match to the next turn using the server's timing. Times arrive in milliseconds
        /// and are divided by 1000, so a turnTime of 30000 becomes 30 seconds.
        /// </summary>
        public void Game_rs_pvp_turn_start(rs_pvp_turn_start Protocol)
        {
            if (isSkipObserverProtocol())
            {
                return;
            }

		    // In club tournaments, each turn start also asks for the remaining match time, which
		    // Game_rs_clubmtr_remain_time applies when it arrives.
		    if (MatchHelper.isClubTournamentMatch()) {
			    MonoSingleton<NetworkSession>.Instant.On_rq_clubmtr_remain_time();
		    }
            // 진동
            if ( MonoSingleton<NetData>.Instant.isMySerialID(Protocol.userSerial) && MatchHelper.GetCurrTurnSerialID() != Protocol.userSerial )
            {

				GlobalUtility.HandHeldVibration();

            }

            if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
            {
                // ballInHand 2 selects kitchen placement and 1 selects free ball in hand; any
                // other value leaves both flags false.
                bool isKitchenMode = Protocol.ballInHand == 2 ? true : false;
                bool isBallInHand = Protocol.ballInHand == 1 ? true : false;
                BallPoolMatch.Instant.NextTurn(Protocol.userSerial, isKitchenMode, isBallInHand, Protocol.turnTime / 1000f, Protocol.suddenDeath);
            }
            else
            {
                // remainTime and comboCount reach only Cushion3Match; the 8-ball path uses
                // neither.
                Cushion3Match.Instant.NextTurn(Protocol.userSerial, Protocol.turnTime / 1000f, Protocol.remainTime / 1000f, Protocol.comboCount, Protocol.suddenDeath);
            }
        }

        /// <summary>
        /// The local player's own call is ignored. For another player's call, the local call mark
        /// is hidden, that player's mark is shown, and the call is applied to BallPoolMatch.
        /// </summary>
        public void Game_rs_pvp_call_pocket(rs_pvp_call_pocket Protocol)
        {
            if (MonoSingleton<NetData>.Instant.isMySerialID(Protocol.userSerial))
            {
                return;
            }

            RuleCallMarkUI.Instant.ShowCallMark(false);
            RuleCallMarkUI.Instant.ShowOtherTurnCallMark(Protocol.callInfo, true);
            BallPoolMatch.Instant.NetCallPocketSelect(Protocol.callInfo);
        }

        /// <summary>
        /// Shot message with plain numeric fields, unlike the byte-list rs_pvp_shot_b. Filters run
        /// in this order: the pending observer queue, any AI shot, then the cue durability update
        /// or wait-text removal, then race types, then the local player's own shot once the state
        /// is Turn or later.
        /// </summary>
        public void Game_rs_pvp_shot(rs_pvp_shot Protocol)
        {
            if (isSkipObserverProtocol())
            {
                return;
            }

            // 에이아이 샷이면 블록
            if (MatchHelper.isAIPlayerFromSerialID(Protocol.userSerial))
            {
                return;
            }

            if (MonoSingleton<NetData>.Instant.isMySerialID(Protocol.userSerial))
            {
                ReferenceManager.CueDurabilityChanged();
            }
            else
            {
                NotifyDisplayUI.Instant.RemovePlayOtherPlayerWaitText();
			}

            // Race and club race matches stop here, after the durability or wait-text step,
            // without replaying the shot.
            if (MatchHelper.isRaceMatch() || MatchHelper.isClubRaceMatch())
            {
                return;
            }

            // 자신의 샷에 대해서 제외
            if( MonoSingleton<NetData>.Instant.isMySerialID(Protocol.userSerial) && MatchHelper.GetMatchState() >= MatchState.Turn )
            {
                return;
            }

            // The shot is rebuilt on GameManager in a fixed order: cue shot, angle, spin, power
            // and white-ball FCV. It is then queued for the current mode, and the match state is
            // set to Shot last.
            float shotParam = Protocol.shotParam;
            CueController.Instant.CueShot();
            GameManager.Instant.CueAngle(Protocol.cueDir);
            GameManager.Instant.SetSpinStrength(Protocol.hitPointX, Protocol.hitPointY);
            GameManager.Instant.SetCuePower(Protocol.cuePower);
            Vect lineParam = new Vect(Protocol.lineParam.x, Protocol.lineParam.y, Protocol.lineParam.z);
            GameManager.Instant.SetWhiteBallFCV(lineParam);
            if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
            {
                // 8-ball passes BallPoolMatch.isBreakCueBall as the freeCue flag of the queued
                // shot.
                bool freeCue = BallPoolMatch.Instant.isBreakCueBall;
                GameManager.Instant.QueueShot8Ball(freeCue, shotParam);
            }
            else
            {
                GameManager.Instant.QueueShot3Cushion(shotParam);
            }

            MatchHelper.ChangeMatchState(MatchState.Shot);
        }

        /// <summary>
        /// Byte-list form of the shot message; every numeric field is decoded with
        /// BallMathConverter before use. Compared with Game_rs_pvp_shot, it skips the shot held for
        /// rejoin and blocks AI shots only from Turn onward. It also finishes any free-ball sync
        /// first and applies the cue ball position, cut-shot value and masse value.
        /// </summary>
        public void Game_rs_pvp_shot_b(rs_pvp_shot_b Protocol)
        {
            if (isSkipObserverProtocol())
            {
                return;
            }

            // 리접 경우 - 리접된 첫번째는 제외
            if (MonoSingleton<NetData>.Instant.MatchRejoin != null && MonoSingleton<NetData>.Instant.MatchRejoin.shotProtocol != null)
            {
                if (MonoSingleton<NetData>.Instant.MatchRejoin.shotProtocol == Protocol)
                {
                    return;
                }
            }

            // 큐 내구도 변경
            if (MonoSingleton<NetData>.Instant.isMySerialID(Protocol.userSerial))
            {
                ReferenceManager.CueDurabilityChanged();
            }
            else
            {
                NotifyDisplayUI.Instant.RemovePlayOtherPlayerWaitText();
            }

            if (MatchHelper.isRaceMatch() || MatchHelper.isClubRaceMatch())
            {
                return;
            }

            // 자신의 샷에 대해서 제외
            if (MonoSingleton<NetData>.Instant.isMySerialID(Protocol.userSerial) && MatchHelper.GetMatchState() >= MatchState.Turn )
            {
                return;
            }
            
            // 에이아이 샷도 턴 이후 상태에서는 제외
            if (MatchHelper.isAIPlayerFromSerialID(Protocol.userSerial))
            {
                if( MatchHelper.GetMatchState() >= MatchState.Turn )
                {
                    return;
                }
            }

            double shotParam = BallMathConverter.ConvertByteListToDouble(Protocol.shotParam);
            double cueDir = BallMathConverter.ConvertByteListToDouble(Protocol.cueDir);
            double hitPointX = BallMathConverter.ConvertByteListToDouble(Protocol.hitPointX);
            double hitPointY = BallMathConverter.ConvertByteListToDouble(Protocol.hitPointY);
            double cuePower = BallMathConverter.ConvertByteListToDouble(Protocol.cuePower);
            Vect lineParam = BallMathConverter.ConvertByteListToVect(Protocol.lineParam);
            double cutShotValue = BallMathConverter.ConvertByteListToDouble(Protocol.additionalParam1);
            double powerPlayValue = BallMathConverter.ConvertByteListToDouble(Protocol.additionalParam2);
            
            // The free-ball placement sync is finished before the cue shot and before the cue ball
            // position is set.
            CueController.Instant.NetSyncFreeBallPosFinish();
            CueController.Instant.CueShot();
            // The cue ball is moved only when both coordinates are present; otherwise its current
            // position is kept.
            if (Protocol.cueBallPosX != null && Protocol.cueBallPosY != null)
            {
                double cueBallPosX = BallMathConverter.ConvertByteListToDouble(Protocol.cueBallPosX);
                double cueBallPosY = BallMathConverter.ConvertByteListToDouble(Protocol.cueBallPosY);
                GameManager.Instant.SetCueBallPos(cueBallPosX, cueBallPosY);
            }
            GameManager.Instant.CueAngle(cueDir);
            GameManager.Instant.SetSpinStrength(hitPointX, hitPointY);
            GameManager.Instant.SetCuePower(cuePower);
            Vect dblLineParam = new Vect(lineParam.x, lineParam.y, lineParam.z);
            GameManager.Instant.SetWhiteBallFCV(dblLineParam);
            // additionalParam1 carries the cut-shot value and additionalParam2 the masse angle,
            // the same two values the separate cut and masse move messages below set.
            GameManager.Instant.SetCutShotValue(cutShotValue);
            GameManager.Instant.CueMasseAngle(powerPlayValue);
            if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
            {
                bool freeCue = BallPoolMatch.Instant.isBreakCueBall;
                GameManager.Instant.QueueShot8Ball(freeCue, shotParam);
            }
            else
            {
               GameManager.Instant.QueueShot3Cushion(shotParam);
            }

            MatchHelper.ChangeMatchState(MatchState.Shot);
        }

        /// <summary>
        /// groupType 1 selects stripes and any other value selects solids. The group is assigned to
        /// the local account's serial, whoever's turn it is.
        /// </summary>
        public void Game_rs_pvp_my_ball_group(rs_pvp_my_ball_group Protocol)
        {
            PlayBallType calledBall = PlayBallType.SolidBall; // 솔리드
            if (Protocol.groupType == 1)
            {
                calledBall = PlayBallType.StripeBall; // 스트라이프
            }

            BallPoolMatch.Instant.DecideBallGroup(MonoSingleton<NetData>.Instant.AccountProfile.account.serialID, calledBall);
            NotifyDisplayUI.Instant.DecideBallGroup(calledBall);
        }

        /// <summary>
        /// Applies another player's ball-in-hand position; the local player's own message is
        /// ignored.
        /// </summary>
        public void Game_rs_pvp_ball_inhand(rs_pvp_ball_inhand Protocol)
        {
            if (MonoSingleton<NetData>.Instant.isMySerialID(Protocol.userSerial))
            {
                return;
            }
            NotifyDisplayUI.Instant.RemovePlayOtherPlayerWaitText();

            CueController.Instant.NetSyncFreeBallPos(Protocol.ballPosX, Protocol.ballPosY);
        }

        /// <summary>
        /// Same as Game_rs_pvp_ball_inhand, but the coordinates arrive as byte lists and are
        /// decoded first.
        /// </summary>
        public void Game_rs_pvp_ball_inhand_b(rs_pvp_ball_inhand_b Protocol)
        {
            if (MonoSingleton<NetData>.Instant.isMySerialID(Protocol.userSerial))
            {
                return;
            }
            NotifyDisplayUI.Instant.RemovePlayOtherPlayerWaitText();

            double ballPosX = BallMathConverter.ConvertByteListToDouble(Protocol.ballPosX);
            double ballPosY = BallMathConverter.ConvertByteListToDouble(Protocol.ballPosY);
            CueController.Instant.NetSyncFreeBallPos(ballPosX, ballPosY);
        }

        /// <summary>
        /// Mirrors another human player's aim angle; messages from an AI or from the local player
        /// are ignored.
        /// </summary>
        public void Game_rs_pvp_cue_move(rs_pvp_cue_move Protocol)
        {
            if (MatchHelper.isAIPlayerFromSerialID(Protocol.userSerial))
            {
                return;
            }

            if (MonoSingleton<NetData>.Instant.isMySerialID(Protocol.userSerial))
            {
                return;
            }
            NotifyDisplayUI.Instant.RemovePlayOtherPlayerWaitText();

            CueController.Instant.NetSyncCueAngle(Protocol.cueDir);
        }

        /// <summary>
        /// Byte-list form of the aim message; the angle is decoded before it is mirrored.
        /// </summary>
        public void Game_rs_pvp_cue_move_b(rs_pvp_cue_move_b Protocol)
        {
            if (MatchHelper.isAIPlayerFromSerialID(Protocol.userSerial))
            {
                return;
            }

            if (MonoSingleton<NetData>.Instant.isMySerialID(Protocol.userSerial))
            {
                return;
            }
            NotifyDisplayUI.Instant.RemovePlayOtherPlayerWaitText();

            double cueDir = BallMathConverter.ConvertByteListToDouble(Protocol.cueDir);
            CueController.Instant.NetSyncCueAngle(cueDir);
        }

        /// <summary>
        /// Reads the cut-shot value from the message's cueDir field, applies it, then recomputes
        /// the ball simulation from saved data.
        /// </summary>
        public void Game_rs_pvp_cue_cutmove_b(rs_pvp_cue_move2_b Protocol)
        {
            if (MatchHelper.isAIPlayerFromSerialID(Protocol.userSerial))
            {
                return;
            }

            if (MonoSingleton<NetData>.Instant.isMySerialID(Protocol.userSerial))
            {
                return;
            }
            NotifyDisplayUI.Instant.RemovePlayOtherPlayerWaitText();

            double cutShotValue = BallMathConverter.ConvertByteListToDouble(Protocol.cueDir);
            GameManager.Instant.SetCutShotValue(cutShotValue);
            GameManager.Instant.SimulationBallsFromSaveData();
        }

        /// <summary>
        /// Reads the masse angle from the message's cueDir field, applies it, then recomputes the
        /// ball simulation from saved data.
        /// </summary>
        public void Game_rs_pvp_cue_massemove_b(rs_pvp_cue_move3_b Protocol)
        {
            if (MatchHelper.isAIPlayerFromSerialID(Protocol.userSerial))
            {
                return;
            }

            if (MonoSingleton<NetData>.Instant.isMySerialID(Protocol.userSerial))
            {
                return;
            }
            NotifyDisplayUI.Instant.RemovePlayOtherPlayerWaitText();

            double powerPlayValue = BallMathConverter.ConvertByteListToDouble(Protocol.cueDir);
            GameManager.Instant.CueMasseAngle(powerPlayValue);
            GameManager.Instant.SimulationBallsFromSaveData();
        }

        /// <summary>
        /// Only clears the waiting notice; no spin value from this form is applied.
        /// </summary>
        public void Game_rs_pvp_cue_spin(rs_pvp_cue_spin Protocol)
        {
            if (MonoSingleton<NetData>.Instant.isMySerialID(Protocol.userSerial))
            {
                return;
            }
            NotifyDisplayUI.Instant.RemovePlayOtherPlayerWaitText();
        }

        /// <summary>
        /// Applies spin from both the hit point and the cue position on the spin UI, and shows the
        /// same hit point on the spin button.
        /// </summary>
        public void Game_rs_pvp_cue_spin_b(rs_pvp_cue_spin_b Protocol)
        {
            if (MatchHelper.isAIPlayerFromSerialID(Protocol.userSerial))
            {
                return;
            }

            if (MonoSingleton<NetData>.Instant.isMySerialID(Protocol.userSerial))
            {
                return;
            }
            NotifyDisplayUI.Instant.RemovePlayOtherPlayerWaitText();

            double hitPointX = BallMathConverter.ConvertByteListToDouble(Protocol.hitPointX);
            double hitPointY = BallMathConverter.ConvertByteListToDouble(Protocol.hitPointY);
            double cuePosX = BallMathConverter.ConvertByteListToDouble(Protocol.cuePosX);
            double cuePosY = BallMathConverter.ConvertByteListToDouble(Protocol.cuePosY);
            GameManager.Instant.SetSpinStrength(hitPointX, hitPointY);
            GameManager.Instant.SetSpinUIValue(cuePosX, cuePosY);
            BallSpinButtonUI.Instant.SetSpin(hitPointX, hitPointY);
        }

        /// <summary>
        /// Mirrors another human player's cue power pull; AI and local messages are ignored.
        /// </summary>
        public void Game_rs_pvp_shot_move(rs_pvp_shot_move Protocol)
        {
            if (MatchHelper.isAIPlayerFromSerialID(Protocol.userSerial))
            {
                return;
            }

            if (MonoSingleton<NetData>.Instant.isMySerialID(Protocol.userSerial))
            {
                return;
            }
            NotifyDisplayUI.Instant.RemovePlayOtherPlayerWaitText();

            CueController.Instant.NetSyncCuePower(Protocol.shotMove);
        }

        /// <summary>
        /// Byte-list form of the cue power message, decoded before it is mirrored.
        /// </summary>
        public void Game_rs_pvp_shot_move_b(rs_pvp_shot_move_b Protocol)
        {
            if (MatchHelper.isAIPlayerFromSerialID(Protocol.userSerial))
            {
                return;
            }

            if (MonoSingleton<NetData>.Instant.isMySerialID(Protocol.userSerial))
            {
                return;
            }
            NotifyDisplayUI.Instant.RemovePlayOtherPlayerWaitText();

            double shotMove = BallMathConverter.ConvertByteListToDouble(Protocol.shotMove);
            CueController.Instant.NetSyncCuePower(shotMove);
        }

        /// <summary>
        /// Cushion modes only. Outside race matches, and while waiting for a shot, it shows the
        /// score change. It then records money from the local player's point of view and passes
        /// score and money to Cushion3Match.
        /// </summary>
        public void Game_rs_pvp_match_score(rs_pvp_match_score Protocol)
        {
            if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
            {
                return;
            }

            int score = Protocol.score;

            // 3쿠션에서 점수 표시 추가
            if ( MatchHelper.isRaceMatch() == false && MatchHelper.GetMatchState() == MatchState.ShotWait )
            {
                Player player = MatchHelper.GetPlayerFromSerialID(Protocol.userSerial);
                // Example: a CushionScore of 5 and a new score of 7 give a delta of 2 for the
                // effect; equal scores show nothing. The delta is read before SetScore below
                // updates the player.
                int delta = score - player.CushionScore;
                if (delta != 0)
                {
                    PlayerUI playerUI = InGameUI.Instant.GetPlayerUIComponent(player.arrayIndex);
                    playerUI.Show3CushionEffect(delta, true, false);
                }
            }

            MatchInfo matchInfo = MonoSingleton<NetData>.Instant.MatchData;
            // takeMoney and takenMoney are given from the scoring player's side, so they are
            // swapped when that player is not local. An opponent's takeMoney 100 and takenMoney 40
            // are stored as local take 40 and taken 100.
            if (MonoSingleton<NetData>.Instant.isMySerialID(Protocol.userSerial))
            {
                matchInfo.cushion3TakeMoney = Protocol.takeMoney;
                matchInfo.cushion3TakenMoney = Protocol.takenMoney;
            }
            else
            {
                matchInfo.cushion3TakeMoney = Protocol.takenMoney;
                matchInfo.cushion3TakenMoney = Protocol.takeMoney;
            }
            matchInfo.cushion3TableMoney = Protocol.tableMoney;

            Cushion3Match.Instant.SetTableAndTakeMoney(Protocol.userSerial, score, Protocol.tableMoney,
                Protocol.takeMoney, Protocol.takenMoney, Protocol.changeMoney);
            Cushion3Match.Instant.SetScore(Protocol.userSerial, score);
        }

        /// <summary>
        /// Race matches only; Invalid info and club races are ignored. param is an extra time in
        /// milliseconds, so 10000 becomes 10 seconds, and param2 is a player serial.
        /// </summary>
        public void Game_rs_race_match_sub_info(rs_race_match_sub_info Protocol)
        {
            if (Protocol.infoType == RaceMatchSubInfoType.Invalid)
            {
                return;
            }

            if (MatchHelper.isClubRaceMatch())
            {
                return;
            }

            if (MatchHelper.isRaceMatch() == false)
            {
                return;
            }

            float extraTime = Protocol.param / 1000f;
            Cushion3Match.Instant.SetRaceExtraTime(extraTime);

            long serialID = Protocol.param2;
            NotifyDisplayUI.ExtraTimeType extraTimeType = NotifyDisplayUI.ExtraTimeType.WinFirst;
            // WinnerPlayerAndResultRace records the serial as both the sort winner and the winner
            // and switches the notify type to WinSecond. Every other valid type keeps WinFirst.
            if (Protocol.infoType == RaceMatchSubInfoType.WinnerPlayerAndResultRace)
            {
                Cushion3Match.Instant.SetRaceSortWinnerSerialID(serialID);
                Cushion3Match.Instant.SetRaceWinnerSerialID(serialID);
                extraTimeType = NotifyDisplayUI.ExtraTimeType.WinSecond;
            }

            // On a winner message, every client marks the winner on the race UI. Only the winner
            // opens the result at once; the others see the extra-time notice.
            if (Protocol.infoType == RaceMatchSubInfoType.WinnerPlayerAndResultRace)
            {
                // 내가 우승자이면 여기서 결과창을 표시해줘야 한다 (상대 프로토콜 기다림없이 바로..)
                if (MonoSingleton<NetData>.Instant.isMySerialID(serialID))
                {
                    InGameUI.Instant.ShowGameRaceWinResult(serialID);
                }
                else
                {
                    NotifyDisplayUI.Instant.ShowExtraTimeNotify(extraTimeType, extraTime, serialID);
                }

                InGameRaceUI.Instant.ShowWinner(serialID);
            }
            else
            {
                NotifyDisplayUI.Instant.ShowExtraTimeNotify(extraTimeType, extraTime, serialID);
            }
        }

        /// <summary>
        /// AI results are ignored. For the local player, the shot clip result is stored when clip
        /// saving is on, with a success flag that is false only for Foul. MatchHelper then
        /// processes the result on every client.
        /// </summary>
        public void Game_rs_pvp_shot_result(rs_pvp_shot_result Protocol)
        {
            if (MatchHelper.isAIPlayerFromSerialID(Protocol.userSerial))
            {
                return;
            }

            if (MonoSingleton<NetData>.Instant.isMySerialID(Protocol.userSerial))
            {
                // 샷 클립 결과 저장
                if (MatchHelper.isShotClipSave())
                {
                    if (GlobalGameData.Instant.gameMode == GameMode.Mode3Cushion)
                    {
                        // Only 3-cushion supplies a pattern name; other modes pass an empty
                        // string.
                        ShotClipManager.Instant.SetResult(Protocol.cushionBall, Cushion3Match.Instant.GetPatternName(), (Protocol.cushionBall != (int)Ball3CushionType.Foul), null);
                    }
                    else
                    {
                        ShotClipManager.Instant.SetResult(Protocol.cushionBall, string.Empty, (Protocol.cushionBall != (int)Ball3CushionType.Foul), null);
                    }
                }
            }
            else
            {
                NotifyDisplayUI.Instant.RemovePlayOtherPlayerWaitText();
			}

            MatchHelper.Network_rs_pvp_shot_result(Protocol.userSerial);
        }

        /// <summary>
        /// Works like Game_rs_pvp_shot_result, but it is also dropped while an observer's rejoin
        /// queue is pending, and the whole message goes to MatchHelper.
        /// </summary>
        public void Game_rs_pvp_shot_result_b(rs_pvp_shot_result_b Protocol)
        {
            if (isSkipObserverProtocol())
            {
                return;
            }

            if (MatchHelper.isAIPlayerFromSerialID(Protocol.userSerial))
            {
                return;
            }

            if (MonoSingleton<NetData>.Instant.isMySerialID(Protocol.userSerial))
            {
                // 샷 클립 결과 저장
                if (MatchHelper.isShotClipSave())
                {
                    if (GlobalGameData.Instant.gameMode == GameMode.Mode3Cushion)
                    {
                        ShotClipManager.Instant.SetResult(Protocol.cushionBall, Cushion3Match.Instant.GetPatternName(), (Protocol.cushionBall != (int)Ball3CushionType.Foul), null);
                    }
                    else
                    {
                        ShotClipManager.Instant.SetResult(Protocol.cushionBall, string.Empty, (Protocol.cushionBall != (int)Ball3CushionType.Foul), null);
                    }
                }
            }
            else
            {
                NotifyDisplayUI.Instant.RemovePlayOtherPlayerWaitText();
            }

            MatchHelper.Network_rs_pvp_shot_result_b(Protocol);
        }

        /// <summary>
        /// Records the winner, sets the friend reverse popup to receive data and requests friend
        /// rankings, then shows the result for the match type. Race returns after these common
        /// steps, because its result comes through Game_rs_race_result.
        /// </summary>
        public void Game_rs_pvp_result(rs_pvp_result Protocol)
        {
            GlobalGameData.Instant.winSerialID = Protocol.winnerSerial;
            UIModelManager.FriendReversePopup.ReceiveDataMode = true;
            RankingMenuModel.RequestRankData(RankType.FRIEND);

            // AllIn is set by Game_rs_pvp_rematch. A final result turns it back into OneVSOne, so
            // the result is shown through the default branch.
            if (GlobalGameData.Instant.matchType == MatchType.AllIn)
            {
                GlobalGameData.Instant.matchType = MatchType.OneVSOne;
            }

            if (GlobalGameData.Instant.matchType == MatchType.Race)
            {
		        return;
            }

            switch (GlobalGameData.Instant.matchType)
            {
            case MatchType.ClubRace:
			    InGameUI.Instant.ShowGameClubRaceResult(MonoSingleton<NetData>.Instant.isMyClubID(Protocol.winnerSerial));
			    break;
            case MatchType.ClubTournament:
		        // The winner is stored for the tournament, and only the winning client sends its
		        // record data.
		        MonoSingleton<NetData>.Instant.TournamentWinnerSerial = Protocol.winnerSerial;
                InGameUI.Instant.OpenClubTournamentResult(Protocol.winnerSerial);
                if (MonoSingleton<NetData>.Instant.isMySerialID(Protocol.winnerSerial)) {
                    GameRecordManager.Instant.SendNetworkRecordData(false);
                }
                break;
            case MatchType.ClubTournamentPrematch:
                int final_rankNum = InGameClubTourneyPrematchUI.Instant.final_rankNum;
                long final_time = InGameClubTourneyPrematchUI.Instant.final_time;
                // Result 3 opens the pre-match result with rank 0, time 0 and the flag false,
                // whatever the local ranking state.
                if (Protocol.result == 3)
                {
                    InGameUI.Instant.OpenClubTournamentPrematchResult(0, 0, false, Protocol.result);
                }
                else
                {
                    // When the local rank is ready and the result is 1, rank 32 or better opens
                    // the result with the flag true. If prematch replay is active and the final
                    // time is below the saved best, the record is sent too. Rank 33 or worse opens
                    // it with the flag false. Other result values open nothing here.
                    if (InGameClubTourneyPrematchUI.Instant.myRank_ready)
                    {
                        if (Protocol.result == 1)
                        {
                            if (final_rankNum <= 32)
                            {
                                InGameUI.Instant.OpenClubTournamentPrematchResult(final_rankNum, final_time, true, Protocol.result);
                                if (PAM.Instant.isActivePrematchReplay() && final_time < MonoSingleton<NetData>.Instant.saveMyBestRecord)
                                {
                                    GameRecordManager.Instant.SendNetworkRecordData(true);
                                }
                            }
                            else
                                InGameUI.Instant.OpenClubTournamentPrematchResult(final_rankNum, final_time, false, Protocol.result);
                        }
                    }
                    else
                    {
                        // When the rank is not ready yet, the message is stored on the pre-match
                        // UI and protocol_ready is set, for that UI to use later.
                        InGameClubTourneyPrematchUI.Instant.prematch_result = Protocol;
                        InGameClubTourneyPrematchUI.Instant.protocol_ready = true;
                    }
                }
                break;
            default:
                // Other match types show the normal result, counted as a win when the winner
                // serial is the local player's.
                InGameUI.Instant.ShowGameNormalResult(MonoSingleton<NetData>.Instant.isMySerialID(Protocol.winnerSerial), Protocol.result);
			    break;
            }
        }
        
        /// <summary>
        /// Sets AllIn and the winner and shows the normal result. The AllIn type lasts until
        /// Game_rs_pvp_result turns it back into OneVSOne.
        /// </summary>
        public void Game_rs_pvp_rematch(rs_pvp_rematch Protocol)
        {
            GlobalGameData.Instant.matchType = MatchType.AllIn;
            GlobalGameData.Instant.winSerialID = Protocol.winnerSerial;
            InGameUI.Instant.ShowGameNormalResult(MonoSingleton<NetData>.Instant.isMySerialID(Protocol.winnerSerial), Protocol.result);
        }
        
        /// <summary>
        /// Club races return unchanged. The winner and second serials set the sort order before
        /// SortRacePlayer, and the result UI shows both.
        /// </summary>
        public void Game_rs_race_result(rs_race_result Protocol)
        {
            if (MatchHelper.isClubRaceMatch())
            {
                return;
            }

            Cushion3Match.Instant.SetRaceSortWinnerSerialID(Protocol.winnerSerial);
            Cushion3Match.Instant.SetRaceSortSecondSerialID(Protocol.secondSerial);
            Cushion3Match.Instant.SortRacePlayer();

            // 자신의 화면에 결과 표시하는 부분
            InGameUI.Instant.ShowGameRaceResult(Protocol.winnerSerial, Protocol.secondSerial);
        }

        /// <summary>
        /// When another human player connects again, the waiting notice is removed and the next
        /// queued notice is played. AI, local and race messages are ignored; the race check runs
        /// only when MatchHelper instances are valid.
        /// </summary>
        public void Game_rs_pvp_connect(rs_pvp_connect Protocol)
        {
            if (MatchHelper.isAIPlayerFromSerialID(Protocol.userSerial))
            {
                return;
            }

            if (MonoSingleton<NetData>.Instant.isMySerialID(Protocol.userSerial))
            {
                return;
            }

            // 레이스 매치는 제외
            if (MatchHelper.isInstantValid())
            {
                if (MatchHelper.isRaceMatch() || MatchHelper.isClubRaceMatch())
                {
                    return;
                }
            }
            NotifyDisplayUI.Instant.RemovePlayNextText(NotifyDisplayUI.PlayNotifyType.OtherPlayerWait);
            NotifyDisplayUI.Instant.PlayNextText();
        }

        /// <summary>
        /// Shows a notice when another human player drops. A negative waiting time gives the
        /// open-ended waiting notice. Otherwise the milliseconds are divided by 1000 for a
        /// countdown, so 15000 shows 15.
        /// </summary>
        public void Game_rs_pvp_disconnect(rs_pvp_disconnect Protocol)
        {
            if (MatchHelper.isAIPlayerFromSerialID(Protocol.userSerial))
            {
                return;
            }

            if (MonoSingleton<NetData>.Instant.isMySerialID(Protocol.userSerial))
            {
                return;
            }

            // 재접에 대한 처리
            if (MatchHelper.isInstantValid())
            {
                if (MatchHelper.isRaceMatch() || MatchHelper.isClubRaceMatch() || GlobalGameData.Instant.matchType == MatchType.MissionStage) // 튜토리얼은 포함 안됨
                {
                    return;
                }
            }

            if (Protocol.watingTime < 0)
            {
                NotifyDisplayUI.Instant.PlayNotifyText(NotifyDisplayUI.PlayNotifyType.OtherPlayerWait);
            }
            else
            {
                NotifyDisplayUI.Instant.PlayNotifyTextDisconnect(Protocol.watingTime / 1000);
            }
        }

        public void Game_rs_pvp_second_chance(rs_pvp_second_chance Protocol)
        {
            if (Protocol.result != 0)
            {
                return;
            }
        }

        /// <summary>
        /// Club race only: sets one guild's score in the club team manager.
        /// </summary>
        public void Game_rs_league_match_score(rs_league_match_score Protocol)
        {
            if (MatchHelper.isClubRaceMatch() == false)
            {
                return;
            }

            ClubTeamManager clubTeamManager = Cushion3Match.Instant.GetClubTeamManager();
            clubTeamManager.SetScore(Protocol.guildSerial, Protocol.guildScore);
        }

		/// <summary>
		/// Club race only: applies the pass count as a goal for the guild, and shows the club race
		/// win result at once when that guild is the local player's club.
		/// </summary>
		public void Game_rs_league_match_pass(rs_league_match_pass Protocol)
		{
			if (MatchHelper.isClubRaceMatch() == false)
			{
				return;
			}
			
			// 골을 받았을 때의 처리를 한다.
			ClubTeamManager clubTeamManager = Cushion3Match.Instant.GetClubTeamManager();
            clubTeamManager.ClubGoal(Protocol.passCount, Protocol.guildSerial);

			if (MonoSingleton<NetData>.Instant.isMyClubID(Protocol.guildSerial))
            {
				InGameUI.Instant.ShowGameClubRaceResult(true);
			}
		}

        /// <summary>
        /// Club race only: any non-zero result is shown as a win.
        /// </summary>
        public void Game_rs_league_match_result(rs_league_match_result Protocol)
        {
            if (MatchHelper.isClubRaceMatch() == false)
            {
                return;
            }
            InGameUI.Instant.ShowGameClubRaceResult(Protocol.result != 0);
        }

        public void Game_rs_user_update(rs_user_update Protocol)
        {
            ReferenceManager.ReceivedUserData();
        }

        /// <summary>
        /// Once the message pack has loaded, the cue list is requested next.
        /// </summary>
        public void Game_rs_message_pack_load(rs_message_pack_load Protocol)
        {
            MonoSingleton<NetworkSession>.Instant.On_rq_cue_load();
        }

        /// <summary>
        /// Shows a preset chat message, chosen by index, over the sender's player UI. It is dropped
        /// when community option 3 is false, for AI senders, and in club races.
        /// </summary>
        public void Game_rs_pvp_send_message(rs_pvp_send_message Protocol)
        {
            if (MonoSingleton<NetData>.Instant.CommunityOptionState[3] == false)
            {
                return;
            }

            if (MatchHelper.isAIPlayerFromSerialID(Protocol.userSerial))
            {
                return;
            }

            if (MatchHelper.isClubRaceMatch())
            {
                return;
            }

            if (MonoSingleton<NetData>.Instant.isMySerialID(Protocol.userSerial) == false)
            {
                NotifyDisplayUI.Instant.RemovePlayOtherPlayerWaitText();
            }
            
            // In race and club tournament pre-match, the local player's messages go to player UI
            // 0, and other players' messages go to the race UI by serial.
            if (MatchHelper.isRaceMatch() || MatchHelper.isClubTournamentPreMatch())
            {
                if (MonoSingleton<NetData>.Instant.isMySerialID(Protocol.userSerial))
                {
                    PlayerUI playerUI = InGameUI.Instant.GetPlayerUIComponent(0);
                    playerUI.ShowChatMsg(Protocol.messageIndex);
                }
                else
                {
                    InGameRaceUI.Instant.ShowChatMsg(Protocol.userSerial, Protocol.messageIndex);
                }
            }
            else
            {
                PlayerUI playerUI = null;
                // An observer has no slot of its own, so the sender is placed by comparing with
                // player 0: a match uses slot 0, anything else slot 1. A player uses slot 0 for
                // itself and slot 1 for the other side.
                if (MonoSingleton<NetData>.Instant.isMyObserver())
                {
                    Player player = MatchHelper.GetPlayer(0);
                    if (player.serialID == Protocol.userSerial)
                    {
                        playerUI = InGameUI.Instant.GetPlayerUIComponent(0);
                    }
                    else
                    {
                        playerUI = InGameUI.Instant.GetPlayerUIComponent(1);
                    }
                }
                else if (MonoSingleton<NetData>.Instant.isMySerialID(Protocol.userSerial))
                {
                    playerUI = InGameUI.Instant.GetPlayerUIComponent(0);
                }
                else
                {
                    playerUI = InGameUI.Instant.GetPlayerUIComponent(1);
                }

                if (playerUI != null)
                {
                    playerUI.ShowChatMsg(Protocol.messageIndex);
                }
            }
        }

        /// <summary>
        /// Club race only. Of all chat messages, only the club Friend_can_join_sev format is shown,
        /// with two friend names, the join money and the club name taken from the argument arrays
        /// by enum index.
        /// </summary>
        public void Game_rs_send_chat(rs_send_chat Protocol)
        {
            if (MatchHelper.isClubRaceMatch() == false)
            {
                return;
            }

            if (Protocol.chatType == XP_CHAT_TYPE.Club && Protocol.chatIndex == XP_SPEAK_FORMAT.Friend_can_join_sev)
            {
                // 방 참여 헤택을 받는 상황에 대한 메시지 처리
                InGameUI.Instant.ShowClubChatMsg(Protocol.strArgs[(int)XP_LINK_STR.Friend_name_0], Protocol.strArgs[(int)XP_LINK_STR.Friend_name_1], Protocol.intArgs[(int)XP_LINK_INT.Clubmatch_join_money], Protocol.strArgs[(int)XP_LINK_STR.Club_name]);
            }
        }

        public void Game_rs_cue_load(rs_cue_load Protocol)
        {
            ReferenceManager.ReceivedCueData();
        }

        /// <summary>
        /// Routes the update to the my-data or other-user refresh, depending on whose serial it
        /// carries.
        /// </summary>
        public void Game_rs_user_info(rs_user_info Protocol)
        {
            if (MonoSingleton<NetData>.Instant.isMySerialID(Protocol.userSerial))
            {
                ReferenceManager.ReceivedMyData();
            }
            else
            {
                ReferenceManager.ReceivedOtherUserData();
            }
        }

        /// <summary>
        /// Only the local player's change refreshes the cue reference data, but the in-play cue and
        /// the masse UI are refreshed for any player's change.
        /// </summary>
        public void Game_rs_cue_change(rs_cue_change Protocol)
        {
            if (MonoSingleton<NetData>.Instant.isMySerialID(Protocol.userSerial))
            {
                ReferenceManager.ReceivedCueChangeData();
            }
            CueController.Instant.ChangeCueOnPlay();
            CueMasseUI.Instant.ChangeCue();
        }

        public void Game_rs_purchase_item(rs_purchase_item Protocol)
        {
            ReferenceManager.ReceivedItemPurchaseData();
        }

        /// <summary>
        /// Non-race matches restore the kept match from this message, while Race waits for
        /// Reconnect_rs_group_match_user_info. So for any match type, only one of the two handlers
        /// calls MatchKeepRejoin.
        /// </summary>
        public void Reconnect_rs_pvp_rejoin_match(rs_pvp_rejoin_match Protocol)
        {
            // 레이스는 여기서 재접속을 하지 않는다.
            if (GlobalGameData.Instant.matchType != MatchType.Race)
            {
                MatchHelper.MatchKeepRejoin();
            }
        }

        public void Reconnect_rs_pvp_rejoin_match_b(rs_pvp_rejoin_match_b Protocol)
        {
        }

        /// <summary>
        /// Only Race restores the match here, after the group user info has arrived.
        /// </summary>
        public void Reconnect_rs_group_match_user_info(rs_group_match_user_info Protocol)
        {
            // 레이스일 경우 매치킵을 하는 것이 아니라 레이스 방 정보를 받는 등의 레이스 재접속을 한다.
            if (GlobalGameData.Instant.matchType == MatchType.Race)
            {
                MatchHelper.MatchKeepRejoin();
            }
        }

        /// <summary>
        /// The gauge is saved only when it belongs to the player whose turn it is, divided by 1000
        /// before storing.
        /// </summary>
        public void Game_rs_pvp_lucky_gauge(rs_pvp_lucky_gauge Protocol)
        {
            if (MatchHelper.GetCurrTurnSerialID() == Protocol.userSerial)
            {
                ShotRecordManager.Instant.SaveLuckyGauge(Protocol.luckyGauge / 1000);
            }
        }

        /// <summary>
        /// Shows the activation on the sender's player UI when the player is known, then shows and
        /// records the activated characters, then applies their effects. A null character list ends
        /// after recording. A list whose entries are all zero reports a failed activation.
        /// </summary>
        public void Game_rs_pvp_active_skill(rs_pvp_active_skill Protocol)
        {
            Player player = MatchHelper.GetPlayerFromSerialID(Protocol.userSerial);
			if (player != null)
			{
				PlayerUI playerUI = InGameUI.Instant.GetPlayerUIComponent(player.arrayIndex);
				playerUI.ActiveSkill();
			}
			
			InGameUI.Instant.ActiveSkill(Protocol.actCharIndex, Protocol.actCharGrade, Protocol.actCharLevel);
			
			ShotRecordManager.Instant.SaveCharSkill(Protocol.userSerial, Protocol.actCharIndex, Protocol.actCharGrade, Protocol.actCharLevel);
            if (Protocol.actCharIndex == null)
            {
                return;
            }

            int activeCount = 0;
            int charCount = Protocol.actCharIndex.Count;
            for (int i = 0; i < charCount; i++)
            {
                if (Protocol.actCharIndex[i] == 0 ) //0==CHARACTER_INDEX_INVALID
                {
                    continue;
                }
                activeCount++;
            }

            if (activeCount == 0)
            {
                InGameUI.Instant.ActiveSkillFail();
                return;
            }

            bool isMySerial = MonoSingleton<NetData>.Instant.isMySerialID(Protocol.userSerial);

            for (int i = 0; i < charCount; i++)
            {
                if (Protocol.actCharIndex[i] == 0)
                {
                    continue;
                }

                // Each active character is looked up by index and level, then its skill. A missing
                // row skips only that character, and the rest are still processed.
                BS_CHAR_LVLUP tableData = TableUtil.CharLevelUPTableByLevel(Protocol.actCharIndex[i], Protocol.actCharLevel[i]);
                if (tableData == null)
                {
                    continue;
                }
                BS_CHAR_SKILL skillData = TableUtil.CharSkillTable(tableData.Skill_Index);
                if (skillData == null)
                {
                    continue;
                }

                // The Active_Value from the level-up row goes to SetExtraAimCount, and only when
                // the sender is a known player.
                if (skillData.index == 105 && player != null) // 에임 추가 스킬
                {
                    player.SetExtraAimCount(tableData.Active_Value);
                }

                // For the local player, the use count of the matching equipped character goes up
                // by one, capped at its maximum: with max 3 and 2 used it becomes 3, and with 3
                // used it stays 3. Only the first equipped character with that index is updated.
                if (isMySerial)
                {
                    ProfileAccount account = MonoSingleton<NetData>.Instant.AccountProfile.account;

                    for (int charIndex = 0; charIndex < account.equippedcharSerial.Count; charIndex++)
                    {
                        Dictionary<long, CharacterData> myDic = MonoSingleton<NetData>.Instant.MyCharacterData;
                        if (myDic.ContainsKey(account.equippedcharSerial[charIndex]) == false)
                        {
                            continue;
                        }

                        CharacterData data = myDic[account.equippedcharSerial[charIndex]];
                        if (data.charIndex == Protocol.actCharIndex[i])
                        {
                            int maxCount = MonoSingleton<NetData>.Instant.GetMaxCharSkillCount(data);
                            int useCount = MonoSingleton<NetData>.Instant.GetCharSkillUseCount(data);
                            useCount++;
                            if (useCount > maxCount)
                            {
                                useCount = maxCount;
                            }

                            MonoSingleton<NetData>.Instant.SetCharSkillUseCount(data.charIndex, useCount);

                            break;
                        }
                    }
                }
            }
        }

		/// <summary>
		/// Null or empty item lists are ignored; otherwise the type, index and amount lists go to
		/// the UI together.
		/// </summary>
		public void Game_rs_pvp_lucky_item(rs_pvp_lucky_item Protocol)
		{
            if (Protocol.itemType == null || Protocol.itemType.Count == 0)
            {
                return;
            }
            
            InGameUI.Instant.LuckyItem(Protocol.itemType, Protocol.itemIndex, Protocol.itemAmount);
        }
        
        /// <summary>
        /// Turns on foul guard for the named player; unknown serials are ignored.
        /// </summary>
        public void Game_rs_pvp_foul_guard(rs_pvp_foul_guard Protocol)
        {
            Player player = MatchHelper.GetPlayerFromSerialID(Protocol.userSerial);
			if (player != null)
            {
				player.ActiveFoulGuard(true);
            }
        }

        /// <summary>
        /// Sets the server's aim count on the player, then stores the player's resulting count in
        /// PlayerPrefs under the local or other key, depending on whose serial it is. The local
        /// value feeds SetExtraAimCount in the next Game_rs_pvp_start.
        /// </summary>
        public void Game_rs_pvp_aim_count(rs_pvp_aim_count Protocol)
        {
            Player player = MatchHelper.GetPlayerFromSerialID(Protocol.userSerial);
            if (player != null)
            {
                player.SetExtraAimCount(Protocol.aimCount);
                if (MonoSingleton<NetData>.Instant.isMySerialID(Protocol.userSerial))
                {
                    PlayerPrefsX.SetInt(MY_EXTRA_AIM_COUNT_KEY, player.GetExtraAimCount());
                }
                else
                {
                    PlayerPrefsX.SetInt(OTHER_EXTRA_AIM_COUNT_KEY, player.GetExtraAimCount());
                }
            }
        }
        
        public void Game_rs_save_shot_clip(rs_save_shot_clip Protocol)
        {
            if (Protocol.result != 0)
            {
            }
        }

		/// <summary>
		/// Applies the ranking list only during a club tournament pre-match. Update also calls it
		/// once with a score saved during rejoin.
		/// </summary>
		public void Game_rs_clubtm_pre_score(rs_clubtm_pre_score Protocol) {
			if (GlobalGameData.Instant.matchType == MatchType.ClubTournamentPrematch) {
                InGameClubTourneyPrematchUI.Instant.Setting_RankingList(Protocol);
            }
		}

		/// <summary>
		/// Club tournament only. In 4-ball and 3-cushion, the match time limit and remaining time
		/// go to Cushion3Match when it exists.
		/// </summary>
		public void Game_rs_clubmtr_remain_time(rs_clubmtr_remain_time Protocol)
		{
			if (MatchHelper.isClubTournamentMatch() == false)
			{
				return;
			}

			GameMode gameMode = GlobalGameData.Instant.gameMode;
            if (gameMode == GameMode.Mode4Ball || gameMode == GameMode.Mode3Cushion )
            {
                if ( Cushion3Match.Instant != null )
                {
                    Cushion3Match.Instant.ClubTournamentRemainTime(Protocol.matchLimitTime, Protocol.remainTime);
                }
            }
        }
    }
}
