/*
 * Sends client requests to the game server and hands server responses on to the rest of the
 * client, as one part of the NetworkSession singleton. Each request method builds a message object
 * from its arguments, lets that object's ProcessPacket write it into a fresh MDPacket, passes the
 * packet to networkSocket.Send and logs it. Each response method does the reverse: a new message
 * object reads the incoming MDPacket through ProcessPacket, the arrival is logged, and the object
 * is forwarded to the matching Event.Call_ method. The pvp requests are first checked against
 * replay mode, which routes them to a GameReplay object instead of the socket. The set-event
 * response also updates TutorialManager flags from a bit mask before it is forwarded. The invite
 * and share requests carry a key built by GetInviteKey.
 */
using System;
using System.Collections.Generic;

namespace LordeTec
{
        public sealed partial class NetworkSession : MonoSingleton<NetworkSession>, NetworkSocketManager
    {

        /// <summary>
        /// Asks for the player's league status; the request has no fields of its own, so only the
        /// message type travels in the packet.
        /// </summary>
        public void On_rq_my_league_status()
        {
            // With no socket the call is dropped: nothing is kept for a later send and no log line
            // is written.
            if (networkSocket == null)
            {
                return;
            }

            rq_my_league_status _rq_my_league_status = new rq_my_league_status();
            MDPacket Packet = new MDPacket();
            // ProcessPacket runs after every field is set and before Send, so the packet holds the
            // finished message when it leaves.
            _rq_my_league_status.ProcessPacket(Packet);
            // The bool from Send is not acted on; the log line below is written whether or not
            // Send reported success.
            if (networkSocket.Send(Packet))
            {
            }
            LogFile.Write("Send Packet : RQ_MY_LEAGUE_STATUS");
        }

        /// <summary>
        /// A new rs_my_league_status is created per packet, so no read state carries over between
        /// two arrivals of the same response.
        /// </summary>
        public void On_rs_my_league_status(MDPacket Packet)
        {
            rs_my_league_status _rs_my_league_status = new rs_my_league_status();
            _rs_my_league_status.ProcessPacket(Packet);
            LogFile.Write("Received Packet : RS_MY_LEAGUE_STATUS");
            // Listeners reached through Event get the message only after ProcessPacket has read it
            // and the arrival has been logged.
            Event.Call_rs_my_league_status(_rs_my_league_status);
        }

        public void On_rs_level_up(MDPacket Packet)
        {
            rs_level_up _rs_level_up = new rs_level_up();
            _rs_level_up.ProcessPacket(Packet);
            LogFile.Write("Received Packet : RS_LEVEL_UP");
            // Forwarded exactly as read; this class keeps no level state of its own.
            Event.Call_rs_level_up(_rs_level_up);
        }

        public void On_rs_race_match_info(MDPacket Packet)
        {
            rs_race_match_info _rs_race_match_info = new rs_race_match_info();
            _rs_race_match_info.ProcessPacket(Packet);
            LogFile.Write("Received Packet : RS_RACE_MATCH_INFO");
            Event.Call_rs_race_match_info(_rs_race_match_info);
        }

        public void On_rs_race_result(MDPacket Packet)
        {
            rs_race_result _rs_race_result = new rs_race_result();
            _rs_race_result.ProcessPacket(Packet);
            LogFile.Write("Received Packet : RS_RACE_RESULT");
            Event.Call_rs_race_result(_rs_race_result);
        }

        /// <summary>
        /// Three gates run in this order before anything is built: replay mode, then
        /// MatchHelper.isNetSendPossible, then the socket check. ruleResult is copied unchanged
        /// into the request's result field.
        /// </summary>
        public void On_rq_pvp_match_score(int ruleResult)
        {
            // During a replay the request never reaches the network: the fixed code -6602 is
            // handed to the GameReplay object, and the method returns even when GetGameReplay
            // finds no object.
            if (MatchHelper.isGameReplay())
            {
                GameReplay game = MatchHelper.GetGameReplay();
                if (game != null)
                {
                    game.SendPacket(-6602);
                }
                return;
            }

            // Checked only after the replay branch, so a replay still receives its code when
            // network sending is not possible.
            if (MatchHelper.isNetSendPossible() == false)
            {
                return;
            }

            if (networkSocket == null)
            {
                return;
            }

            rq_pvp_match_score _rq_pvp_match_score = new rq_pvp_match_score();
            _rq_pvp_match_score.result = ruleResult;
            MDPacket Packet = new MDPacket();
            _rq_pvp_match_score.ProcessPacket(Packet);
            if (networkSocket.Send(Packet))
            {
            }
            LogFile.Write("Send Packet : RQ_PVP_MATCH_SCORE");
        }

        /// <summary>
        /// The score answer is forwarded without any check on its content; listeners decide what
        /// the result means.
        /// </summary>
        public void On_rs_pvp_match_score(MDPacket Packet)
        {
            rs_pvp_match_score _rs_pvp_match_score = new rs_pvp_match_score();
            _rs_pvp_match_score.ProcessPacket(Packet);
            LogFile.Write("Received Packet : RS_PVP_MATCH_SCORE");
            Event.Call_rs_pvp_match_score(_rs_pvp_match_score);
        }

        public void On_rs_race_match_sub_info(MDPacket Packet)
        {
            rs_race_match_sub_info _rs_race_match_sub_info = new rs_race_match_sub_info();
            _rs_race_match_sub_info.ProcessPacket(Packet);
            LogFile.Write("Received Packet : RS_RACE_MATCH_SUB_INFO");
            Event.Call_rs_race_match_sub_info(_rs_race_match_sub_info);
        }

        /// <summary>
        /// Same gate order as the score request: replay first, then MatchHelper.isNetSendPossible,
        /// then the socket.
        /// </summary>
        public void On_rq_pvp_second_chance()
        {
            if (MatchHelper.isGameReplay())
            {
                GameReplay game = MatchHelper.GetGameReplay();
                if (game != null)
                {
                    // The replay gets the fixed code -6536 in place of the network request; a
                    // missing GameReplay means nothing happens at all.
                    game.SendPacket(-6536);
                }
                return;
            }

            if (MatchHelper.isNetSendPossible() == false)
            {
                return;
            }

            if (networkSocket == null)
            {
                return;
            }

            rq_pvp_second_chance _rq_pvp_second_chance = new rq_pvp_second_chance();
            MDPacket Packet = new MDPacket();
            _rq_pvp_second_chance.ProcessPacket(Packet);
            if (networkSocket.Send(Packet))
            {
            }
            LogFile.Write("Send Packet : RQ_PVP_SECOND_CHANCE");
        }

        public void On_rs_pvp_second_chance(MDPacket Packet)
        {
            rs_pvp_second_chance _rs_pvp_second_chance = new rs_pvp_second_chance();
            _rs_pvp_second_chance.ProcessPacket(Packet);
            LogFile.Write("Received Packet : RS_PVP_SECOND_CHANCE");
            Event.Call_rs_pvp_second_chance(_rs_pvp_second_chance);
        }

        /// <summary>
        /// Requests the billiard table data; the answer is handled by On_rs_billiard_table_load,
        /// while table changes come in as a separate response type.
        /// </summary>
        public void On_rq_billiard_table_load()
        {
            if (networkSocket == null)
            {
                return;
            }
            rq_billiard_table_load _rq_billiard_table_load = new rq_billiard_table_load();
            MDPacket Packet = new MDPacket();
            _rq_billiard_table_load.ProcessPacket(Packet);
            if (networkSocket.Send(Packet))
            {
            }
            LogFile.Write("Send Packet : RQ_BILLIARD_TABLE_LOAD");
        }

        public void On_rs_billiard_table_load(MDPacket Packet)
        {
            rs_billiard_table_load _rs_billiard_table_load = new rs_billiard_table_load();
            _rs_billiard_table_load.ProcessPacket(Packet);
            LogFile.Write("Received Packet : RS_BILLIARD_TABLE_LOAD");
            Event.Call_rs_billiard_table_load(_rs_billiard_table_load);
        }

        public void On_rs_billiard_table_change(MDPacket Packet)
        {
            rs_billiard_table_change _rs_billiard_table_change = new rs_billiard_table_change();
            _rs_billiard_table_change.ProcessPacket(Packet);
            LogFile.Write("Received Packet : RS_BILLIARD_TABLE_CHANGE");
            Event.Call_rs_billiard_table_change(_rs_billiard_table_change);
        }

        /// <summary>
        /// crc is sent unchanged; this method does not compute or check it.
        /// </summary>
        public void On_rq_mission_status(int crc)
        {
            if (networkSocket == null)
            {
                return;
            }

            rq_mission_status _rq_mission_status = new rq_mission_status();
            _rq_mission_status.crc = crc;
            MDPacket Packet = new MDPacket();
            _rq_mission_status.ProcessPacket(Packet);
            if (networkSocket.Send(Packet))
            {
            }
            LogFile.Write("Send Packet : RQ_MISSION_STATUS");
        }


        public void On_rs_save_shot_clip(MDPacket Packet)
        {
            rs_save_shot_clip _rs_save_shot_clip = new rs_save_shot_clip();
            _rs_save_shot_clip.ProcessPacket(Packet);
            LogFile.Write("Received Packet : RS_SAVE_SHOT_CLIP");
            Event.Call_rs_save_shot_clip(_rs_save_shot_clip);
        }

        public void On_rs_under_maintenance(MDPacket Packet)
        {
            rs_under_maintenance _rs_under_maintenance = new rs_under_maintenance();
            _rs_under_maintenance.ProcessPacket(Packet);
            // Unlike most handlers, the log line records the type, remainsec and message fields,
            // so the log shows what the server reported before listeners react.
            LogFile.Write(string.Format(@"Received Packet : RS_UNDER_MAINTENANCE {0} {1} {2}", 
                _rs_under_maintenance.type, 
                _rs_under_maintenance.remainsec, 
                _rs_under_maintenance.message));
            Event.Call_rs_under_maintenance(_rs_under_maintenance);
        }

        /// <summary>
        /// cueSerial and statType are copied into the request without range checks; any validation
        /// is left to the receiver.
        /// </summary>
        public void On_rq_cue_advstat_enhance(long cueSerial, int statType)
        {
            if (networkSocket == null)
            {
                return;
            }

            rq_cue_advstat_enhance _rq_cue_advstat_enhance = new rq_cue_advstat_enhance();
            _rq_cue_advstat_enhance.cueSerial = cueSerial;
            _rq_cue_advstat_enhance.statType = statType;
            MDPacket Packet = new MDPacket();
            _rq_cue_advstat_enhance.ProcessPacket(Packet);
            if (networkSocket.Send(Packet))
            {
            }
            LogFile.Write("Send Packet : RQ_CUE_ADVSTAT_ENHANCE");
        }

        public void On_rs_cue_advstat_enhance(MDPacket Packet)
        {
            rs_cue_advstat_enhance _rs_cue_advstat_enhance = new rs_cue_advstat_enhance();
            _rs_cue_advstat_enhance.ProcessPacket(Packet);
            LogFile.Write("Received Packet : RS_CUE_ADVSTAT_ENHANCE");
            Event.Call_rs_cue_advstat_enhance(_rs_cue_advstat_enhance);
        }

        /// <summary>
        /// Same fields and flow as the plain enhance request, but sent as the auto request type, so
        /// its answer arrives through On_rs_cue_advstat_enhance_auto.
        /// </summary>
        public void On_rq_cue_advstat_enhance_auto(long cueSerial, int statType)
        {
            if (networkSocket == null)
            {
                return;
            }

            rq_cue_advstat_enhance_auto _rq_cue_advstat_enhance_auto = new rq_cue_advstat_enhance_auto();
            _rq_cue_advstat_enhance_auto.cueSerial = cueSerial;
            _rq_cue_advstat_enhance_auto.statType = statType;
            MDPacket Packet = new MDPacket();
            _rq_cue_advstat_enhance_auto.ProcessPacket(Packet);
            if (networkSocket.Send(Packet))
            {
            }
            LogFile.Write("Send Packet : RQ_CUE_ADVSTAT_ENHANCE_AUTO");
        }

        public void On_rs_cue_advstat_enhance_auto(MDPacket Packet)
        {
            rs_cue_advstat_enhance_auto _rs_cue_advstat_enhance_auto = new rs_cue_advstat_enhance_auto();
            _rs_cue_advstat_enhance_auto.ProcessPacket(Packet);
            LogFile.Write("Received Packet : RS_CUE_ADVSTAT_ENHANCE_AUTO");
            Event.Call_rs_cue_advstat_enhance_auto(_rs_cue_advstat_enhance_auto);
        }

        /// <summary>
        /// The target cue and the list of material cue serials go into one request; an empty or
        /// null list is passed on as given and its handling depends on the message's ProcessPacket.
        /// </summary>
        public void On_rq_cue_upgrade(long cueSerial, List<long> materialCueSerial)
        {
            if (networkSocket == null)
            {
                return;
            }

            rq_cue_upgrade _rq_cue_upgrade = new rq_cue_upgrade();
            _rq_cue_upgrade.cueSerial = cueSerial;
            _rq_cue_upgrade.materialCueSerial = materialCueSerial;
            MDPacket Packet = new MDPacket();
            _rq_cue_upgrade.ProcessPacket(Packet);
            if (networkSocket.Send(Packet))
            {
            }
            LogFile.Write("Send Packet : RQ_CUE_UPGRADE");
        }

        public void On_rs_cue_upgrade(MDPacket Packet)
        {
            rs_cue_upgrade _rs_cue_upgrade = new rs_cue_upgrade();
            _rs_cue_upgrade.ProcessPacket(Packet);
            LogFile.Write("Received Packet : RS_CUE_UPGRADE");
            Event.Call_rs_cue_upgrade(_rs_cue_upgrade);
        }

        public void On_rq_material_load()
        {
            if (networkSocket == null)
            {
                return;
            }

            rq_material_load _rq_material_load = new rq_material_load();
            MDPacket Packet = new MDPacket();
            _rq_material_load.ProcessPacket(Packet);
            if (networkSocket.Send(Packet))
            {
            }
            LogFile.Write("Send Packet : RQ_MATERIAL_LOAD");
        }

        public void On_rs_material_load(MDPacket Packet)
        {
            rs_material_load _rs_material_load = new rs_material_load();
            _rs_material_load.ProcessPacket(Packet);
            LogFile.Write("Received Packet : RS_MATERIAL_LOAD");
            Event.Call_rs_material_load(_rs_material_load);
        }

        /// <summary>
        /// Serials and amounts travel as two separate lists; this method does not compare their
        /// lengths or check that they line up.
        /// </summary>
        public void On_rq_cue_enhance(long cueSerial, List<long> materialSerial, List<int> materialAmount)
        {
            if (networkSocket == null)
            {
                return;
            }

            rq_cue_enhance _rq_cue_enhance = new rq_cue_enhance();
            _rq_cue_enhance.cueSerial = cueSerial;
            _rq_cue_enhance.materialSerial = materialSerial;
            _rq_cue_enhance.materialAmount = materialAmount;
            MDPacket Packet = new MDPacket();
            _rq_cue_enhance.ProcessPacket(Packet);
            if (networkSocket.Send(Packet))
            {
            }
            LogFile.Write("Send Packet : RQ_CUE_ENHANCE");
        }

        public void On_rs_cue_enhance(MDPacket Packet)
        {
            rs_cue_enhance _rs_cue_enhance = new rs_cue_enhance();
            _rs_cue_enhance.ProcessPacket(Packet);
            LogFile.Write("Received Packet : RS_CUE_ENHANCE");
            Event.Call_rs_cue_enhance(_rs_cue_enhance);
        }
        
        /// <summary>
        /// The int arguments are narrowed to the request's field types: group and stageid to short,
        /// stepid and result to sbyte.
        /// </summary>
        public void On_rq_step_mission_stage(int group, int stageid, int stepid, int result)
        {
            if (networkSocket == null)
            {
                return;
            }

            rq_step_mission_stage _rq_step_mission_stage = new rq_step_mission_stage();
            // Casts here are unchecked by default in C#, so out-of-range values wrap instead of
            // failing: a group of 40000 is sent as -25536.
            _rq_step_mission_stage.groupid = (short)group;
            _rq_step_mission_stage.stageid = (short)stageid;
            // sbyte holds -128 to 127; a stepid of 200 would be sent as -56, so callers must keep
            // step and result values inside that range.
            _rq_step_mission_stage.stepid = (sbyte)stepid;
            _rq_step_mission_stage.result = (sbyte)result;
            MDPacket Packet = new MDPacket();
            _rq_step_mission_stage.ProcessPacket(Packet);
            if (networkSocket.Send(Packet))
            {
            }
            LogFile.Write("Send Packet : RQ_STEP_MISSION_STAGE");
        }

        public void On_rs_step_mission_stage(MDPacket Packet)
        {
            rs_step_mission_stage _rs_step_mission_stage = new rs_step_mission_stage();
            _rs_step_mission_stage.ProcessPacket(Packet);
            LogFile.Write("Received Packet : RS_STEP_MISSION_STAGE");
            Event.Call_rs_step_mission_stage(_rs_step_mission_stage);
        }

        public void On_rs_mission_stage_complete(MDPacket Packet)
        {
            rs_mission_stage_complete _rs_mission_stage_complete = new rs_mission_stage_complete();
            _rs_mission_stage_complete.ProcessPacket(Packet);
            LogFile.Write("Received Packet : RS_MISSION_STAGE_COMPLETE");
            Event.Call_rs_mission_stage_complete(_rs_mission_stage_complete);
        }

        public void On_rq_load_mission_stage_summary()
        {
            if (networkSocket == null)
            {
                return;
            }

            rq_load_mission_stage_summary _rq_load_mission_stage_summary = new rq_load_mission_stage_summary();
            MDPacket Packet = new MDPacket();
            _rq_load_mission_stage_summary.ProcessPacket(Packet);
            if (networkSocket.Send(Packet))
            {
            }
            LogFile.Write("Send Packet : RQ_LOAD_MISSION_STAGE_SUMMARY");
        }




        public void On_rs_load_mission_stage_summary(MDPacket Packet)
        {
            rs_load_mission_stage_summary _rs_load_mission_stage_summary = new rs_load_mission_stage_summary();
            _rs_load_mission_stage_summary.ProcessPacket(Packet);
            LogFile.Write("Received Packet : RS_LOAD_MISSION_STAGE_SUMMARY");
            Event.Call_rs_load_mission_stage_summary(_rs_load_mission_stage_summary);
        }

        /// <summary>
        /// group is already a short, so unlike the step and retry requests no narrowing happens
        /// here.
        /// </summary>
        public void On_rq_load_mission_stages(short group)
        {
            if (networkSocket == null)
            {
                return;
            }

            rq_load_mission_stages _rq_load_mission_stages = new rq_load_mission_stages();
            _rq_load_mission_stages.groupid = group;
            MDPacket Packet = new MDPacket();
            _rq_load_mission_stages.ProcessPacket(Packet);
            if (networkSocket.Send(Packet))
            {
            }
            LogFile.Write("Send Packet : RQ_LOAD_MISSION_STAGES");
        }

        public void On_rs_load_mission_stages(MDPacket Packet)
        {
            rs_load_mission_stages _rs_load_mission_stages = new rs_load_mission_stages();
            _rs_load_mission_stages.ProcessPacket(Packet);
            LogFile.Write("Received Packet : RS_LOAD_MISSION_STAGES");
            Event.Call_rs_load_mission_stages(_rs_load_mission_stages);
        }

        /// <summary>
        /// Same narrowing as the step request (short for group and stageid, sbyte for stepid), but
        /// without a result value.
        /// </summary>
        public void On_rq_retry_mission_stage(int group, int stageid, int stepid)
        {
            if (networkSocket == null)
            {
                return;
            }

            rq_retry_mission_stage _rs_retry_mission_stage = new rq_retry_mission_stage();
            _rs_retry_mission_stage.groupid = (short)group;
            _rs_retry_mission_stage.stageid = (short)stageid;
            _rs_retry_mission_stage.stepid = (sbyte)stepid;
            MDPacket Packet = new MDPacket();
            _rs_retry_mission_stage.ProcessPacket(Packet);
            if (networkSocket.Send(Packet))
            {
            }
            LogFile.Write("Send Packet : RQ_RETRY_MISSION_STAGE");
        }

        /// <summary>
        /// The request type is rq_enter_single_game; type is narrowed to sbyte and stageid to
        /// short, so a stageid of 40000 would wrap to -25536.
        /// </summary>
        public void On_rq_enter_single_play(int type, int stageid)
        {
            if (networkSocket == null)
            {
                return;
            }

            rq_enter_single_game _rq_enter_single_play = new rq_enter_single_game();
            _rq_enter_single_play.type = (sbyte)type;
            _rq_enter_single_play.stageid = (short)stageid;

            MDPacket Packet = new MDPacket();
            _rq_enter_single_play.ProcessPacket(Packet);
            if (networkSocket.Send(Packet))
            {
            }
            LogFile.Write("Send Packet : RQ_ENTER_SINGLE_PLAY");
        }

        /// <summary>
        /// Carries no fields; only the message type tells the server the single-play session ends.
        /// </summary>
        public void On_rq_leave_single_play()
        {
            if (networkSocket == null)
            {
                return;
            }

            rq_leave_single_game _rq_leave_single_play = new rq_leave_single_game();

            MDPacket Packet = new MDPacket();
            _rq_leave_single_play.ProcessPacket(Packet);
            if (networkSocket.Send(Packet))
            {
            }
            LogFile.Write("Send Packet : RQ_LEAVE_SINGLE_PLAY");
        }

        /// <summary>
        /// Only the serial of the cue is sent; the outcome arrives in On_rs_cue_deconstruct, and
        /// material or cue changes may arrive through their own response handlers.
        /// </summary>
        public void On_rq_cue_deconstruct(long cueSerial)
        {
            if (networkSocket == null)
            {
                return;
            }

            rq_cue_deconstruct _rq_cue_deconstruct = new rq_cue_deconstruct();
            _rq_cue_deconstruct.cueSerial = cueSerial;
            MDPacket Packet = new MDPacket();
            _rq_cue_deconstruct.ProcessPacket(Packet);
            if (networkSocket.Send(Packet))
            {
            }
            LogFile.Write("Send Packet : RQ_CUE_DECONSTRUCT");
        }

        public void On_rs_cue_deconstruct(MDPacket Packet)
        {
            rs_cue_deconstruct _rs_cue_deconstruct = new rs_cue_deconstruct();
            _rs_cue_deconstruct.ProcessPacket(Packet);
            LogFile.Write("Received Packet : RS_CUE_DECONSTRUCT");
            Event.Call_rs_cue_deconstruct(_rs_cue_deconstruct);
        }

        public void On_rs_material_create(MDPacket Packet)
        {
            rs_material_create _rs_material_create = new rs_material_create();
            _rs_material_create.ProcessPacket(Packet);
            LogFile.Write("Received Packet : RS_MATERIAL_CREATE");
            Event.Call_rs_material_create(_rs_material_create);
        }

        public void On_rs_material_update(MDPacket Packet)
        {
            rs_material_update _rs_material_update = new rs_material_update();
            _rs_material_update.ProcessPacket(Packet);
            LogFile.Write("Received Packet : RS_MATERIAL_UPDATE");
            Event.Call_rs_material_update(_rs_material_update);
        }


        public void On_rs_server_features(MDPacket Packet)
        {
            rs_server_features _rs_server_features = new rs_server_features();
            _rs_server_features.ProcessPacket(Packet);
            LogFile.Write("Received Packet : RS_SERVER_FEATURES");
            Event.Call_rs_server_features(_rs_server_features);
        }

        /// <summary>
        /// Requests the piece list; creation, update and completion of pieces each come back
        /// through a separate response handler below.
        /// </summary>
        public void On_rq_piece_load()
        {
            if (networkSocket == null)
            {
                return;
            }

            rq_piece_load _rq_piece_load = new rq_piece_load();
            MDPacket Packet = new MDPacket();
            _rq_piece_load.ProcessPacket(Packet);
            if (networkSocket.Send(Packet))
            {
            }
            LogFile.Write("Send Packet : RQ_PIECE_LOAD");
        }

        public void On_rs_piece_load(MDPacket Packet)
        {
            rs_piece_load _rs_piece_load = new rs_piece_load();
            _rs_piece_load.ProcessPacket(Packet);
            LogFile.Write("Received Packet : RS_PIECE_LOAD");
            Event.Call_rs_piece_load(_rs_piece_load);
        }

        public void On_rs_piece_update(MDPacket Packet)
        {
            rs_piece_update _rs_piece_update = new rs_piece_update();
            _rs_piece_update.ProcessPacket(Packet);
            LogFile.Write("Received Packet : RS_PIECE_UPDATE");
            Event.Call_rs_piece_update(_rs_piece_update);
        }

        public void On_rs_piece_create(MDPacket Packet)
        {
            rs_piece_create _rs_piece_create = new rs_piece_create();
            _rs_piece_create.ProcessPacket(Packet);
            LogFile.Write("Received Packet : RS_PIECE_CREATE");
            Event.Call_rs_piece_create(_rs_piece_create);
        }

        /// <summary>
        /// Sends the serial of one piece; the answer is handled by On_rs_piece_complete.
        /// </summary>
        public void On_rq_piece_complete(long pieceSerial)
        {
            if (networkSocket == null)
            {
                return;
            }

            rq_piece_complete _rq_piece_complete = new rq_piece_complete();
            _rq_piece_complete.pieceSerial = pieceSerial;
            MDPacket Packet = new MDPacket();
            _rq_piece_complete.ProcessPacket(Packet);
            if (networkSocket.Send(Packet))
            {
            }
            LogFile.Write("Send Packet : RQ_PIECE_COMPLETE");
        }

        public void On_rs_piece_complete(MDPacket Packet)
        {
            rs_piece_complete _rs_piece_complete = new rs_piece_complete();
            _rs_piece_complete.ProcessPacket(Packet);
            LogFile.Write("Received Packet : RS_PIECE_COMPLETE");
            Event.Call_rs_piece_complete(_rs_piece_complete);
        }

        public void On_rs_cue_destroy(MDPacket Packet)
        {
            rs_cue_destroy _rs_cue_destroy = new rs_cue_destroy();
            _rs_cue_destroy.ProcessPacket(Packet);
            LogFile.Write("Received Packet : RS_CUE_DESTROY");
            Event.Call_rs_cue_destroy(_rs_cue_destroy);
        }

        public void On_rs_message_pack_create(MDPacket Packet)
        {
            rs_message_pack_create _rs_message_pack_create = new rs_message_pack_create();
            _rs_message_pack_create.ProcessPacket(Packet);
            LogFile.Write("Received Packet : RS_MESSAGE_PACK_CREATE");
            Event.Call_rs_message_pack_create(_rs_message_pack_create);
        }

        public void On_rs_new_post(MDPacket Packet)
        {
            rs_new_post _rs_new_post = new rs_new_post();
            _rs_new_post.ProcessPacket(Packet);
            LogFile.Write("Received Packet : RS_NEW_POST");
            Event.Call_rs_new_post(_rs_new_post);
        }

        public void On_rs_announce_data(MDPacket Packet)
        {
            rs_announce_data _rs_announce_data = new rs_announce_data();
            _rs_announce_data.ProcessPacket(Packet);
            LogFile.Write("Received Packet : RS_ANNOUNCE_DATA");
            Event.Call_rs_announce_data(_rs_announce_data);
        }

        public void On_rs_login_event_data(MDPacket Packet)
        {
            rs_login_event_data _rs_login_event_data = new rs_login_event_data();
            _rs_login_event_data.ProcessPacket(Packet);
            LogFile.Write("Received Packet : RS_LOGIN_EVENT_DATA");
            Event.Call_rs_login_event_data(_rs_login_event_data);
        }

        public void On_rs_messagebox(MDPacket Packet)
        {
            rs_messagebox _rs_messagebox = new rs_messagebox();
            _rs_messagebox.ProcessPacket(Packet);
            LogFile.Write("Received Packet : RS_MESSAGEBOX");
            Event.Call_rs_messagebox(_rs_messagebox);
        }

        /// <summary>
        /// Builds the link key as the result of MD5.Encryption over a string made from the account
        /// serial, the local time and the UTC tick count.
        /// </summary>
        private string GetInviteKey()
        {
            // Local time with a 12-hour clock and no AM/PM marker, so a morning and an evening
            // time in the same day produce the same text.
            string recvTime = System.DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss");
            // Reads NetData.Instant.AccountProfile.account, so the account profile must be loaded
            // before either link request runs. The UTC tick count changes many times within a
            // second, which makes two calls in the same second give different input.
            string tmpString = string.Format(@"{0}-{1}-{2}", NetData.Instant.AccountProfile.account.serialID, recvTime, System.DateTime.UtcNow.Ticks);
            string msg = MD5.Encryption(tmpString);	
            return msg;
        }


        /// <summary>
        /// Invite links are sent with type 1 and a fresh key; unlike most requests, nothing is
        /// logged here.
        /// </summary>
        public void On_rq_invite_link()
        {
            if (networkSocket == null)
            {
                return;
            }
            rq_invite_link _rq_invite_link = new rq_invite_link();
            _rq_invite_link.type = 1;
            _rq_invite_link.invitelink = GetInviteKey();
            MDPacket Packet = new MDPacket();
            _rq_invite_link.ProcessPacket(Packet);
            if (networkSocket.Send(Packet))
            {
            }
        }

        /// <summary>
        /// The type is 10 plus sharetype, narrowed to sbyte: sharetype 3 sends type 13. Values
        /// above 117 overflow the sbyte, and 118 would be sent as -128.
        /// </summary>
        public void On_rq_share_link(int sharetype)
        {
            if (networkSocket == null)
            {
                return;
            }

            rq_invite_link _rq_invite_link = new rq_invite_link();
            _rq_invite_link.type = (sbyte)(10 + sharetype);
            // A new key is built per call through GetInviteKey, so repeated shares send different
            // keys.
            _rq_invite_link.invitelink = GetInviteKey();
            MDPacket Packet = new MDPacket();
            _rq_invite_link.ProcessPacket(Packet);
            if (networkSocket.Send(Packet))
            {
            }
        }

        /// <summary>
        /// Both invite and share requests are answered through this one handler; listeners tell
        /// them apart by the message content.
        /// </summary>
        public void On_rs_invite_link(MDPacket Packet)
        {
            rs_invite_link _rs_invite_link = new rs_invite_link();
            _rs_invite_link.ProcessPacket(Packet);
            LogFile.Write("Received Packet : RS_INVITE_LINK");
            Event.Call_rs_invite_link(_rs_invite_link);
        }

        /// <summary>
        /// Here Send is called as a plain statement; its result is discarded and the link text is
        /// written to the log.
        /// </summary>
        public void On_rq_set_installlink(string link)
        {
            if (networkSocket == null)
            {
                return;
            }

            rq_set_installlink _rq_set_installlink = new rq_set_installlink();
            _rq_set_installlink.link = link;
            MDPacket Packet = new MDPacket();
            _rq_set_installlink.ProcessPacket(Packet);
            networkSocket.Send(Packet);
            LogFile.Write("Send Packet : RQ_SET_INSTALLLINK " + _rq_set_installlink.link);
        }

        /// <summary>
        /// The result field is added to the log line before the message is forwarded.
        /// </summary>
        public void On_rs_set_installlink(MDPacket Packet)
        {
            rs_set_installlink _rs_set_installlink = new rs_set_installlink();
            _rs_set_installlink.ProcessPacket(Packet);
            LogFile.Write("Received Packet : RS_SET_INSTALLLINK " + _rs_set_installlink.result);
            Event.Call_rs_set_installlink(_rs_set_installlink);
        }

        /// <summary>
        /// eventID is the only field; the log line records it so a sent event can be matched with
        /// its answer.
        /// </summary>
        public void On_rq_set_event(int eventID)
        {
            if (networkSocket == null)
            {
                return;
            }

            rq_set_event _rq_set_event = new rq_set_event();
            MDPacket Packet = new MDPacket();
            // eventId must be set before ProcessPacket runs, since that call is what writes the
            // message into the packet.
            _rq_set_event.eventId = eventID;
            _rq_set_event.ProcessPacket(Packet);
            networkSocket.Send(Packet);
            LogFile.Write("Send Packet : RQ_SET_EVENT - " + eventID);
        }

        public void On_rs_set_event(MDPacket Packet)
        {
            rs_set_event _rs_set_event = new rs_set_event();
            _rs_set_event.ProcessPacket(Packet);
            LogFile.Write("Received Packet : RS_SET_EVENT - Result:" + _rs_set_event.result + " Mask:" + _rs_set_event.eventMask);

            // The tutorial flags are only touched when result is 1; any other result leaves them
            // as they were.
            if (_rs_set_event.result == 1)
            {
                // Tutorial counts as cleared when bit 1 or bit 2 of the mask is set. For a mask of
                // 4, bit 2 is set, so IsTutorialClear becomes true.
                TutorialManager.IsTutorialClear = EventCheckMask(_rs_set_event.eventMask, 1) || EventCheckMask(_rs_set_event.eventMask, 2);
                // The character tutorial uses bit 6 (value 64); a mask of 4 leaves it false and a
                // mask of 68 sets it true.
                TutorialManager.IsTutorialCharacterClear = EventCheckMask(_rs_set_event.eventMask, 6);
            }
            // The flags are updated before this call, so listeners already see the new
            // TutorialManager state.
            Event.Call_rs_set_event(_rs_set_event);
        }

        /// <summary>
        /// Tests a single bit: returns true when bit N of A is 1. For A = 6 and N = 1, 6 &amp; 2 is
        /// 2, so the result is true.
        /// </summary>
        private bool EventCheckMask(int A, int N)
        {
            // C# masks an int shift count to its low five bits, so N must stay between 0 and 31;
            // the calls above use 1, 2 and 6.
            if ((A & (0x1 << N)) == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The log line carries the local time of the send, so it can be matched with the showtime
        /// and finish responses.
        /// </summary>
        public void On_rq_advertisement_finish()
        {
            if (networkSocket == null)
            {
                return;
            }

            rq_advertisement_finish _rq_advertisement_finish = new rq_advertisement_finish();
            MDPacket Packet = new MDPacket();
            _rq_advertisement_finish.ProcessPacket(Packet);
            networkSocket.Send(Packet);
            LogFile.Write("Send Packet : RQ_ADVERTISEMENT_FINISH : " + DateTime.Now);
        }

        public void On_rs_advertisement_finish(MDPacket Packet)
        {
            rs_advertisement_finish _rs_advertisement_finish = new rs_advertisement_finish();
            _rs_advertisement_finish.ProcessPacket(Packet);
            LogFile.Write("Received Packet : RS_ADVERTISEMENT_FINISH");
            Event.Call_rs_advertisement_finish(_rs_advertisement_finish);
        }

        /// <summary>
        /// The response type is rs_advertise and it is forwarded through Event.Call_rs_advertise,
        /// not an advertisement_showtime event.
        /// </summary>
        public void On_rs_advertisement_showtime(MDPacket Packet)
        {
            rs_advertise _rs_advertise = new rs_advertise();
            _rs_advertise.ProcessPacket(Packet);
			
			// Verify runs before Instant is used, so the ad flag is only set when the ad manager
			// passes that check; the event is forwarded either way.
			if(GoogleAdmobManager.Verify())
			{
				GoogleAdmobManager.Instant.SetFlagShowAdTime();
			}
            LogFile.Write("Received Packet : RS_ADVERTISEMENT_SHOWTIME : " + DateTime.Now);
            Event.Call_rs_advertise(_rs_advertise);
        }

        public void On_rs_allin(MDPacket Packet)
        {
            rs_allin _rs_allin = new rs_allin();
            _rs_allin.ProcessPacket(Packet);
            LogFile.Write("Received Packet : RS_ALLIN");
            Event.Call_rs_allin(_rs_allin);
        }

        /// <summary>
        /// The coupon code goes into the request but is not written to the log.
        /// </summary>
        public void On_rq_use_coupon(string couponCode)
        {
            if (networkSocket == null)
            {
                return;
            }

            rq_use_coupon _rq_use_coupon = new rq_use_coupon();
            MDPacket Packet = new MDPacket();
            _rq_use_coupon.couponcode = couponCode;
            _rq_use_coupon.ProcessPacket(Packet);
            networkSocket.Send(Packet);
            LogFile.Write("Send Packet : RQ_USE_COUPON");
        }

        public void On_rs_use_coupon(MDPacket Packet)
        {
            rs_use_coupon _rs_use_coupon = new rs_use_coupon();
            _rs_use_coupon.ProcessPacket(Packet);
            LogFile.Write("Received Packet : RS_USE_COUPON");
            Event.Call_rs_use_coupon(_rs_use_coupon);
        }

        public void On_rs_cross_promotion(MDPacket Packet)
        {
            rs_cross_promotion _rs_cross_promotion = new rs_cross_promotion();
            _rs_cross_promotion.ProcessPacket(Packet);
            LogFile.Write("Received Packet : RS_CROSS_PROMOTION");
            Event.Call_rs_cross_promotion(_rs_cross_promotion);
        }

        /// <summary>
        /// Carries no fields; no response handler for it appears in this part of the class.
        /// </summary>
        public void On_rq_recharge_gold()
        {
            if (networkSocket == null)
            {
                return;
            }

            rq_recharge_gold _rq_recharge_gold = new rq_recharge_gold();
            MDPacket Packet = new MDPacket();
            _rq_recharge_gold.ProcessPacket(Packet);
            networkSocket.Send(Packet);
            LogFile.Write("Send Packet : RQ_RECHARGE_GOLD");
        }

        /// <summary>
        /// Asks for invite data; the answer comes back through On_rs_invite_info.
        /// </summary>
        public void On_rq_invite_info()
        {
            if (networkSocket == null)
            {
                return;
            }

            rq_invite_info _rq_invite_info = new rq_invite_info();
            MDPacket Packet = new MDPacket();
            _rq_invite_info.ProcessPacket(Packet);
            networkSocket.Send(Packet);
            LogFile.Write("Send Packet : RQ_INVITE_INFO");
        }

        public void On_rs_invite_info(MDPacket Packet)
        {
            rs_invite_info _rs_invite_info = new rs_invite_info();
            _rs_invite_info.ProcessPacket(Packet);
            LogFile.Write("Received Packet : RS_INVITE_INFO");
            Event.Call_rs_invite_info(_rs_invite_info);
        }

        /// <summary>
        /// No early return on a missing socket here; networkSocket must already be set, because
        /// Send is called on it directly.
        /// </summary>
        public void On_rq_register_recommender(string nickname)
        {
            rq_register_recommender _rq_register_recommender = new rq_register_recommender();
            _rq_register_recommender.nickname = nickname;
            MDPacket Packet = new MDPacket();
            _rq_register_recommender.ProcessPacket(Packet);
            if (networkSocket.Send(Packet))
            {
            }
            LogFile.Write(string.Format("Send Packet : RQ_REGISTER_RECOMMENDER"));

        }

        public void On_rs_register_recommender(MDPacket Packet)
        {
            rs_register_recommender _rs_register_recommender = new rs_register_recommender();
            _rs_register_recommender.ProcessPacket(Packet);
            LogFile.Write(string.Format("Received Packet : RS_REGISTER_RECOMMENDER"));
            Event.Call_rs_register_recommender(_rs_register_recommender);
        }

        /// <summary>
        /// Same precondition as the recommender request: networkSocket must be set before calling.
        /// </summary>
        public void On_rq_invite_friend_nickname(string nickname)
        {
            rq_invite_friend_nickname _rq_invite_friend_nickname = new rq_invite_friend_nickname();
            _rq_invite_friend_nickname.nickname = nickname;
            MDPacket Packet = new MDPacket();
            _rq_invite_friend_nickname.ProcessPacket(Packet);
            if (networkSocket.Send(Packet))
            {
            }
            LogFile.Write(string.Format("Send Packet : RQ_INVITE_FRIEND_NICKNAME"));

        }

        public void On_rs_invite_friend_nickname(MDPacket Packet)
        {
            rs_invite_friend_nickname _rs_invite_friend_nickname = new rs_invite_friend_nickname();
            _rs_invite_friend_nickname.ProcessPacket(Packet);
            LogFile.Write(string.Format("Received Packet : RS_INVITE_FRIEND_NICKNAME"));
            Event.Call_rs_invite_friend_nickname(_rs_invite_friend_nickname);
        }

        /// <summary>
        /// Carries no fields and needs networkSocket to be set; the result of the request is logged
        /// when On_rs_unregist_account receives it.
        /// </summary>
        public void On_rq_unregist_account()
        {
            rq_unregist_account _rq_unregist_account = new rq_unregist_account();
            MDPacket Packet = new MDPacket();
            _rq_unregist_account.ProcessPacket(Packet);
            networkSocket.Send(Packet);
            LogFile.Write("Send Packet : RQ_UNREGIST_ACCOUNT");
        }

        public void On_rs_unregist_account(MDPacket Packet)
        {
            rs_unregist_account _rs_unregist_account = new rs_unregist_account();
            _rs_unregist_account.ProcessPacket(Packet);
            // The result field is written into the log before listeners see the message.
            LogFile.Write("Received Packet : RS_UNREGISTER_ACCOUNT - " + _rs_unregist_account.result);
            Event.Call_rs_unregist_account(_rs_unregist_account);
        }

        /// <summary>
        /// Guild name, description, notice, emblem and the isAutoJoin byte are all copied
        /// unchanged; networkSocket must be set before calling.
        /// </summary>
        public void On_rq_create_guild(string guildName, string desc, string notice, int emblem, byte isAutoJoin)
        {
            rq_create_guild _rq_create_guild = new rq_create_guild();
            _rq_create_guild.name = guildName;
            _rq_create_guild.desc = desc;
            _rq_create_guild.notice = notice;
            _rq_create_guild.emblem = emblem;
            _rq_create_guild.isAutoJoin = isAutoJoin;
            MDPacket Packet = new MDPacket();
            _rq_create_guild.ProcessPacket(Packet);
            networkSocket.Send(Packet);
            LogFile.Write("Send Packet : RQ_CREATE_GUILD");
        }

        public void On_rs_create_guild(MDPacket Packet)
        {
            rs_create_guild _rs_create_guild = new rs_create_guild();
            _rs_create_guild.ProcessPacket(Packet);
            // The creation result is logged, so failed creations can be seen in the log before
            // listeners handle them.
            LogFile.Write("Received Packet : RS_CREATE_GUILD - " + _rs_create_guild.result);
            Event.Call_rs_create_guild(_rs_create_guild);
        }

        /// <summary>
        /// Sends only the guild serial; networkSocket must be set before calling.
        /// </summary>
        public void On_rq_join_guild(int guildSerial)
        {
            rq_join_guild _rq_join_guild = new rq_join_guild();
            _rq_join_guild.guildSerial = guildSerial;
            MDPacket Packet = new MDPacket();
            _rq_join_guild.ProcessPacket(Packet);
            if (networkSocket.Send(Packet))
            {
            }
            LogFile.Write(string.Format("Send Packet : RQ_JOIN_GUILD"));

        }

        public void On_rs_join_guild(MDPacket Packet)
        {
            rs_join_guild _rs_join_guild = new rs_join_guild();
            _rs_join_guild.ProcessPacket(Packet);
            LogFile.Write(string.Format("Received Packet : RS_JOIN_GUILD"));
            Event.Call_rs_join_guild(_rs_join_guild);
        }


        /// <summary>
        /// The member answer comes back as two separate response types, RS_GUILD_MEMBER_LIST and
        /// RS_GUILD_MEMBER_LIST_END, each forwarded through its own event.
        /// </summary>
        public void On_rq_guild_members()
        {
            rq_guild_members _rq_guild_members = new rq_guild_members();
            MDPacket Packet = new MDPacket();
            _rq_guild_members.ProcessPacket(Packet);
            if (networkSocket.Send(Packet))
            {
            }
            LogFile.Write(string.Format("Send Packet : RQ_GUILD_MEMBERS"));

        }


        public void On_rs_guild_member_list(MDPacket Packet)
        {
            rs_guild_member_list _rs_guild_member_list = new rs_guild_member_list();
            _rs_guild_member_list.ProcessPacket(Packet);
            LogFile.Write(string.Format("Received Packet : RS_GUILD_MEMBER_LIST"));
            Event.Call_rs_guild_member_list(_rs_guild_member_list);
        }



        /// <summary>
        /// Forwarded through its own event, separate from the member list event, so listeners can
        /// react to the end message on its own.
        /// </summary>
        public void On_rs_guild_member_list_end(MDPacket Packet)
        {
            rs_guild_member_list_end _rs_guild_member_list_end = new rs_guild_member_list_end();
            _rs_guild_member_list_end.ProcessPacket(Packet);
            LogFile.Write(string.Format("Received Packet : RS_GUILD_MEMBER_LIST_END"));
            Event.Call_rs_guild_member_list_end(_rs_guild_member_list_end);
        }





        /// <summary>
        /// Sends the serial of the member to remove; networkSocket must be set before calling.
        /// </summary>
        public void On_rq_kick_guild_member(long userSerial)
        {
            rq_kick_guild_member _rq_kick_guild_member = new rq_kick_guild_member();
            _rq_kick_guild_member.userSerial = userSerial;
            MDPacket Packet = new MDPacket();
            _rq_kick_guild_member.ProcessPacket(Packet);
            if (networkSocket.Send(Packet))
            {
            }
            LogFile.Write(string.Format("Send Packet : RQ_KICK_GUILD_MEMBER"));

        }

        public void On_rs_kick_guild_member(MDPacket Packet)
        {
            rs_kick_guild_member _rs_kick_guild_member = new rs_kick_guild_member();
            _rs_kick_guild_member.ProcessPacket(Packet);
            LogFile.Write(string.Format("Received Packet : RS_KICK_GUILD_MEMBER"));
            Event.Call_rs_kick_guild_member(_rs_kick_guild_member);
        }





        /// <summary>
        /// Carries no fields; which guild is left is not part of the message, and networkSocket
        /// must be set before calling.
        /// </summary>
        public void On_rq_leave_guild()
        {
            rq_leave_guild _rq_leave_guild = new rq_leave_guild();
            MDPacket Packet = new MDPacket();
            _rq_leave_guild.ProcessPacket(Packet);
            if (networkSocket.Send(Packet))
            {
            }
            LogFile.Write(string.Format("Send Packet : RQ_LEAVE_GUILD"));

        }


        public void On_rs_leave_guild(MDPacket Packet)
        {
            rs_leave_guild _rs_leave_guild = new rs_leave_guild();
            _rs_leave_guild.ProcessPacket(Packet);
            LogFile.Write(string.Format("Received Packet : RS_LEAVE_GUILD"));
            Event.Call_rs_leave_guild(_rs_leave_guild);
        }


        /// <summary>
        /// Sends the serial of the user to invite; networkSocket must be set, and no response
        /// handler for it appears in this part of the class.
        /// </summary>
        public void On_rq_guild_invite(long userSerial)
        {
            rq_guild_invite _rq_guild_invite = new rq_guild_invite();
            _rq_guild_invite.userSerial = userSerial;
            MDPacket Packet = new MDPacket();
            _rq_guild_invite.ProcessPacket(Packet);
            if (networkSocket.Send(Packet))
            {
            }
            LogFile.Write(string.Format("Send Packet : RQ_GUILD_INVITE"));
        }
    }
}
