/*
 * Builds the client's outgoing request packets and decodes the server's response packets for shop
 * purchases, cues, mail, chat, the high-low game, spins, push registration, version checks,
 * attendance and ranking rewards. Each request method fills an rq_* object, has it write itself
 * into a new MDPacket through ProcessPacket, sends that packet on networkSocket and logs it. Each
 * response handler has an rs_* object read itself from the received packet, logs it and passes it
 * to the matching Event.Call_* method. A few handlers also change shared session state: inappCost,
 * isIAPurchasing, InApp_enterBackgroundParam, NetData flags and the ShopProducts sale data. The
 * in-app purchase steps depend on IAPReceiptSafe: a receipt is saved before it is sent for
 * confirmation, pending receipts are processed when the billing code arrives or a transaction
 * opens, and a receipt is confirmed only after a matching result code.
 */
using System;
using System.Collections.Generic;
using static LordeTec.BS_DATA;

namespace LordeTec
{
	public sealed partial class NetworkSession : MonoSingleton<NetworkSession>,NetworkSocketManager
	{
		/// <summary>
		/// Public entry point for a shop purchase. It packs the shop serial, item index and amount
		/// into an rq_purchase_item_amount packet and passes both the packet and the raw values to
		/// the private overload. The packet is built even when networkSocket is null; in that case
		/// the overload drops it and records no cost.
		/// </summary>
		public void On_rq_purchase_item(long shopSerial, int index, int amount)
		{
			rq_purchase_item_amount Data = new rq_purchase_item_amount();
			MDPacket				Packet = new MDPacket();

			Data.shopSerial = shopSerial;
			Data.index = index;
			Data.amount = amount;
			
			Data.ProcessPacket(Packet);
			On_rq_purchase_item(Packet, shopSerial, index, amount);
		}
		
		/// <summary>
		/// Sends the purchase packet, then records the real-money price of the item in inappCost.
		/// On_rs_confirm_inapp_google later reads that value for analytics and then resets it. A
		/// null socket returns before logging, so inappCost keeps its previous value in that case.
		/// </summary>
		private void	On_rq_purchase_item(MDPacket Packet, long shopSerial, int index, int amount)
		{
			if (networkSocket == null)
			{
				return;
			}
			
			if (true == networkSocket.Send(Packet))
			{
			}


			// This log line and the cost lookup below run whether or not Send reports success.
			LogFile.Write(string.Format("Send Packet : RQ_PURCHASE_ITEM {0}, {1}, {2}", shopSerial, index, amount));

			// inappCost changes only when ShopProducts passes Verify and GetData finds the index.
			// If either check fails, the value left by an earlier purchase stays in place and is
			// the one reported at confirmation.
			if (ScriptSingleton<ShopProducts>.Verify())
			{
				ShopProductsData data = ScriptSingleton<ShopProducts>.Instant.GetData(index);

				if (data != null)
				{
					// Example: an item paid in REALMONEY with a shop_PaymentCost of 3300 sets
					// inappCost to 3300. An item with any other payment type sets it to 0, so its
					// confirmation reports 0.
					if (data.data.shop_PaymentType == ESHOP_PAYMENT_TYPE.REALMONEY)
					{
						inappCost = data.data.shop_PaymentCost;
					}
					else
					{
						inappCost = 0;
					}
				}
			}
		}
		
		public void		On_rs_purchase_item(MDPacket Packet)
		{
			// Response handlers all work the same way: a fresh rs_* object is filled from the
			// packet, logged, and forwarded to the event layer. No state is kept in this class.
			rs_purchase_item	Data = new rs_purchase_item();
			
			Data.ProcessPacket(Packet);
			
			LogFile.Write("Received Packet : RS_PURCHASE_ITEM");
			
			Event.Call_rs_purchase_item(Data);
		}
		
		public void		On_rs_reward_item(MDPacket Packet)
		{
			rs_reward_item_list Data = new rs_reward_item_list();
			
			Data.ProcessPacket(Packet);

			LogFile.Write("Received Packet : RS_REWARD_ITEM");
			
			Event.Call_rs_reward_item_list(Data);
		}

		/// <summary>
		/// Takes no arguments. The request carries only its packet type, so the server decides
		/// which cues to return.
		/// </summary>
		public void		On_rq_cue_load()
		{
			if (networkSocket == null)
			{
				return;
			}
			
			rq_cue_load	Data = new rq_cue_load();
			MDPacket	Packet = new MDPacket();
			
			Data.ProcessPacket(Packet);
			
			if (true == networkSocket.Send(Packet))
			{
			}

			LogFile.Write("Send Packet : RQ_CUE_LOAD");
		}

		public void		On_rs_cue_create(MDPacket Packet)
		{
			rs_cue_create	Data = new rs_cue_create();
			
			Data.ProcessPacket(Packet);
			
			LogFile.Write("Received Packet : RS_CUE_CREATE");
			
			Event.Call_rs_cue_create(Data);
		}

		/// <summary>
		/// Turns a legacy single-block cue response into the paged form. Listeners therefore
		/// receive one rs_cue_load page followed by an rs_cue_load_end, exactly as in the paged
		/// flow.
		/// </summary>
		public void		On_rs_cue_load_old(MDPacket Packet)
		{
			rs_cue_load_old	Data = new rs_cue_load_old();
			Data.ProcessPacket(Packet);

			rs_cue_load		relp_cuedata		= new rs_cue_load();
			// A legacy response always counts as page 0. The per-cue lists are reassigned from the
			// decoded packet, not rebuilt item by item.
			relp_cuedata.pageIndex				= 0;
			relp_cuedata.cueSerial				= Data.cueSerial;
			relp_cuedata.cueIndex				= Data.cueIndex;
			relp_cuedata.cueGrade				= Data.cueGrade;
			relp_cuedata.cueLevel				= Data.cueLevel;
			relp_cuedata.cueExp					= Data.cueExp;
			relp_cuedata.cueAdvStat1			= Data.cueAdvStat1;
			relp_cuedata.cueAdvStat2			= Data.cueAdvStat2;
			relp_cuedata.cueAdvStat3			= Data.cueAdvStat3;
			relp_cuedata.cueAdvStat4			= Data.cueAdvStat4;
			relp_cuedata.createDate				= Data.createDate;
			relp_cuedata.destroyType			= Data.destroyType;
			relp_cuedata.destroyTime			= Data.destroyTime;

			Event.Call_rs_cue_load(relp_cuedata);

			// The end marker is created here rather than decoded, because the legacy format has no
			// end packet. It must be raised after the load event so listeners see the data before
			// the completion signal.
			rs_cue_load_end rsp_cue_load_end = new rs_cue_load_end();
			Event.Call_rs_cue_load_end(rsp_cue_load_end);
			
			// The logged count is the number of cue serials in the converted block.
			LogFile.Write(string.Format("Received Packet : RS_CUE_LOAD_OLD - {0}", Data.cueSerial.Count));
		}

		public void		On_rs_cue_load(MDPacket Packet)
		{
			rs_cue_load		Data = new rs_cue_load();
			Data.ProcessPacket(Packet);
			
			// Logs the page index and the number of cues on that page. For example, "2/15" means
			// page 2 carried 15 serials. Several pages can arrive before On_rs_cue_load_end.
			LogFile.Write(string.Format("Received Packet : RS_CUE_LOAD - {0}/{1}", Data.pageIndex, Data.cueSerial.Count));
			
			Event.Call_rs_cue_load(Data);
		}
		
		public void		On_rs_cue_load_end(MDPacket Packet)
		{
			rs_cue_load_end	Data = new rs_cue_load_end();
			
			Data.ProcessPacket(Packet);
			
			LogFile.Write("Received Packet : RS_CUE_LOAD_END");
			
			Event.Call_rs_cue_load_end(Data);
		}

		public void		On_rq_cue_change(long cueSerial)
		{
			if (networkSocket == null)
			{
				return;
			}
			
			rq_cue_change	Data = new rq_cue_change();
			MDPacket		Packet = new MDPacket();
			
			// The serial identifies which owned cue to switch to. The outcome arrives later
			// through On_rs_cue_change.
			Data.cueSerial = cueSerial;
			Data.ProcessPacket(Packet);
			
			if (true == networkSocket.Send(Packet))
			{
			}

			LogFile.Write("Send Packet : RQ_CUE_CHANGE : " + cueSerial);
		}
		
		public void		On_rs_cue_change(MDPacket Packet)
		{
			rs_cue_change	Data = new rs_cue_change();
			
			Data.ProcessPacket(Packet);
			
			LogFile.Write("Received Packet : RS_CUE_CHANGE");
			
			Event.Call_rs_cue_change(Data);
		}

		public void		On_rq_message_pack_load()
		{
			if (networkSocket == null)
			{
				return;
			}
			
			rq_message_pack_load	Data = new rq_message_pack_load();
			MDPacket				Packet = new MDPacket();
			
			Data.ProcessPacket(Packet);
			
			if (true == networkSocket.Send(Packet))
			{
			}

			LogFile.Write("Send Packet : RQ_MESSAGE_PACK_LOAD");
		}

		public void		On_rs_message_pack_load(MDPacket Packet)
		{
			rs_message_pack_load	Data = new rs_message_pack_load();
						
			Data.ProcessPacket(Packet);
			
			LogFile.Write("Received Packet : RS_MESSAGE_PACK_LOAD");
			
			Event.Call_rs_message_pack_load(Data);
		}

		/// <summary>
		/// Unlike most request methods here, this one does not check networkSocket first, so the
		/// socket must exist before it is called.
		/// </summary>
		public void		On_rq_item_sale_data()
		{
			rq_item_sale_data		rql_itemsaledata	= new rq_item_sale_data();
			MDPacket				Packet				= new MDPacket();

			rql_itemsaledata.ProcessPacket(Packet);

			networkSocket.Send(Packet);

			LogFile.Write("Send Packet : RQ_ITEM_SALE_DATA");
		}

		public void		On_rs_item_sale_data_list(MDPacket Packet)
		{
			rs_item_sale_data_list	rsl_item_sale_data_list	= new rs_item_sale_data_list();
			rsl_item_sale_data_list.ProcessPacket(Packet);

			// The count logged is the number of shopGroupType entries in this batch of sale data.
			LogFile.Write("Received Packet : RS_ITEM_SALE_DATA " + rsl_item_sale_data_list.shopGroupType.Count);

			// The sale data reaches ShopProducts only when that singleton passes Verify. The event
			// is raised either way, so listeners still get the batch when the shop script is
			// absent.
			if ( ScriptSingleton<ShopProducts>.Verify() == 	true )
			{
				ScriptSingleton<ShopProducts>.Instant.SetItemSaleData(rsl_item_sale_data_list);
			}

			Event.Call_rs_item_sale_data_list(rsl_item_sale_data_list);
		}

		public void	On_rs_item_sale_data_list_end(MDPacket Packet)
		{
			rs_item_sale_data_list_end rsp_item_sale_data_list_end = new rs_item_sale_data_list_end();
			rsp_item_sale_data_list_end.ProcessPacket(Packet);

			LogFile.Write("Received Packet : RS_ITEM_SALE_DATA_LIST_END");

			// The end marker tells ShopProducts the sale list is complete.
			if ( ScriptSingleton<ShopProducts>.Verify() == 	true )
			{
				ScriptSingleton<ShopProducts>.Instant.SetItemSaleDataEnd();
			}

			// Clears the lobby's wait flag so the lobby can stop waiting for sale data. If no
			// lobby model exists, nothing is cleared.
			if (UIModelManager.MainLobbyModel != null)
				UIModelManager.MainLobbyModel.WaitSaleData = false;

			Event.Call_rs_item_sale_data_list_end(rsp_item_sale_data_list_end);
		}

		public void		On_rq_stage_list()
		{
			if (networkSocket == null)
			{
				return;
			}
			
			rq_stage_list	Data = new rq_stage_list();
			MDPacket		Packet = new MDPacket();
			
			Data.ProcessPacket(Packet);
			
			if (true == networkSocket.Send(Packet))
			{
			}

			LogFile.Write("Send Packet : RQ_STAGE_LIST");
		}

		public void		On_rs_stage_list(MDPacket Packet)
		{
			rs_stage_list	Data = new rs_stage_list();
			
			Data.ProcessPacket(Packet);
			
			LogFile.Write("Received Packet : RS_STAGE_LIST");
			
			Event.Call_rs_stage_list(Data);
		}

		public void		On_rq_stage_event_list()
		{
			if (networkSocket == null)
			{
				return;
			}
			
			rq_stage_event_list	Data = new rq_stage_event_list();
			MDPacket			Packet = new MDPacket();
			
			Data.ProcessPacket(Packet);
			
			if (true == networkSocket.Send(Packet))
			{
			}

			LogFile.Write("Send Packet : RQ_STAGE_EVENT_LIST");
		}

		public void		On_rs_stage_event_data(MDPacket Packet)
		{
			rs_stage_event_data	Data = new rs_stage_event_data();
			
			Data.ProcessPacket(Packet);
			
			LogFile.Write("Received Packet : RS_STAGE_EVENT_DATA");
			
			Event.Call_rs_stage_event_data(Data);
		}

		public void		On_rs_stage_event_group_data(MDPacket Packet)
		{
			rs_stage_event_group_data	Data = new rs_stage_event_group_data();
			
			Data.ProcessPacket(Packet);
			
			LogFile.Write("Received Packet : RS_STAGE_EVENT_GROUP_DATA");
			
			Event.Call_rs_stage_event_group_data(Data);
		}

		public void		On_rq_logout_kakao_account()
		{
			if (networkSocket == null)
			{
				return;
			}
			
			rq_logout_kakao_account	Data = new rq_logout_kakao_account();
			MDPacket				Packet = new MDPacket();
			
			Data.ProcessPacket(Packet);
			
			if (true == networkSocket.Send(Packet))
			{
			}

			LogFile.Write("Send Packet : RQ_LOGOUT_KAKAO_ACCOUNT");
		}

		public void		On_rs_logout_kakao_account(MDPacket Packet)
		{
			rs_logout_kakao_account	Data = new rs_logout_kakao_account();
			
			Data.ProcessPacket(Packet);
			
			LogFile.Write("Received Packet : RS_LOGOUT_KAKAO_ACCOUNT");
			
			Event.Call_rs_logout_kakao_account(Data);
		}

		public void		On_rq_user_info(long userSerial)
		{
			if (networkSocket == null)
			{
				return;
			}
			
			rq_user_info	Data = new rq_user_info();
			MDPacket		Packet = new MDPacket();
			
			Data.userSerial = userSerial;
			Data.ProcessPacket(Packet);
			
			if (true == networkSocket.Send(Packet))
			{
			}

			LogFile.Write("Send Packet : RQ_USER_INFO");
		}
		
		public void		On_rs_user_info(MDPacket Packet)
		{
			rs_user_info	Data = new rs_user_info();
			
			Data.ProcessPacket(Packet);
			
			LogFile.Write("Received Packet : RS_USER_INFO");
			
			Event.Call_rs_user_info(Data);
		}

		public void		On_rq_option(sbyte inviteFriendDeny, sbyte inviteMatchDeny)
		{
			if (networkSocket == null)
			{
				return;
			}
			
			rq_option	Data = new rq_option();
			MDPacket	Packet = new MDPacket();
			
			// Both flags are sent as sbyte values exactly as the caller passes them. This method
			// does no range checks or conversion.
			Data.inviteFriendDeny = inviteFriendDeny;
			Data.inviteMatchDeny = inviteMatchDeny;
			Data.ProcessPacket(Packet);
			
			if (true == networkSocket.Send(Packet))
			{
			}

			LogFile.Write("Send Packet : RQ_OPTION");
		}
		
		public void		On_rs_option(MDPacket Packet)
		{
			rs_option	Data = new rs_option();
			
			Data.ProcessPacket(Packet);
			
			LogFile.Write("Received Packet : RS_OPTION");
			
			Event.Call_rs_option(Data);
		}

		public void		On_rq_post_list()
		{
			if (networkSocket == null)
			{
				return;
			}
			
			rq_post_list	Data = new rq_post_list();
			MDPacket		Packet = new MDPacket();
			
			Data.ProcessPacket(Packet);
			
			if (true == networkSocket.Send(Packet))
			{
			}

			LogFile.Write("Send Packet : RQ_POST_LIST");
		}
		
		public void		On_rs_post_list(MDPacket Packet)
		{
			rs_post_list	Data = new rs_post_list();
			
			Data.ProcessPacket(Packet);
			
			LogFile.Write("Received Packet : RS_POST_LIST");
			
			Event.Call_rs_post_list(Data);
		}
		
		public void		On_rs_post_list_end(MDPacket Packet)
		{
			rs_post_list_end	Data = new rs_post_list_end();
			
			Data.ProcessPacket(Packet);
			
			LogFile.Write("Received Packet : RS_POST_LIST_END");
			
			Event.Call_rs_post_list_end(Data);
		}

		public void		On_rq_read_post(long postSerial)
		{
			if (networkSocket == null)
			{
				return;
			}
			
			rq_read_post	Data = new rq_read_post();
			MDPacket		Packet = new MDPacket();
			
			Data.postSerial = postSerial;
			Data.ProcessPacket(Packet);
			
			if (true == networkSocket.Send(Packet))
			{
			}

			LogFile.Write("Send Packet : RQ_READ_POST");
		}
		
		public void		On_rs_read_post(MDPacket Packet)
		{
			rs_read_post	Data = new rs_read_post();
			
			Data.ProcessPacket(Packet);
			
			LogFile.Write("Received Packet : RS_READ_POST");
			
			Event.Call_rs_read_post(Data);
		}

		/// <summary>
		/// Sends the whole list of post serials in one request. networkSocket is used without a
		/// null check, so a socket must already exist.
		/// </summary>
		public void		On_rq_read_post_list(List<long> postSerial)
		{
			rq_read_post_list	Data = new rq_read_post_list();
			
			Data.postSerial = postSerial;

			MDPacket		Packet = new MDPacket();
			
			Data.ProcessPacket(Packet);
			
			if (true == networkSocket.Send(Packet))
			{
			}
			
			LogFile.Write("Send Packet : RQ_READ_POST_LIST");
		}
		
		public void		On_rs_read_post_list(MDPacket Packet)
		{
			rs_read_post_list	Data = new rs_read_post_list();
			
			Data.ProcessPacket(Packet);
			
			LogFile.Write("Received Packet : RS_READ_POST_LIST");
			
			Event.Call_rs_read_post_list(Data);
		}

		public void		On_rq_send_post(long toUserSerial)
		{
			if (networkSocket == null)
			{
				return;
			}
			
			rq_send_post	Data = new rq_send_post();
			MDPacket		Packet = new MDPacket();
			
			Data.toUserSerial = toUserSerial;
			Data.ProcessPacket(Packet);
			
			if (true == networkSocket.Send(Packet))
			{
			}

			LogFile.Write("Send Packet : RQ_SEND_POST");
		}
		
		public void		On_rs_send_post(MDPacket Packet)
		{
			rs_send_post	Data = new rs_send_post();
			
			Data.ProcessPacket(Packet);

			LogFile.Write("Received Packet : RS_SEND_POST");
			
			Event.Call_rs_send_post(Data);
		}

		public void		On_rq_send_post_all()
		{
			if (networkSocket == null)
			{
				return;
			}
		
			rq_send_post_all	Data = new rq_send_post_all();
			MDPacket			Packet = new MDPacket();
			
			Data.ProcessPacket(Packet);
			
			if (true == networkSocket.Send(Packet))
			{
			}

			LogFile.Write("Send Packet : RQ_SEND_POST_ALL");
		}
		
		public void		On_rs_send_post_all(MDPacket Packet)
		{
			rs_send_post_all	Data = new rs_send_post_all();
			
			Data.ProcessPacket(Packet);
			
			LogFile.Write("Received Packet : RS_SEND_POST_ALL");
			
			Event.Call_rs_send_post_all(Data);
		}

		/// <summary>
		/// networkSocket is used without a null check here, so the socket must exist before sending
		/// chat text.
		/// </summary>
		public void		On_rq_send_chat(string text)
		{
			rq_send_chat	Data = new rq_send_chat();
			MDPacket		Packet = new MDPacket();
			
			Data.message = text;
			Data.ProcessPacket(Packet);
			
			if (true == networkSocket.Send(Packet))
			{
			}
			
			LogFile.Write("Send Packet : RQ_SEND_CHAT");
		}

		public void		On_rs_send_chat(MDPacket Packet)
		{
			rs_send_chat	Data = new rs_send_chat();
			
			Data.ProcessPacket(Packet);
			// The chat log is built piece by piece in LogFile's buffer and written out once. For
			// example, chatType 1, chatIndex 4, intArgs [10,20] and no strArgs give "Received
			// Packet : RS_SEND_CHAT(ChatType=1,ChatIndex=4,intArgs=2[10][20],strArgs=0)".
			LogFile.PushBuffer("Received Packet : RS_SEND_CHAT(");
			LogFile.PushBuffer("ChatType=" + Data.chatType);
			LogFile.PushBuffer(",ChatIndex=" + Data.chatIndex);
			LogFile.PushBuffer(",intArgs=" + Data.intArgs.Count);
			foreach (int ia in Data.intArgs)
			{
				LogFile.PushBuffer("[" + ia + "]");
			}
			LogFile.PushBuffer(",strArgs=" + Data.strArgs.Count);
			foreach (string sa in Data.strArgs)
			{
				LogFile.PushBuffer("[" + sa + "]");
			}
			LogFile.PushBuffer(")");
			LogFile.WriteBuffer();
			
			Event.Call_rs_send_chat(Data);
		}

		public void		On_rs_update_timer(MDPacket Packet)
		{
			rs_update_timer	Data = new rs_update_timer();
			
			Data.ProcessPacket(Packet);
			
			LogFile.Write("Received Packet : RS_UPDATE_TIMER");
			
			Event.Call_rs_update_timer(Data);
		}
		
		public void		On_rq_start_highlow(int index)
		{
			if (networkSocket == null)
			{
				return;
			}
			
			rq_start_highlow	Data = new rq_start_highlow();
			MDPacket			Packet = new MDPacket();
			
			// The index is sent exactly as given and selects the high-low game to start. Each
			// guess follows through On_rq_play_highlow.
			Data.index = index;
			Data.ProcessPacket(Packet);
			
			if (true == networkSocket.Send(Packet))
			{
			}
			
			LogFile.Write("Send Packet : RQ_START_HIGHLOW");
		}
		
		public void		On_rs_start_highlow(MDPacket Packet)
		{
			rs_start_highlow	Data = new rs_start_highlow();
			
			Data.ProcessPacket(Packet);
			
			LogFile.Write("Received Packet : RS_START_HIGHLOW");
			
			Event.Call_rs_start_highlow(Data);
		}

		public void		On_rq_play_highlow(int value)
		{
			if (networkSocket == null)
			{
				return;
			}
			
			rq_play_highlow	Data = new rq_play_highlow();
			MDPacket		Packet = new MDPacket();
			
			Data.value = value;
			Data.ProcessPacket(Packet);
			
			if (true == networkSocket.Send(Packet))
			{
			}
			
			LogFile.Write("Send Packet : RQ_PLAY_HIGHLOW");
		}
		
		public void		On_rs_play_highlow(MDPacket Packet)
		{
			rs_play_highlow	Data = new rs_play_highlow();
			
			Data.ProcessPacket(Packet);
			
			LogFile.Write("Received Packet : RS_PLAY_HIGHLOW");
			
			Event.Call_rs_play_highlow(Data);
		}
		
		public void		On_rq_take_highlow_prize()
		{
			if (networkSocket == null)
			{
				return;
			}
			
			rq_take_highlow_prize	Data = new rq_take_highlow_prize();
			MDPacket				Packet = new MDPacket();
			
			Data.ProcessPacket(Packet);
			
			if (true == networkSocket.Send(Packet))
			{
			}
			
			LogFile.Write("Send Packet : RQ_TAKE_HIGHLOW_PRIZE");
		}
		
		public void		On_rs_take_highlow_prize(MDPacket Packet)
		{
			rs_take_highlow_prize	Data = new rs_take_highlow_prize();
			
			Data.ProcessPacket(Packet);
			
			LogFile.Write("Received Packet : RS_TAKE_HIGHLOW_PRIZE");
			
			Event.Call_rs_take_highlow_prize(Data);
		}

		public void		On_rq_use_spin()
		{
			if (networkSocket == null)
			{
				return;
			}
			
			rq_use_spin	Data = new rq_use_spin();
			MDPacket	Packet = new MDPacket();
			
			Data.ProcessPacket(Packet);
			
			if (true == networkSocket.Send(Packet))
			{
			}

			LogFile.Write("Send Packet : RQ_USE_SPIN");
		}
		
		public void		On_rs_use_spin(MDPacket Packet)
		{
			rs_use_spin	Data = new rs_use_spin();
			
			Data.ProcessPacket(Packet);
			
			LogFile.Write("Received Packet : RS_USE_SPIN");
			
			Event.Call_rs_use_spin(Data);
		}

		/// <summary>
		/// Post-count requests are throttled through NetData. Once one request is sent, later calls
		/// return early until RqPostCountAllowedToSend is set back to true.
		/// </summary>
		public void	On_rq_post_count()
		{
			if (networkSocket == null)
			{
				return;
			}

			if (! NetData.Instant.RqPostCountAllowedToSend)
			{
				return;
			}
			// Both flags change before the packet is built. Even a failed Send therefore blocks
			// further requests and starts the timer flag.
			NetData.Instant.RqPostCountTimerStart = true;
			NetData.Instant.RqPostCountAllowedToSend = false;

			rq_post_count	rql_postcount	= new rq_post_count();
			MDPacket		Packet			= new MDPacket();

			rql_postcount.ProcessPacket(Packet);

			if (true == networkSocket.Send(Packet))
			{
			}

			LogFile.Write("Send Packet : RQ_POST_COUNT");
		}

		public void	On_rs_post_count(MDPacket Packet)
		{
			rs_post_count	rsl_postcount	= new rs_post_count();
			rsl_postcount.ProcessPacket(Packet);

			LogFile.Write("Received Packet : RS_POST_COUNT");

			Event.Call_rs_post_count(rsl_postcount);
		}

		public void	On_rs_pvp_rematch(MDPacket Packet)
		{
			rs_pvp_rematch	rs_pvp_rematch	= new rs_pvp_rematch();
			rs_pvp_rematch.ProcessPacket(Packet);

			LogFile.Write("Received Packet : RS_PVP_REMATCH");

			Event.Call_rs_pvp_rematch(rs_pvp_rematch);
		}

		/// <summary>
		/// Asks the server for the billing code that On_rs_inappcode passes to the Android billing
		/// service. This method writes no log, and networkSocket must be non-null.
		/// </summary>
		public void On_rq_inappcode(){
			rq_inappcode rsp_inappcode = new rq_inappcode();
			MDPacket Packet = new MDPacket();
			rsp_inappcode.ProcessPacket(Packet);
			
			if (networkSocket.Send(Packet)){
			}
		}

		public void On_rs_inappcode(MDPacket Packet){
			rs_inappcode rql_inappcode = new rs_inappcode();
			
			rql_inappcode.ProcessPacket(Packet);
			
			// Billing is initialised with the server's code before listeners are notified. Pending
			// receipts are processed only after that.
			NORDEVEXAndroidManager.Instance.InitBillingService(rql_inappcode.inappcode);
		
			LogFile.Write("Received Packet : RS_INAPPCODE - code:" + rql_inappcode.inappcode);
			
			Event.Call_rs_inappcode(rql_inappcode);

			// RS_INAPPCODE 받은 다음 미처리된 영수증 체크
			ScriptSingleton<IAPReceiptSafe>.Instant.Process();
		}
		
		public void On_rs_open_transaction(MDPacket Packet){
			// A stored, unfinished receipt takes priority over a new transaction. The packet is
			// not decoded, no purchase is launched and no event is raised; the saved receipt is
			// processed instead.
			if (ScriptSingleton<IAPReceiptSafe>.Instant.CheckPendingReceipt())
			{
				UnityEngine.Debug.Log("On_rs_open_transaction : pending receipt exists");
				ScriptSingleton<IAPReceiptSafe>.Instant.Process();
				return;
			}

			rs_open_transaction rql_open_transaction = new rs_open_transaction();

			rql_open_transaction.ProcessPacket(Packet);
			
			LogFile.Write("Received Packet : RS_OPEN_TRANSACTION - tranid " + rql_open_transaction.tranid + ", marketpid " + rql_open_transaction.marketpid);
			
			// Marks a purchase as in progress. The flag is cleared by On_rq_close_transaction or
			// CloseIAP.
			isIAPurchasing = true;
			
			// Only on Android does this handler set InApp_enterBackgroundParam to 1 and start the
			// store purchase with the server's transaction id and market product id. On other
			// platforms only the event is raised.
			if( UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android ){
				InApp_enterBackgroundParam = 1;
				NORDEVEXAndroidManager.Instance.PurchaseItem( rql_open_transaction.tranid , rql_open_transaction.marketpid );
			}
			
			Event.Call_rs_open_transaction(rql_open_transaction);
		}
		
		/// <summary>
		/// Sends a store receipt for server-side checking. The receipt is saved in IAPReceiptSafe
		/// first, so it stays available to Process if the send or the reply fails. networkSocket
		/// must be non-null.
		/// </summary>
		public void On_rq_confirm_inapp(int market, int tranid, string marketpid, string receipt, string signature){
			MDPacket Packet = new MDPacket();

			ScriptSingleton<IAPReceiptSafe>.Instant.Save(market, tranid, marketpid, receipt, signature);

			rq_confirm_inapp_google rsp_confirm_inapp_google = new rq_confirm_inapp_google();
			// The cast keeps only the low 8 bits of market. Values from -128 to 127 pass
			// unchanged, while 300 would be sent as 44.
			rsp_confirm_inapp_google.market = (sbyte)market;
			rsp_confirm_inapp_google.tranid = tranid;
			rsp_confirm_inapp_google.marketpid = marketpid;
			rsp_confirm_inapp_google.receipt = receipt;
			rsp_confirm_inapp_google.signature = signature;
			
			rsp_confirm_inapp_google.ProcessPacket(Packet);
			
			if (networkSocket.Send(Packet)){
			}
			
			LogFile.Write(string.Format("On_rq_confirm_inapp: tranid {0}, marketpid {1}", tranid, marketpid));
		}

		/// <summary>
		/// Same save-then-send flow as On_rq_confirm_inapp, but with the promotion variant of the
		/// confirmation packet. The fields and casts are identical.
		/// </summary>
		public void On_rq_confirm_inapp_promotion(int market, int tranid, string marketpid, string receipt, string signature){
			MDPacket Packet = new MDPacket();

			ScriptSingleton<IAPReceiptSafe>.Instant.Save(market, tranid, marketpid, receipt, signature);

			rq_confirm_inapp_google_promotion rsp_confirm_inapp_google = new rq_confirm_inapp_google_promotion();
			rsp_confirm_inapp_google.market = (sbyte)market;
			rsp_confirm_inapp_google.tranid = tranid;
			rsp_confirm_inapp_google.marketpid = marketpid;
			rsp_confirm_inapp_google.receipt = receipt;
			rsp_confirm_inapp_google.signature = signature;
			
			rsp_confirm_inapp_google.ProcessPacket(Packet);
			
			if (networkSocket.Send(Packet)){
			}
			
			LogFile.Write(string.Format("On_rq_confirm_inapp_promotion: tranid {0}, marketpid {1}", tranid, marketpid));
		}

		public void On_rs_confirm_inapp_result(MDPacket Packet){

			rs_confirm_inapp_result rql_confirm_inapp_result = new rs_confirm_inapp_result();
			
			rql_confirm_inapp_result.ProcessPacket(Packet);
			
			LogFile.Write("Received Packet : RS_CONFIRM_INAPP_RESULT - tranid " + rql_confirm_inapp_result.tranid + ", result " + rql_confirm_inapp_result.result);

			// Only result codes 0, 1 and 2 produce a debug message. Any other code is logged only
			// by the LogFile line above.
			switch (rql_confirm_inapp_result.result) {
			case 0:
				UnityEngine.Debug.Log(string.Format("rs_confirm_inapp_result: dia {0}, itemcode {1} added.\n", rql_confirm_inapp_result.gemcount, rql_confirm_inapp_result.marketpid));
				break;
			case 1:
				UnityEngine.Debug.Log(string.Format("rs_confirm_inapp_result: invalid transaction for itemcode {0} added.\n", rql_confirm_inapp_result.marketpid));
				break;
			case 2:
				UnityEngine.Debug.Log(string.Format("rs_confirm_inapp_result: invalid item for itemcode {0} added.\n", rql_confirm_inapp_result.marketpid));
				break;
			}
			
			// Results 0 and 1 confirm the saved receipt in IAPReceiptSafe. Result 2 and any
			// unknown code leave it stored, so it is seen again by the next Process or
			// CheckPendingReceipt call.
			if (rql_confirm_inapp_result.result == 0 || rql_confirm_inapp_result.result == 1) {
				ScriptSingleton<IAPReceiptSafe>.Instant.Confirm();
			}

			Event.Call_rs_confirm_inapp_result(rql_confirm_inapp_result);
		}
		
		/// <summary>
		/// Completes the purchase on the Android side. The server's signed data goes to
		/// ConfirmPurchase, and then the IAP session there is closed.
		/// </summary>
		public void On_rs_confirm_inapp_google(MDPacket Packet){
			rs_confirm_inapp_google rql_confirm_inapp_google = new rs_confirm_inapp_google();
			
			rql_confirm_inapp_google.ProcessPacket(Packet);
			
			NORDEVEXAndroidManager.Instance.ConfirmPurchase(rql_confirm_inapp_google.signeddata);
			NORDEVEXAndroidManager.Instance.CloseIAP();

			LogFile.Write("Confirm Real Cost : " + inappCost);
			// Reports the price captured when the purchase was requested to Firebase and the
			// conversion reporter, both with event code 3. The value is sent as text, for example
			// "3300".
			ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(3, inappCost.ToString());
			ScriptSingleton<FirebaseManager>.Instant.Get().AdWordsConversionReporter(3, inappCost.ToString(), true);
			// Reset after reporting so a later confirmation without a new priced purchase request
			// reports 0 and not this price again.
			inappCost = 0;

			LogFile.Write("Received Packet : RS_CONFIRM_INAPP_GOOGLE - signeddata:" + rql_confirm_inapp_google.signeddata);

			Event.Call_rs_confirm_inapp_google(rql_confirm_inapp_google);
		}
		
		/// <summary>
		/// Tells the server how the transaction ended. result is cast to sbyte, so only values from
		/// -128 to 127 pass unchanged. networkSocket must be non-null.
		/// </summary>
		public void On_rq_close_transaction(int tranid, int result){
			rq_close_transaction rsp_close_transaction = new rq_close_transaction();
			MDPacket Packet = new MDPacket();
			
			rsp_close_transaction.tranid = tranid;
			rsp_close_transaction.resultcode = (sbyte)result;
			
			rsp_close_transaction.ProcessPacket(Packet);
			
			if (networkSocket.Send(Packet)){
			}
			
			// The in-progress flag is cleared whether or not Send reports success.
			isIAPurchasing = false;
		}
		
		/// <summary>
		/// Clears the purchase-in-progress flag locally without sending anything to the server.
		/// </summary>
		public void CloseIAP () {
			isIAPurchasing = false;
		}
		
		public void On_rq_register_push( string pushid ){
			if(networkSocket == null){
				return ;
			}
			rq_register_push rsp_register_push = new rq_register_push();
			MDPacket Packet = new MDPacket();

			rsp_register_push.registeredId = pushid;
			// The OS type is chosen from the running platform: Android and iPhone each send their
			// own fixed value, and every other platform, including the editor, sends 0.
			if( UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android ){
				rsp_register_push.osType = 100;
			}else if( UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer ){
				rsp_register_push.osType = -56;
			}else{
				rsp_register_push.osType = 0;
			}
			rsp_register_push.ProcessPacket(Packet);
			
			if(networkSocket.Send(Packet))
			{
			}
			
			LogFile.Write("Send Packet : RQ_REGISTER_PUSH : " + pushid);
		}

		public void On_rs_register_push( MDPacket Packet ){
			rs_register_push rql_register_push = new rs_register_push();
			rql_register_push.ProcessPacket(Packet);

			LogFile.Write("Received Packet : RS_REGISTER_PUSH - " + rql_register_push.result);
			Event.Call_rs_register_push(rql_register_push);

		}
		
		
		public void On_rq_unregister_push(){
			if(networkSocket == null){
				return ;
			}
			rq_unregister_push rsp_unregister_push = new rq_unregister_push();
			MDPacket Packet = new MDPacket();
			
			rsp_unregister_push.ProcessPacket(Packet);
			
			if(networkSocket.Send(Packet))
			{
			}
			
			LogFile.Write("Send Packet : RQ_UNREGISTER_PUSH");
		}

		public void On_rs_unregister_push( MDPacket Packet ){
			rs_unregister_push rql_unregister_push = new rs_unregister_push();
			rql_unregister_push.ProcessPacket(Packet);
			
			LogFile.Write("Received Packet : RS_UNREGISTER_PUSH");
			Event.Call_rs_unregister_push(rql_unregister_push);
		}

		
		public void On_rq_version()
		{
			if (networkSocket == null)
			{
				return;
			}
			MDPacket Packet = new MDPacket();
			rq_version info = new rq_version();
			
			// The OS type comes from PlayerSetting, so PlayerSetting must be available before the
			// version request is sent.
			info.OSType = ScriptSingleton<PlayerSetting>.Instant.OperatingSystem;
			info.ProcessPacket(Packet);
			if (networkSocket.Send(Packet))
			{
			}
			LogFile.Write("Send Packet : RQ_VERSION");
		}
		
		public void On_rs_version(MDPacket Packet)
		{
			rs_version rql_version = new rs_version();
			rql_version.ProcessPacket(Packet);
			
			// Only the log string is built from the first two entries of each version list, with a
			// missing entry shown as 0. For example, clientMajorVer [1,2] and clientMinorVer [5]
			// log "1.5" and R "2.0".
			string cver = string.Format("{0}.{1}", (rql_version.clientMajorVer.Count > 0 ? rql_version.clientMajorVer[0] : 0), (rql_version.clientMinorVer.Count > 0 ? rql_version.clientMinorVer[0] : 0));
			string rver = string.Format("{0}.{1}", (rql_version.clientMajorVer.Count > 1 ? rql_version.clientMajorVer[1] : 0), (rql_version.clientMinorVer.Count > 1 ? rql_version.clientMinorVer[1] : 0));
			
			LogFile.Write(string.Format("Received Packet : RS_VERSION - {0}, R - {1}",cver, rver));
			
			Event.Call_rs_version(rql_version);
		}

		/// <summary>
		/// Only logs the latest app version as "major.minor". No event is raised, so no listener
		/// receives this packet.
		/// </summary>
		public void On_rs_latestappversion(MDPacket Packet)
		{
			rs_latest_appversion rs_version = new rs_latest_appversion();
			rs_version.ProcessPacket(Packet);
			
			string ver = string.Format("{0}.{1}", rs_version.major, rs_version.minor);
			LogFile.Write("Received Packet : AppVersion - " + ver);
		}
			
		public void	On_rs_pvp_entry_fee(MDPacket Packet)
		{
			rs_pvp_entry_fee Data = new rs_pvp_entry_fee();
			Data.ProcessPacket(Packet);
			
			LogFile.Write("Received Packet : RS_PVP_ENTRY_FEE");
			
			Event.Call_rs_pvp_entry_fee(Data);
		}

		public void On_rq_check_attendance()
		{
			if (networkSocket == null)
			{
				return;
			}
			
			rq_check_attendance	Data		= new rq_check_attendance();
			MDPacket			Packet 		= new MDPacket();
			
			Data.ProcessPacket(Packet);
			
			if (true == networkSocket.Send(Packet))
			{
			}	

			LogFile.Write("Send Packet : RQ_CHECK_ATTENDENCE");
		}

		public void On_rs_check_attendance(MDPacket Packet)
		{
			rs_check_attendance	rsl_check_attendance	= new rs_check_attendance();
			rsl_check_attendance.ProcessPacket(Packet);

			// NetData keeps a LoginBonusCheckData built from the response, and the attendance UI
			// model is updated before any listener runs. Handlers of the event can therefore read
			// both.
			NetData.Instant.LoginBonusData		= new LoginBonusCheckData(rsl_check_attendance);
			UIModelManager.AttendanceDataModel.SetAttendanceDataModel(rsl_check_attendance);

			LogFile.PushBuffer("Received Packet : RS_CHECK_ATTENDENCE\n");

			// The loop walks type and reads received at the same index, so received must have at
			// least as many entries as type.
			for (int i = 0 ; i < rsl_check_attendance.type.Count ; ++i)
			{
				LogFile.PushBuffer("Type : " + rsl_check_attendance.type[i] + " Receive : " + rsl_check_attendance.received[i] + "\n");
			}

			LogFile.WriteBuffer();

			Event.Call_rs_check_attendance(rsl_check_attendance);
		}

		public void	On_rq_register_attendance(int type)
		{
			if (networkSocket == null)
			{
				return;
			}
			
			rq_register_attendance	Data		= new rq_register_attendance();
			MDPacket				Packet 		= new MDPacket();

			// The type is sent as given and is also echoed in the log line for tracing.
			Data.type					= type;
			Data.ProcessPacket(Packet);
			
			if (true == networkSocket.Send(Packet))
			{
			}	

			LogFile.Write("Send Packet : RQ_REGISTER_ATTENDENCE : " + type);
		}

		public void On_rs_register_attendance(MDPacket Packet)
		{
			rs_register_attendance	rsl_register_attendance	= new rs_register_attendance();
			rsl_register_attendance.ProcessPacket(Packet);

			LogFile.Write("Received Packet : RS_REGISTER_ATTENDENCE : " + rsl_register_attendance.result);

			Event.Call_rs_register_attendance(rsl_register_attendance);
		}

		public void On_rq_additional_attendance()
		{
			if (networkSocket == null)
			{
				return;
			}
			
			rq_additional_attendance	Data		= new rq_additional_attendance();
			MDPacket					Packet 		= new MDPacket();
			
			Data.ProcessPacket(Packet);
			
			// This request does not go through the Send-result block that the other attendance
			// requests use, but like them it is dropped when no socket exists.
			networkSocket.Send(Packet);

			LogFile.Write("Send Packet : RQ_ADDITIONAL_ATTENDENCE");
		}
		
		public void On_rq_rb_confirm_weekresult()
		{
			if (networkSocket == null)
			{
				return;
			}
			
			// Sends a bare confirmation with no fields. The server's reply comes back through
			// On_rs_rb_confirm_weekresult.
			rq_rb_confirm_weekresult	Data	= new rq_rb_confirm_weekresult();
			MDPacket					Packet	= new MDPacket();
			
			Data.ProcessPacket(Packet);
			
			if (true == networkSocket.Send(Packet))
			{
			}
			
			LogFile.Write("Send Packet : RQ_RB_CONFIRM_WEEKRESULT");
		}
		
		public void On_rs_rb_confirm_weekresult(MDPacket Packet)
		{
			rs_rb_confirm_weekresult	Data = new rs_rb_confirm_weekresult();
			Data.ProcessPacket(Packet);
			
			LogFile.Write("Received Packet : RS_RB_CONFIRM_WEEKRESULT");
			
			Event.Call_rs_rb_confirm_weekresult(Data);
		}
		
		public void On_rq_confirm_daily_rank_reward()
		{
			if (networkSocket == null)
			{
				return;
			}
			
			// Sends a bare confirmation with no fields. The reply is forwarded by
			// On_rs_confirm_daily_rank_reward.
			rq_confirm_daily_rank_reward	Data	= new rq_confirm_daily_rank_reward();
			MDPacket						Packet	= new MDPacket();
			
			Data.ProcessPacket(Packet);
			
			if (true == networkSocket.Send(Packet))
			{
			}
			
			LogFile.Write("Send Packet : RQ_CONFIRM_DAILY_RANK_REWARD");
		}
		
		public void On_rs_confirm_daily_rank_reward(MDPacket Packet)
		{
			rs_confirm_daily_rank_reward	Data = new rs_confirm_daily_rank_reward();
			Data.ProcessPacket(Packet);
			
			LogFile.Write("Received Packet : RS_CONFIRM_DAILY_RANK_REWARD");
			
			Event.Call_rs_confirm_daily_rank_reward(Data);
		}
	}
}
