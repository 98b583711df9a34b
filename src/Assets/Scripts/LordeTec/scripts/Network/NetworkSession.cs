/*
 * Builds and sends client requests and decodes server responses for arena entry, item discount,
 * PvP observing, club tournament and club match, clip sharing, ads events, missions, roulette,
 * events, cue slots, skills, avatars, gem pass and agent messages. Each send method creates a
 * request message, copies its arguments into the message's fields, lets the message's
 * ProcessPacket fill a new MDPacket, passes that packet to networkSocket.Send and then writes a
 * log line. Each receive method creates the matching response message, decodes the incoming packet
 * with ProcessPacket, logs, and then calls the matching Call_ method on this.Event. A few receive
 * handlers first write the decoded data into UIModelManager.EventPagePopupModel or
 * CueModel.MyCueData, so listeners triggered by the Event call already see the updated models. A
 * few send methods check MatchHelper conditions and return early without sending anything.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using MessagePacket;
using LordeTec;

namespace LordeTec
{
    public sealed partial class NetworkSession : MonoSingleton<NetworkSession>, NetworkSocketManager
    {
        #region RS_ARENA_ENTRY
        /// <summary>
        /// Decodes an RS_ARENA_ENTRY packet into a new message and forwards it. In every receive
        /// handler in this class, ProcessPacket runs before anything else and the Event call comes
        /// last, so listeners always get a fully decoded message.
        /// </summary>
        public void On_rs_arena_entry(MessagePacket.MDPacket Packet)
        {
            rs_arena_entry message = new rs_arena_entry();
            message.ProcessPacket(Packet);

            LogFile.Write(string.Format("Receive Packet : RS_ARENA_ENTRY"));
            this.Event.Call_rs_arena_entry(message);
        }
        #endregion

        #region	RQ_ITEM_DISCOUNT_RATE
        /// <summary>
        /// Sends a request with no fields. The empty message still runs ProcessPacket, which is the
        /// only step that writes anything into the new packet before it goes to Send.
        /// </summary>
        public void On_rq_item_discount_rate()
        {
            rq_item_discount_rate message = new rq_item_discount_rate();
            MDPacket Packet = new MDPacket();

            message.ProcessPacket(Packet);
            // The bool that Send returns does not change the flow. The log line below is written
            // whether the send succeeded or not, so a "Send Packet" entry alone does not prove the
            // packet left the client.
            if (this.networkSocket.Send(Packet))
            {

            }
            LogFile.Write(string.Format("Send Packet : RQ_ITEM_DISCOUNT_RATE"));
        }
        #endregion

        #region	RS_ITEM_DISCOUNT_RATE
        /// <summary>
        /// Decodes the discount-rate response and forwards it without keeping a copy in this class.
        /// Listeners on Call_rs_item_discount_rate must store whatever they need.
        /// </summary>
        public void On_rs_item_discount_rate(MessagePacket.MDPacket Packet)
        {
            rs_item_discount_rate message = new rs_item_discount_rate();
            message.ProcessPacket(Packet);

            LogFile.Write(string.Format("Receive Packet : RS_ITEM_DISCOUNT_RATE"));
            this.Event.Call_rs_item_discount_rate(message);
        }
        #endregion

        #region	RQ_PVP_ENTER_MATCH_OBSERVER
        /// <summary>
        /// The three arguments must be set on the message before ProcessPacket runs, because that
        /// call is what copies the fields into the packet. The parameter metchSerial is stored in
        /// matchSerial. matchSeed is an sbyte, so it can only hold values from -128 to 127.
        /// </summary>
        public void On_rq_pvp_enter_match_observer(int stageIndex, long metchSerial, sbyte matchSeed)
        {
            rq_pvp_enter_match_observer message = new rq_pvp_enter_match_observer();
            message.stageIndex = stageIndex;
            message.matchSerial = metchSerial;
            message.matchSeed = matchSeed;

            MDPacket Packet = new MDPacket();

            message.ProcessPacket(Packet);
            if (this.networkSocket.Send(Packet))
            {

            }
            // This log line includes the argument values. For example, stage 3, serial 1200 and
            // seed 5 produce "STAGEINDEX = 3, MATCHSERIAL = 1200, MATCHSEED = 5".
            LogFile.Write("Send Packet : RQ_PVP_ENTER_MATCH_OBSERVER ## STAGEINDEX = " + stageIndex + ", MATCHSERIAL = " + metchSerial + ", MATCHSEED = " + matchSeed);
        }
        #endregion

        #region	RS_PVP_ENTER_MATCH_OBSERVER
        /// <summary>
        /// Decodes the observer-entry response and passes it to Call_rs_pvp_enter_match_observer.
        /// </summary>
        public void On_rs_pvp_enter_match_observer(MessagePacket.MDPacket Packet)
        {
            rs_pvp_enter_match_observer message = new rs_pvp_enter_match_observer();
            message.ProcessPacket(Packet);

            LogFile.Write(string.Format("Receive Packet : RS_CLUB_TM_ROOM_LIST"));
            this.Event.Call_rs_pvp_enter_match_observer(message);
        }
        #endregion

        #region	RS_PVP_MATCH_INFO_OBSERVER
        /// <summary>
        /// Decodes observer match information and forwards it unchanged. Nothing is cached here, so
        /// later reads must come from the listeners.
        /// </summary>
        public void On_rs_pvp_match_info_observer(MessagePacket.MDPacket Packet)
        {
            rs_pvp_match_info_observer message = new rs_pvp_match_info_observer();
            message.ProcessPacket(Packet);

            LogFile.Write(string.Format("Receive Packet : RS_PVP_MATCH_INFO_OBSERVER"));
            this.Event.Call_rs_pvp_match_info_observer(message);
        }
		#endregion
		
	    #region	RQ_PVP_LEAVE_MATCH_OBSERVER
	
        /// <summary>
        /// Sends the leave-observer request with no fields. It has no guard, so it sends whenever
        /// it is called.
        /// </summary>
        public void On_rq_pvp_leave_match_observer()
        {
            rq_pvp_leave_match_observer message = new rq_pvp_leave_match_observer();
            MDPacket Packet = new MDPacket();

            message.ProcessPacket(Packet);
            if(this.networkSocket.Send(Packet))
            {

            }
            LogFile.Write(string.Format("Send Packet : RQ_PVP_LEAVE_MATCH_OBSERVER"));
        }
		#endregion
		
		#region	RS_PVP_LEAVE_MATCH_OBSERVER
		/// <summary>
		/// Decodes the leave-observer response and passes it to Call_rs_pvp_leave_match_observer.
		/// </summary>
		public void On_rs_pvp_leave_match_observer(MessagePacket.MDPacket Packet)
		{
			rs_pvp_leave_match_observer message = new rs_pvp_leave_match_observer();
			message.ProcessPacket(Packet);

            LogFile.Write(string.Format("Receive Packet : RS_PVP_LEAVE_MATCH_OBSERVER"));
            this.Event.Call_rs_pvp_leave_match_observer(message);
			
		}
		#endregion  
            
        #region    RQ_SET_CLUBTM_MEMBER

        /// <summary>
        /// memberSerial and isSet go into the request. isSet is a byte, and the log prints its
        /// numeric value. For example, serial 42 with isSet 1 logs "Serial = 42.. isSet = 1".
        /// </summary>
        public void On_rq_set_clubtm_member(long memberSerial, byte isSet)
        {
            rq_set_clubtm_member message = new rq_set_clubtm_member();
            message.memberSerial = memberSerial;
            message.isSet = isSet;
            MDPacket Packet = new MDPacket();

            message.ProcessPacket(Packet);
            if (this.networkSocket.Send(Packet))
            {

            }
            LogFile.Write("Send Packet : RQ_SET_CLUBTM_MEMBER.. Serial = " + memberSerial + ".. isSet = " + isSet);
        }
        #endregion

        #region    RS_SET_CLUBTM_MEMBER
        /// <summary>
        /// The decoded RS_SET_CLUBTM_MEMBER message is passed to Call_rs_set_grandprix_member, so
        /// code waiting for this response must subscribe through that event method.
        /// </summary>
        public void On_rs_set_clubtm_member(MessagePacket.MDPacket Packet)
        {
            rs_set_clubtm_member message = new rs_set_clubtm_member();
            message.ProcessPacket(Packet);

            LogFile.Write(string.Format("Receive Packet : RS_SET_CLUBTM_MEMBER"));
            this.Event.Call_rs_set_grandprix_member(message);
        }
        #endregion

        #region    RQ_CLUBTM_MEMBERS

        /// <summary>
        /// Requests the member list with an empty message. The reply arrives through
        /// On_rs_clubtm_members.
        /// </summary>
        public void On_rq_clubtm_members()
        {
            rq_clubtm_members message = new rq_clubtm_members();
            MDPacket Packet = new MDPacket();

            message.ProcessPacket(Packet);
            if (this.networkSocket.Send(Packet))
            {

            }
            LogFile.Write(string.Format("Send Packet : RQ_CLUBTM_MEMBERS"));
        }
        #endregion


        #region	RS_CLUBTM_MEMBERS

        /// <summary>
        /// Decodes the member list and forwards it as one message to Call_rs_clubtm_members.
        /// </summary>
        public void On_rs_clubtm_members(MessagePacket.MDPacket Packet)
        {
            rs_clubtm_members message = new rs_clubtm_members();
            message.ProcessPacket(Packet);

            LogFile.Write(string.Format("Receive Packet : RS_CLUBTM_MEMBERS"));
            this.Event.Call_rs_clubtm_members(message);
        }
        #endregion


        #region    RS_CLUBTM_PRE_SCORE

        /// <summary>
        /// Decodes the pre-score message and forwards it. This class has no matching request method
        /// for it.
        /// </summary>
        public void On_rs_clubtm_pre_score(MessagePacket.MDPacket Packet)
        {
            rs_clubtm_pre_score message = new rs_clubtm_pre_score();
            message.ProcessPacket(Packet);

            LogFile.Write(string.Format("Receive Packet : RS_CLUBTM_PRE_SCORE"));
            this.Event.Call_rs_clubtm_pre_score(message);
        }
        #endregion

        #region    RQ_CLUBTM_PRE_REGISTER

        /// <summary>
        /// The only field sent is stageIndex. The log line does not include it.
        /// </summary>
        public void On_rq_clubtm_pre_register(int stageIndex)
        {
            rq_clubtm_pre_register message = new rq_clubtm_pre_register();
            message.stageIndex = stageIndex;

            MDPacket Packet = new MDPacket();

            message.ProcessPacket(Packet);
            if (this.networkSocket.Send(Packet))
            {

            }
            LogFile.Write(string.Format("Send Packet : RQ_CLUBTM_PRE_REGISTER"));
        }
        #endregion

        #region    RS_CLUBTM_PRE_REGISTER

        /// <summary>
        /// Decodes the pre-register response and passes it to Call_rs_clubtm_pre_register.
        /// </summary>
        public void On_rs_clubtm_pre_register(MessagePacket.MDPacket Packet)
        {
            rs_clubtm_pre_register message = new rs_clubtm_pre_register();
            message.ProcessPacket(Packet);

            LogFile.Write(string.Format("Receive Packet : RS_CLUBTM_PRE_REGISTER"));
            this.Event.Call_rs_clubtm_pre_register(message);
        }
        #endregion


        #region    RQ_CLUBTM_INFO
        /// <summary>
        /// Sends the club tournament info request with no fields.
        /// </summary>
        public void On_rq_clubtm_info()
        {
            rq_clubtm_info message = new rq_clubtm_info();
            MDPacket Packet = new MDPacket();

            message.ProcessPacket(Packet);
            if (this.networkSocket.Send(Packet))
            {

            }
            LogFile.Write(string.Format("Send Packet : RQ_CLUBTM_INFO"));
        }
        #endregion

        #region    RS_CLUBTM_INFO
        /// <summary>
        /// Decodes the tournament info and forwards it without changing any model.
        /// </summary>
        public void On_rs_clubtm_info(MessagePacket.MDPacket Packet)
        {
            rs_clubtm_info message = new rs_clubtm_info();
            message.ProcessPacket(Packet);

            LogFile.Write(string.Format("Receive Packet : RS_CLUBTM_INFO"));
            this.Event.Call_rs_clubtm_info(message);
        }
        #endregion


        #region	RQ_CLUBTM_PRE_RANK_LIST

        /// <summary>
        /// start and count go into the rank-list request. count is an sbyte, so one request can
        /// carry at most 127, and a negative value is passed through as it is. Neither value
        /// appears in the log.
        /// </summary>
        public void On_rq_clubtm_pre_rank_list(int start, sbyte count)
        {
            rq_clubtm_pre_rank_list message = new rq_clubtm_pre_rank_list();
            message.start = start;
            message.count = count;
            MDPacket Packet = new MDPacket();

            message.ProcessPacket(Packet);
            if (this.networkSocket.Send(Packet))
            {

            }
            LogFile.Write(string.Format("Send Packet : RQ_CLUBTM_PRE_RANK_LIST"));
        }
        #endregion

        #region	RS_CLUBTM_PRE_RANK_LIST

        /// <summary>
        /// Decodes the pre-rank list and forwards it to Call_rs_clubtm_pre_rank_list.
        /// </summary>
        public void On_rs_clubtm_pre_rank_list(MessagePacket.MDPacket Packet)
        {
            rs_clubtm_pre_rank_list message = new rs_clubtm_pre_rank_list();
            message.ProcessPacket(Packet);

            LogFile.Write(string.Format("Receive Packet : RS_CLUBTM_PRE_RANK_LIST"));
            this.Event.Call_rs_clubtm_pre_rank_list(message);
        }
        #endregion


        #region	RQ_CLUBTM_PRE_CLUB_RANK_LIST
        /// <summary>
        /// Sends the club rank-list request. Unlike the member rank list above, it carries no
        /// paging values.
        /// </summary>
        public void On_rq_clubtm_pre_club_rank_list()
        {
            rq_clubtm_pre_club_rank_list message = new rq_clubtm_pre_club_rank_list();
            MDPacket Packet = new MDPacket();

            message.ProcessPacket(Packet);
            if (this.networkSocket.Send(Packet))
            {

            }
            LogFile.Write(string.Format("Send Packet : RQ_CLUBTM_PRE_CLUB_RANK_LIST"));
        }
        #endregion

        #region	RS_CLUBTM_PRE_CLUB_RANK_LIST
        /// <summary>
        /// Decodes the club rank list and forwards it.
        /// </summary>
        public void On_rs_clubtm_pre_club_rank_list(MessagePacket.MDPacket Packet)
        {
            rs_clubtm_pre_club_rank_list message = new rs_clubtm_pre_club_rank_list();
            message.ProcessPacket(Packet);

            LogFile.Write(string.Format("Receive Packet : RS_CLUBTM_PRE_CLUB_RANK_LIST"));
            this.Event.Call_rs_clubtm_pre_club_rank_list(message);
        }
        #endregion


        #region	RQ_CLUBTM_HALL_OF_FAME
        /// <summary>
        /// Sends the hall-of-fame request with no fields.
        /// </summary>
        public void On_rq_clubtm_hall_of_fame()
        {
            rq_clubtm_hall_of_fame message = new rq_clubtm_hall_of_fame();
            MDPacket Packet = new MDPacket();

            message.ProcessPacket(Packet);
            if (this.networkSocket.Send(Packet))
            {

            }
            LogFile.Write(string.Format("Send Packet : RQ_CLUBTM_HALL_OF_FAME"));
        }
        #endregion

        #region	RS_CLUBTM_HALL_OF_FAME
        /// <summary>
        /// Decodes the hall-of-fame response and forwards it.
        /// </summary>
        public void On_rs_clubtm_hall_of_fame(MessagePacket.MDPacket Packet)
        {
            rs_clubtm_hall_of_fame message = new rs_clubtm_hall_of_fame();
            message.ProcessPacket(Packet);

            LogFile.Write(string.Format("Receive Packet : RS_CLUBTM_HALL_OF_FAME"));
            this.Event.Call_rs_clubtm_hall_of_fame(message);
        }
        #endregion

        #region	RQ_CLUBMTR_USER_INFO
        /// <summary>
        /// Sends the club match user-info request with no fields.
        /// </summary>
        public void On_rq_clubmtr_user_info()
        {
            rq_clubmtr_user_info message = new rq_clubmtr_user_info();
            MDPacket Packet = new MDPacket();
			
            message.ProcessPacket(Packet);
            if (this.networkSocket.Send(Packet))
            {
				
            }
            LogFile.Write(string.Format("Send Packet : RQ_CLUBMTR_USER_INFO"));
        }
		#endregion
		
		#region	RS_CLUBMTR_USER_INFO
		/// <summary>
		/// Decodes the user-info response before logging.
		/// </summary>
		public void On_rs_clubmtr_user_info(MessagePacket.MDPacket Packet)
		{
			rs_clubmtr_user_info message = new rs_clubmtr_user_info();
			message.ProcessPacket(Packet);

			// The count is read after decoding, so it shows the number of entries just read into
			// userSerial. For example, a reply with four serials logs "COUNT = 4".
			LogFile.Write(string.Format("Receive Packet : RS_CLUBMTR_USER_INFO ## COUNT = " + message.userSerial.Count));
            this.Event.Call_rs_clubmtr_user_info(message);
		}
		#endregion
		
		#region	RQ_CLUBMTR_MATCH_INFO
        /// <summary>
        /// Sends the club match info request with no fields.
        /// </summary>
        public void On_rq_clubmtr_match_info()
        {
            rq_clubmtr_match_info message = new rq_clubmtr_match_info();
            MDPacket Packet = new MDPacket();
			
            message.ProcessPacket(Packet);
            if (this.networkSocket.Send(Packet))
            {
				
            }
            LogFile.Write(string.Format("Send Packet : RQ_CLUBMTR_MATCH_INFO"));
        }
		#endregion
		
		#region	RS_CLUBMTR_MATCH_INFO
		public void On_rs_clubmtr_match_info(MessagePacket.MDPacket Packet)
		{
			rs_clubmtr_match_info message = new rs_clubmtr_match_info();
			message.ProcessPacket(Packet);

			// Like the user-info handler, this logs the size of the decoded matchSeed list before
			// forwarding the message.
			LogFile.Write(string.Format("Receive Packet : RS_CLUBMTR_MATCH_INFO ## COUNT = " + message.matchSeed.Count));
            this.Event.Call_rs_clubmtr_match_info(message);
		}
		#endregion
		
	    #region	RQ_CLUBMTR_REGISTER
        /// <summary>
        /// battleStage is the only field sent. The log appends it after "&gt;&gt;", so stage 2 logs
        /// "RQ_CLUBMTR_REGISTER &gt;&gt; 2".
        /// </summary>
        public void On_rq_clubmtr_register(int battleStage)
        {
            rq_clubmtr_register message = new rq_clubmtr_register();
            message.battleStage = battleStage;
            MDPacket Packet = new MDPacket();
			
            message.ProcessPacket(Packet);
            if (this.networkSocket.Send(Packet))
            {
				
            }
            LogFile.Write(string.Format("Send Packet : RQ_CLUBMTR_REGISTER >> " + battleStage));
        }
		#endregion
		
		#region	RS_CLUBMTR_REGISTER
		/// <summary>
		/// Decodes the register response and forwards it.
		/// </summary>
		public void On_rs_clubmtr_register(MessagePacket.MDPacket Packet)
		{
			rs_clubmtr_register message = new rs_clubmtr_register();
			message.ProcessPacket(Packet);

            LogFile.Write(string.Format("Receive Packet : RS_CLUBMTR_REGISTER"));
            this.Event.Call_rs_clubmtr_register(message);
			
		}
		#endregion  
		
	    #region	RQ_CLUBMTR_UNREGISTER
        /// <summary>
        /// Sends the unregister request with no fields.
        /// </summary>
        public void On_rq_clubmtr_unregister()
        {
            rq_clubmtr_unregister message = new rq_clubmtr_unregister();
            MDPacket Packet = new MDPacket();
			
            message.ProcessPacket(Packet);
            if (this.networkSocket.Send(Packet))
            {
				
            }
            LogFile.Write(string.Format("Send Packet : RQ_CLUBMTR_UNREGISTER"));
        }
		#endregion
		
		#region	RS_CLUBMTR_UNREGISTER
		public void On_rs_clubmtr_unregister(MessagePacket.MDPacket Packet)
		{
			rs_clubmtr_unregister message = new rs_clubmtr_unregister();
			message.ProcessPacket(Packet);

			// The result field is logged before the message is forwarded, so the log shows the
			// server's result code even if no listener handles it.
			LogFile.Write(string.Format("Receive Packet : RS_CLUBMTR_UNREGISTER ## RESULT = " + message.result));
            this.Event.Call_rs_clubmtr_unregister(message);
			
		}
		#endregion 
		
	    #region	RQ_CLUBMTR_REMAIN_TIME
        /// <summary>
        /// Sends the remaining-time request with no fields.
        /// </summary>
        public void On_rq_clubmtr_remain_time()
        {
            rq_clubmtr_remain_time message = new rq_clubmtr_remain_time();
            MDPacket Packet = new MDPacket();
			
            message.ProcessPacket(Packet);
            if (this.networkSocket.Send(Packet))
            {
				
            }
            LogFile.Write(string.Format("Send Packet : RQ_CLUBMTR_REMAIN_TIME"));
        }
		#endregion
		
		#region	RS_CLUBMTR_REMAIN_TIME
		/// <summary>
		/// Decodes the remaining-time response and forwards it unchanged.
		/// </summary>
		public void On_rs_clubmtr_remain_time(MessagePacket.MDPacket Packet)
		{
			rs_clubmtr_remain_time message = new rs_clubmtr_remain_time();
			message.ProcessPacket(Packet);

            LogFile.Write(string.Format("Receive Packet : RS_CLUBMTR_REMAIN_TIME"));
            this.Event.Call_rs_clubmtr_remain_time(message);
		}
		#endregion
		
		#region	RS_CLUBMTR_UNEARNED_RESULT
		public void On_rs_clubmtr_unearned_result(MessagePacket.MDPacket Packet)
		{
			rs_clubmtr_unearned_result message = new rs_clubmtr_unearned_result();
			message.ProcessPacket(Packet);

			// Logs the decoded winner field, then forwards the message.
			LogFile.Write(string.Format("Receive Packet : RS_CLUBMTR_UNEARNED_RESULT ## Winner = " + message.winner));
            this.Event.Call_rs_clubmtr_unearned_result(message);
		}
		#endregion

		#region	RQ_CLUBTM_CLIP_SHARE
        /// <summary>
        /// Returns before building anything when MatchHelper.isNetSendPossible() is false, so in
        /// that case no packet is sent and no log line is written.
        /// </summary>
        public void On_rq_clubtm_clip_share(int roundID, int num, int clipSize, List<byte> metaData)
        {
            if (!MatchHelper.isNetSendPossible())
            {
                return;
            }

            rq_clubtm_clip_share message = new rq_clubtm_clip_share();
            message.roundID = roundID;
            message.num = num;
            message.clipSize = clipSize;
            // The caller's list is assigned by reference, so the message holds that same list
            // object at this point.
            message.metaData = metaData;
            MDPacket Packet = new MDPacket();
			
            message.ProcessPacket(Packet);
            if (this.networkSocket.Send(Packet))
            {
				
            }
            LogFile.Write(string.Format("Send Packet : RQ_CLUBTM_CLIP_SHARE"));
        }
		#endregion
		
		#region	RQ_CLUBTM_CLIP_SHOW
        /// <summary>
        /// Sends only roundID. Unlike the clip-share send above, it has no isNetSendPossible check.
        /// </summary>
        public void On_rq_clubtm_clip_show(int roundID)
        {
            rq_clubtm_clip_show message = new rq_clubtm_clip_show();
            message.roundID = roundID;
            MDPacket Packet = new MDPacket();
			
            message.ProcessPacket(Packet);
            if (this.networkSocket.Send(Packet))
            {
				
            }
            LogFile.Write(string.Format("Send Packet : RQ_CLUBTM_CLIP_SHOW"));
        }
		#endregion
		
		#region	RS_CLUBTM_CLIP_SHOW
		/// <summary>
		/// Decodes the clip-show response and forwards it.
		/// </summary>
		public void On_rs_clubtm_clip_show(MessagePacket.MDPacket Packet)
		{
			rs_clubtm_clip_show message = new rs_clubtm_clip_show();
			message.ProcessPacket(Packet);
	
            LogFile.Write(string.Format("Receive Packet : RS_CLUBTM_CLIP_SHOW"));
            this.Event.Call_rs_clubtm_clip_show(message);
		}
		#endregion

		#region	RQ_CLUBTM_PRE_CLIP_SHARE
        /// <summary>
        /// Builds the pre-clip share request from the user serial, number, clip size and metadata
        /// list. It does not check MatchHelper before sending.
        /// </summary>
        public void On_rq_clubtm_pre_clip_share(long userSerial, int num, int clipSize, List<byte> metaData)
        {
            rq_clubtm_pre_clip_share message = new rq_clubtm_pre_clip_share();
			message.userSerial = userSerial;
            message.num = num;
            message.clipSize = clipSize;
            message.metaData = metaData;
            MDPacket Packet = new MDPacket();
			
            message.ProcessPacket(Packet);
            if (this.networkSocket.Send(Packet))
            {
				
            }
            LogFile.Write(string.Format("Send Packet : RQ_CLUBTM_PRE_CLIP_SHARE"));
        }
		#endregion
		
		#region	RS_CLUBTM_PRE_CLIP_SHARE
		/// <summary>
		/// Decodes the pre-clip share response and forwards it.
		/// </summary>
		public void On_rs_clubtm_pre_clip_share(MessagePacket.MDPacket Packet)
		{
			rs_clubtm_pre_clip_share message = new rs_clubtm_pre_clip_share();
			message.ProcessPacket(Packet);
	
            LogFile.Write(string.Format("Receive Packet : RS_CLUBTM_PRE_CLIP_SHARE"));
            this.Event.Call_rs_clubtm_pre_clip_share(message);
		}
		#endregion
		
		#region	RQ_CLUBTM_PRE_CLIP_SHOW
        /// <summary>
        /// Sends only the user serial.
        /// </summary>
        public void On_rq_clubtm_pre_clip_show(long userSerial)
        {
            rq_clubtm_pre_clip_show message = new rq_clubtm_pre_clip_show();
			message.userSerial = userSerial;
            MDPacket Packet = new MDPacket();
			
            message.ProcessPacket(Packet);
            if (this.networkSocket.Send(Packet))
            {
				
            }
            LogFile.Write(string.Format("Send Packet : RQ_CLUBTM_PRE_CLIP_SHOW"));
        }
		#endregion
		
		#region	RS_CLUBTM_PRE_CLIP_SHOW
		/// <summary>
		/// Decodes the pre-clip show response and forwards it.
		/// </summary>
		public void On_rs_clubtm_pre_clip_show(MessagePacket.MDPacket Packet)
		{
			rs_clubtm_pre_clip_show message = new rs_clubtm_pre_clip_show();
			message.ProcessPacket(Packet);
	
            LogFile.Write(string.Format("Receive Packet : RS_CLUBTM_PRE_CLIP_SHOW"));
            this.Event.Call_rs_clubtm_pre_clip_show(message);
		}
		#endregion
		
		#region	RQ_ADS_EVENT
        /// <summary>
        /// Sends the ads event request with no fields.
        /// </summary>
        public void On_rq_ads_event()
        {
            rq_ads_event message = new rq_ads_event();
            MDPacket Packet = new MDPacket();
			
            message.ProcessPacket(Packet);
            if (this.networkSocket.Send(Packet))
            {
				
            }
            LogFile.Write(string.Format("Send Packet : RQ_ADS_EVENT"));
        }
		#endregion
		
		#region	RS_ADS_EVENT
		/// <summary>
		/// Decodes the ads event response and forwards it.
		/// </summary>
		public void On_rs_ads_event(MessagePacket.MDPacket Packet)
		{
			rs_ads_event message = new rs_ads_event();
			message.ProcessPacket(Packet);
	
            LogFile.Write(string.Format("Receive Packet : RS_ADS_EVENT"));
            this.Event.Call_rs_ads_event(message);
		}
		#endregion
		
		#region	RQ_ADS_EVENT_INFO
        /// <summary>
        /// Sends the ads event info request with no fields.
        /// </summary>
        public void On_rq_ads_event_info()
        {
            rq_ads_event_info message = new rq_ads_event_info();
            MDPacket Packet = new MDPacket();
			
            message.ProcessPacket(Packet);
            if (this.networkSocket.Send(Packet))
            {
				
            }
            LogFile.Write(string.Format("Send Packet : RQ_ADS_EVENT_INFO"));
        }
		#endregion
		
		#region	RS_ADS_EVENT_INFO
		/// <summary>
		/// Decodes the ads event info and forwards it.
		/// </summary>
		public void On_rs_ads_event_info(MessagePacket.MDPacket Packet)
		{
			rs_ads_event_info message = new rs_ads_event_info();
			message.ProcessPacket(Packet);
	
            LogFile.Write(string.Format("Receive Packet : RS_ADS_EVENT_INFO"));
            this.Event.Call_rs_ads_event_info(message);
		}
		#endregion

		#region	RS_LOTTERY_OBSERVER
		/// <summary>
		/// Decodes the lottery observer message and forwards it. This class has no matching request
		/// method for it.
		/// </summary>
		public void On_rs_lottery_observer(MessagePacket.MDPacket Packet)
		{
			rs_lottery_observer message = new rs_lottery_observer();
			message.ProcessPacket(Packet);
	
            LogFile.Write(string.Format("Receive Packet : RS_LOTTERY_OBSERVER"));
            this.Event.Call_rs_lottery_observer(message);
		}
		#endregion

		#region	RQ_CHAR_TRANSCEND
		/// <summary>
		/// charSerial is the only field sent. The log line does not include it.
		/// </summary>
		public void On_rq_char_transcend(long charSerial)
		{
			rq_char_transcend message = new rq_char_transcend();
			message.charSerial = charSerial;
            MDPacket Packet = new MDPacket();
			
            message.ProcessPacket(Packet);
            if (this.networkSocket.Send(Packet))
            {
				
            }
            LogFile.Write(string.Format("Send Packet : RQ_CHAR_TRANSCEND"));
		}
		#endregion
		
		#region	RS_CHAR_TRANSCEND
		/// <summary>
		/// Decodes the transcend response and forwards it.
		/// </summary>
		public void On_rs_char_transcend(MessagePacket.MDPacket Packet)
		{
			rs_char_transcend message = new rs_char_transcend();
			message.ProcessPacket(Packet);
	
            LogFile.Write(string.Format("Receive Packet : RS_CHAR_TRANSCEND"));
            this.Event.Call_rs_char_transcend(message);
		}
		#endregion

		#region	RQ_CLUBTM_POST_SEASON_HALL_OF_FAME
		/// <summary>
		/// Sends the post-season hall-of-fame request with no fields.
		/// </summary>
		public void On_rq_clubtm_post_season_hall_of_fame()
		{
			rq_clubtm_post_season_hall_of_fame message = new rq_clubtm_post_season_hall_of_fame();
            MDPacket Packet = new MDPacket();
			
            message.ProcessPacket(Packet);
            if (this.networkSocket.Send(Packet))
            {
				
            }
            LogFile.Write(string.Format("Send Packet : RQ_CLUBTM_POST_SEASON_HALL_OF_FAME"));
		}
		#endregion
		
		#region	RS_CLUBTM_POST_SEASON_HALL_OF_FAME
		/// <summary>
		/// Decodes the post-season hall-of-fame response and forwards it.
		/// </summary>
		public void On_rs_clubtm_post_season_hall_of_fame(MessagePacket.MDPacket Packet)
		{
			rs_clubtm_post_season_hall_of_fame message = new rs_clubtm_post_season_hall_of_fame();
			message.ProcessPacket(Packet);
	
            LogFile.Write(string.Format("Receive Packet : RS_CLUBTM_POST_SEASON_HALL_OF_FAME"));
            this.Event.Call_rs_clubtm_post_season_hall_of_fame(message);
		}
		#endregion

		#region	RQ_STARTERPACK_LIST
		/// <summary>
		/// Sends the starter pack list request with no fields.
		/// </summary>
		public void On_rq_starterpack_list()
		{
            rq_starterpack_list message = new rq_starterpack_list();
            MDPacket Packet = new MDPacket();
			
            message.ProcessPacket(Packet);
            if (this.networkSocket.Send(Packet))
            {
				
            }
            LogFile.Write(string.Format("Send Packet : RQ_STARTERPACK_LIST"));
		}
		#endregion
		
		#region	RS_STARTERPACK_LIST
		/// <summary>
		/// Decodes the starter pack list and forwards it.
		/// </summary>
		public void On_rs_starterpack_list(MessagePacket.MDPacket Packet)
		{
            rs_starterpack_list message = new rs_starterpack_list();
			message.ProcessPacket(Packet);
	
            LogFile.Write(string.Format("Receive Packet : RS_STARTERPACK_LIST"));
            this.Event.Call_rs_starterpack_list(message);
		}
		#endregion

		#region	RQ_MISSION_LIST
		/// <summary>
		/// Sends the mission list request with no fields.
		/// </summary>
		public void On_rq_mission_list()
		{
			rq_mission_list message = new rq_mission_list();
            MDPacket Packet = new MDPacket();
			
            message.ProcessPacket(Packet);
            if (this.networkSocket.Send(Packet))
            {
				
            }
            LogFile.Write(string.Format("Send Packet : RQ_MISSION_LIST"));
		}
		#endregion
		
		#region	RS_MISSION_LIST
		public void On_rs_mission_list(MessagePacket.MDPacket Packet)
		{
            rs_mission_list message = new rs_mission_list();
			message.ProcessPacket(Packet);
	
            LogFile.Write(string.Format("Receive Packet : RS_MISSION_LIST"));
            // The whole decoded message is stored as the popup model's MissionList before the
            // event fires, so listeners reading the model get the new list.
            UIModelManager.EventPagePopupModel.MissionList = message;
            this.Event.Call_rs_mission_list(message);
		}
		#endregion

		#region	RQ_MISSION_REWARD
		/// <summary>
		/// index is the only field sent and is not logged.
		/// </summary>
		public void On_rq_mission_reward(int index )
		{
			rq_mission_reward message = new rq_mission_reward();
			message.index = index;
            MDPacket Packet = new MDPacket();
			
            message.ProcessPacket(Packet);
            if (this.networkSocket.Send(Packet))
            {
				
            }
            LogFile.Write(string.Format("Send Packet : RQ_MISSION_REWARD"));
		}
		#endregion
		
		#region	RS_MISSION_REWARD
		/// <summary>
		/// Decodes the mission reward response and forwards it without changing the stored
		/// MissionList.
		/// </summary>
		public void On_rs_mission_reward(MessagePacket.MDPacket Packet)
		{
            rs_mission_reward message = new rs_mission_reward();
			message.ProcessPacket(Packet);
	
            LogFile.Write(string.Format("Receive Packet : RS_MISSION_REWARD"));
            this.Event.Call_rs_mission_reward(message);
		}
		#endregion

		#region	RQ_ROULETTE_LIST
		/// <summary>
		/// Sends the roulette list request with no fields.
		/// </summary>
		public void On_rq_roulette_list()
		{
			rq_roulette_list message = new rq_roulette_list();
            MDPacket Packet = new MDPacket();
			
            message.ProcessPacket(Packet);
            if (this.networkSocket.Send(Packet))
            {
            }
            LogFile.Write(string.Format("Send Packet : RQ_ROULETTE_LIST"));
		}
		#endregion

		#region	RS_ROULETTE_LIST
		public void On_rs_roulette_list(MessagePacket.MDPacket Packet)
		{
            rs_roulette_list message = new rs_roulette_list();
			message.ProcessPacket(Packet);
	
            LogFile.Write(string.Format("Receive Packet : RS_ROULETTE_LIST"));
            // Only the price field is copied into the popup model, as RouletteCost. The rest of
            // the message reaches listeners only through the event call.
            UIModelManager.EventPagePopupModel.RouletteCost = message.price;
            this.Event.Call_rs_roulette_list(message);
		}
		#endregion
		
		#region	RQ_ROULETTE
		/// <summary>
		/// Sends the chosen roulette index.
		/// </summary>
		public void On_rq_roulette(int index )
		{
			rq_roulette message = new rq_roulette();
			message.index = index;
            MDPacket Packet = new MDPacket();
			
            message.ProcessPacket(Packet);
            if (this.networkSocket.Send(Packet))
            {
				
            }
            LogFile.Write(string.Format("Send Packet : RQ_ROULETTE"));
		}
		#endregion
		
		#region	RS_ROULETTE
		/// <summary>
		/// Decodes the roulette result and forwards it. RouletteCost is not changed here.
		/// </summary>
		public void On_rs_roulette(MessagePacket.MDPacket Packet)
		{
            rs_roulette message = new rs_roulette();
			message.ProcessPacket(Packet);
	
            LogFile.Write(string.Format("Receive Packet : RS_ROULETTE"));
            this.Event.Call_rs_roulette(message);
		}
		#endregion

		#region	RQ_EVENT_LIST
		/// <summary>
		/// Sends the event list request with no fields.
		/// </summary>
		public void On_rq_event_list()
		{
			rq_event_list message = new rq_event_list();
			MDPacket Packet = new MDPacket();
			
            message.ProcessPacket(Packet);
            if (this.networkSocket.Send(Packet))
            {
				
            }
            LogFile.Write(string.Format("Send Packet : RQ_EVENT_LIST"));
		}
		#endregion
		
		#region	RS_EVENT_LIST
		public void On_rs_event_list(MessagePacket.MDPacket Packet)
		{
            rs_event_list message = new rs_event_list();
			message.ProcessPacket(Packet);
	
            LogFile.Write(string.Format("Receive Packet : RS_EVENT_LIST"));

            // Set_EventList gets the decoded message before the event fires, so the popup model is
            // updated first.
            UIModelManager.EventPagePopupModel.Set_EventList(message);
            this.Event.Call_rs_event_list(message);
		}
		#endregion

		#region	RQ_PVP_MATCH_CARD_SCORE
        /// <summary>
        /// Three guards run in order, and any of them ends the call without sending or logging:
        /// replay mode, MatchHelper saying sending is not possible, and a null networkSocket.
        /// </summary>
        public void On_rq_pvp_match_card_score(int ruleResult, int patternResult)
        {
            if (MatchHelper.isVideoOrGameReplay())
            {
                return;
            }

            if (!MatchHelper.isNetSendPossible())
            {
                return;
            }
            
            // This null check guards the dereference in the Send call below. No other send method
            // in this class checks networkSocket.
            if( this.networkSocket == null )
            {
                return;
            }

            rq_pvp_match_card_score message = new rq_pvp_match_card_score();
            // ruleResult is stored in result and patternResult in cardResult. The log shows both
            // values, so arguments 1 and 3 log "1 / 3".
            message.result = ruleResult;
            message.cardResult = patternResult;
            MDPacket Packet = new MDPacket();

            message.ProcessPacket(Packet);
            if (this.networkSocket.Send(Packet))
            {

            }
            LogFile.Write(string.Format("Send Packet : RQ_PVP_MATCH_CARD_SCORE {0} / {1}", ruleResult, patternResult));
        }
		#endregion
		
		#region	RQ_CUE_SLOT_OPEN
		/// <summary>
		/// Sends the cue serial and slot number. Both appear in the log, for example
		/// "RQ_CUE_SLOT_OPEN 500 / 1".
		/// </summary>
		public void On_rq_cue_slot_open(long cueSerial, int cueSlotNum)
		{
			rq_cue_slot_open message = new rq_cue_slot_open();
			message.cueSerial = cueSerial;
			message.cueSlotNum = cueSlotNum;
			MDPacket Packet = new MDPacket();
			
            message.ProcessPacket(Packet);
            if (this.networkSocket.Send(Packet))
            {
				
            }
            LogFile.Write(string.Format("Send Packet : RQ_CUE_SLOT_OPEN {0} / {1}", cueSerial, cueSlotNum));
		}
		#endregion
		
		#region	RS_CUE_SLOT_OPEN
		/// <summary>
		/// When the result is 0, the handler updates the local cue model before forwarding the
		/// message. Any other result leaves the model untouched but still forwards the message.
		/// </summary>
		public void On_rs_cue_slot_open(MessagePacket.MDPacket Packet)
		{
            rs_cue_slot_open message = new rs_cue_slot_open();
			message.ProcessPacket(Packet);
	        
            if (message.result == 0)
            {
                // ContainsKey is checked before the indexer, so the indexer is only reached for a
                // cue serial the client already holds.
                if (CueModel.MyCueData.ContainsKey(message.cueSerial))
                {
                    // Marks the opened slot with 2. For example, cue 500 with slot 1 gets
                    // CardmodeSlot[1] = 2. On_rs_cue_slot_set accepts this value as the state
                    // before an item is fitted.
                    CueModel.MyCueData[message.cueSerial].CardmodeSlot[message.cueSlotNum] = 2;
                }
                else
                {
                    // A successful open for a cue the client does not know produces a localized
                    // toast and an error log line, and the message is still forwarded.
                    MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22090018"));
                    LogFile.Write("NET_RS_CUE_SLOT_OPEN ERROR!!!");
                }
            }

            LogFile.Write(string.Format("Receive Packet : RS_CUE_SLOT_OPEN"));
            this.Event.Call_rs_cue_slot_open(message);
		}
		#endregion
		
		#region	RQ_CUE_SLOT_SET
		/// <summary>
		/// Sends the cue serial, slot number and item index, and logs all three.
		/// </summary>
		public void On_rq_cue_slot_set(long cueSerial, int cueSlotNum, int itemIndex)
		{
			rq_cue_slot_set message = new rq_cue_slot_set();
			message.cueSerial = cueSerial;
			message.cueSlotNum = cueSlotNum;
			message.itemIndex = itemIndex;
			MDPacket Packet = new MDPacket();
			
            message.ProcessPacket(Packet);
            if (this.networkSocket.Send(Packet))
            {
				
            }
            LogFile.Write(string.Format("Send Packet : RQ_CUE_SLOT_SET {0} / {1} / {2}", cueSerial, cueSlotNum, itemIndex));
		}
		#endregion
		
		#region	RS_CUE_SLOT_SET
		public void On_rs_cue_slot_set(MessagePacket.MDPacket Packet)
		{
            rs_cue_slot_set message = new rs_cue_slot_set();
			message.ProcessPacket(Packet);

            // Three cases based on itemIndex: above 2 fits an item, exactly 2 resets the slot, and
            // below 2 is treated as an error.
            if (message.itemIndex > 2)
            {
                // An item is fitted only into a slot that already holds 2 or more. For example, a
                // slot holding 2 with itemIndex 7 becomes 7 and shows a toast, while a slot
                // holding 1 stays unchanged with no toast.
                if (CueModel.MyCueData.ContainsKey(message.cueSerial) && CueModel.MyCueData[message.cueSerial].CardmodeSlot[message.cueSlotNum] >= 2 )
                {
                    CueModel.MyCueData[message.cueSerial].CardmodeSlot[message.cueSlotNum] = message.itemIndex;
                    MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22090020"));
                }
            }
            else if (message.itemIndex == 2)
            {
                // The reset to 2 needs the slot to hold more than 2. A slot holding 7 becomes 2, a
                // slot already at 2 is left as it is, and no toast is shown.
                if (CueModel.MyCueData.ContainsKey(message.cueSerial) && CueModel.MyCueData[message.cueSerial].CardmodeSlot[message.cueSlotNum] > 2)
                {
                    CueModel.MyCueData[message.cueSerial].CardmodeSlot[message.cueSlotNum] = message.itemIndex;
                }
            }
            else
            {
                // itemIndex values 0, 1 or negative show the error toast. An unknown cue serial in
                // the two cases above changes nothing and shows no toast.
                MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22090018"));
                LogFile.Write("NET_RS_CUE_SLOT_SET ERROR!!!");
            }

            LogFile.Write(string.Format("Receive Packet : RS_CUE_SLOT_SET"));
            this.Event.Call_rs_cue_slot_set(message);
		}
		#endregion

		#region	RQ_PVP_USE_SKILL
        /// <summary>
        /// Sends the skill type and two parameters. The log line below is labelled with the
        /// RQ_CUE_SLOT_SET text but prints the skill values.
        /// </summary>
        public void On_rq_pvp_use_skill(short skillType, int Param1, int Param2)
        {
            rq_pvp_use_skill message = new rq_pvp_use_skill();
            message.skillType = skillType;
            message.param1 = Param1;
            message.param2 = Param2;
            MDPacket Packet = new MDPacket();

            message.ProcessPacket(Packet);
            if (this.networkSocket.Send(Packet))
            {

            }
            LogFile.Write(string.Format("Send Packet : RQ_CUE_SLOT_SET {0} / {1} / {2}", skillType, Param1, Param2));
        }
		#endregion
		
		#region	RS_PVP_USE_SKILL
		/// <summary>
		/// Decodes the skill-use response and forwards it.
		/// </summary>
		public void On_rs_pvp_use_skill(MessagePacket.MDPacket Packet)
		{
            rs_pvp_use_skill message = new rs_pvp_use_skill();
			message.ProcessPacket(Packet);
	
            LogFile.Write(string.Format("Receive Packet : RS_PVP_USE_SKILL"));
            this.Event.Call_rs_pvp_use_skill(message);
		}
		#endregion

		#region	RQ_AVATAR_LOAD

        /// <summary>
        /// Sends the avatar load request with no fields.
        /// </summary>
        public void On_rq_avatar_load()
        {
            rq_avatar_load message = new rq_avatar_load();
            MDPacket Packet = new MDPacket();

            message.ProcessPacket(Packet);
            if (this.networkSocket.Send(Packet))
            {

            }
            LogFile.Write(string.Format("Send Packet : RQ_AVATAR_LOAD"));
        }
		#endregion
		
		#region	RS_AVATAR_LOAD

		/// <summary>
		/// Decodes the avatar load response and forwards it.
		/// </summary>
		public void On_rs_avatar_load(MessagePacket.MDPacket Packet)
		{
			rs_avatar_load message = new rs_avatar_load();
			message.ProcessPacket(Packet);

			LogFile.Write(string.Format("Receive Packet : RS_AVATAR_LOAD"));
            this.Event.Call_rs_avatar_load(message);
		}
		#endregion

		#region	RS_AVATAR_CREATE

		/// <summary>
		/// Decodes the avatar create message and forwards it. This class has no matching request
		/// method for it.
		/// </summary>
		public void On_rs_avatar_create(MessagePacket.MDPacket Packet)
		{
			rs_avatar_create message = new rs_avatar_create();
			message.ProcessPacket(Packet);

			LogFile.Write(string.Format("Receive Packet : RS_AVATAR_CREATE"));
            this.Event.Call_rs_avatar_create(message);
		}
		#endregion
		
		#region	RQ_AVATAR_SET
		/// <summary>
		/// avatarIndex is the only field sent and is not logged.
		/// </summary>
		public void On_rq_avatar_set(int avatarIndex)
		{
			rq_avatar_set message = new rq_avatar_set();
			message.avatarIndex = avatarIndex;
			MDPacket Packet = new MDPacket();
			
            message.ProcessPacket(Packet);
            if (this.networkSocket.Send(Packet))
            {
				
            }
            LogFile.Write(string.Format("Send Packet : RQ_AVATAR_SET"));
		}
		#endregion
		
		#region	RS_AVATAR_SET
		/// <summary>
		/// Decodes the avatar set response and forwards it.
		/// </summary>
		public void On_rs_avatar_set(MessagePacket.MDPacket Packet)
		{
			rs_avatar_set message = new rs_avatar_set();
			message.ProcessPacket(Packet);
	
            LogFile.Write(string.Format("Receive Packet : RS_AVATAR_SET"));
            this.Event.Call_rs_avatar_set(message);
		}
		#endregion
		
	

		#region	RQ_GEM_PASS_INFO
		
        /// <summary>
        /// Sends the gem pass info request with no fields.
        /// </summary>
        public void On_rq_gem_pass_info()
        {
            rq_gem_pass_info message = new rq_gem_pass_info();
            MDPacket Packet = new MDPacket();
			
            message.ProcessPacket(Packet);
            if (this.networkSocket.Send(Packet))
            {
				
            }
            LogFile.Write(string.Format("Send Packet : RQ_GEM_PASS_INFO"));
        }
		#endregion
		
		#region	RS_GEM_PASS_INFO
		/// <summary>
		/// Decodes the gem pass info and forwards it.
		/// </summary>
		public void On_rs_gem_pass_info(MessagePacket.MDPacket Packet)
		{
			rs_gem_pass_info message = new rs_gem_pass_info();
			message.ProcessPacket(Packet);
	
            LogFile.Write(string.Format("Receive Packet : RS_GEM_PASS_INFO"));
            this.Event.Call_rs_gem_pass_info(message);
		}
		#endregion	   	

		#region	RQ_SET_AGENT
		
        /// <summary>
        /// Sends only the user serial. It has no guard, so it sends whenever called.
        /// </summary>
        public void On_rq_set_agent(long userSerial)
        {
            rq_set_agent message = new rq_set_agent();
			message.userSerial = userSerial;
            MDPacket Packet = new MDPacket();
			
            message.ProcessPacket(Packet);
            if (this.networkSocket.Send(Packet))
            {
				
            }
            LogFile.Write(string.Format("Send Packet : RQ_SET_AGENT"));
        }
		#endregion
		
		#region	RS_SET_AGENT
		/// <summary>
		/// Decodes the set-agent response and passes it to Call_rs_set_agent.
		/// </summary>
		public void On_rs_set_agent(MessagePacket.MDPacket Packet)
		{
			rs_set_agent message = new rs_set_agent();
			message.ProcessPacket(Packet);
	
            LogFile.Write(string.Format("Receive Packet : RS_SET_AGENT"));
            this.Event.Call_rs_set_agent(message);
		}
		#endregion		
    }
}
