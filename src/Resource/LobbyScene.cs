/*
 * Lobby scene controller that subscribes to the network session's lobby responses in Start and
 * routes each one to UI controllers, ReferenceManager, popups or analytics, then unsubscribes in
 * OnDestroy. Awake publishes the object through the static Instant accessor and caps the frame
 * rate. Two matching responses lead into the SendPvpReady coroutine, which waits a delay that
 * depends on the match mode and then sends the ready request unless the shared
 * _pvpreadypacketsending flag was cleared first. Mailbox entries can arrive across several list
 * packets; they are buffered in PostData and handed over as one batch when the end packet arrives.
 * Every server error first closes the loading screen, then picks a message or UI reaction by its
 * command code.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LobbyScene : MonoBehaviour {
	/// <summary>
	/// Signatures for the AddFriendSuccess and ChatPackLoad events; both take no arguments, so
	/// subscribers get no payload from the response that raised them.
	/// </summary>
	public delegate void _AddFriendSuccess();
	public delegate void _ChatPackLoad();

	/// <summary>
	/// Assigned in Awake; if more than one LobbyScene wakes, the one that wakes last is what
	/// Instant returns.
	/// </summary>
	private static LobbyScene _Instant = null;
	public static LobbyScene Instant {
		get							{ return _Instant; }
	}

	/// <summary>
	/// Delay for matches outside geo matching; 0.1 s is still above zero, so SendPvpReady takes its
	/// waiting branch rather than sending at once.
	/// </summary>
	private const float NORMATCH_READY_WAIT_TIME = 0.1f;
	/// <summary>
	/// Used for geo matches, both after rs_pvp_matched and after rs_group_match_user_info.
	/// </summary>
	private const float GEOMATCH_READY_WAIT_TIME = 5.0f;
	/// <summary>
	/// True while a ready request is pending in SendPvpReady; SendPvpReadyPacket clears it, which
	/// is how a direct send cancels a delayed one still waiting.
	/// </summary>
	private bool _pvpreadypacketsending = false;

	void Awake() {
		// Unity treats this as a target rate for rendering, not a guarantee.
		Application.targetFrameRate = 30;
		_Instant = this;
	}

	// Use this for initialization
	void Start () {
		// NetworkEvent Registration
		if(MonoSingleton<LordeTec.NetworkSession>.Instant.isActivated())
		{
			// Handlers are attached only when the session is activated; if it is not, none of the
			// Lobby_rs_ methods below are subscribed by this scene.
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_pvp_matched_event += Lobby_rs_pvp_matched;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_pvp_match_info_event += Lobby_rs_pvp_match_info;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_pvp_match_info_b_event += Lobby_rs_pvp_match_info_b;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_pvp_closed_event += Lobby_rs_pvp_closed;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_pvp_register_event += Lobby_rs_pvp_register;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_pvp_reentry_event += Lobby_rs_pvp_reentry;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_tournament_match_info_event += Lobby_rs_tournament_match_info;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_group_match_user_info_event += Lobby_rs_group_match_user_info;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_group_match_user_count_event += Lobby_rs_group_match_user_count;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_tournament_result_event += Lobby_rs_tournament_result;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_user_info_event += Lobby_rs_user_info;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_user_update_event += Lobby_rs_user_update;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_option_event += Lobby_rs_option;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_invite_friend_serial_event += Lobby_rs_invite_friend_serial;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_friend_invited_event += Lobby_rs_friend_invited;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_remove_friend_event += Lobby_rs_remove_friend;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_pvp_invite_event += Lobby_rs_pvp_invite;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_pvp_invited_event += Lobby_rs_pvp_invited;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_pvp_accept_event += Lobby_rs_pvp_accept;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_purchase_item_event += Lobby_rs_purchase_item;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_message_pack_load_event += Lobby_rs_message_pack_load;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_cue_load_event += Lobby_rs_cue_load;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_cue_change_event += Lobby_rs_cue_change;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_billiard_table_load_event += Lobby_rs_table_load;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_billiard_table_change_event += Lobby_rs_table_change;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_post_list_event += Lobby_rs_post_list;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_post_list_end_event += Lobby_rs_post_list_end;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_read_post_event += Lobby_rs_read_post;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_read_post_list_event += Lobby_rs_read_post_list;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_send_post_event += Lobby_rs_send_post;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_send_post_all_event += Lobby_rs_send_post_all;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_error_event += Lobby_rs_error;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_time_event_event += Lobby_rs_time_event;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_post_count_event += Lobby_rs_post_count;
			// Runs only inside the activated branch, so an inactive session's timeout state is
			// left untouched.
			MonoSingleton<LordeTec.NetworkSession>.Instant.PauseTimeOut(false);
		}

		// The friend request runs only when the Facebook platform singleton verifies, and null is
		// passed as its argument.
		if(MonoSingleton<FacebookPlatform>.Verify())
			MonoSingleton<FacebookPlatform>.Instant.GetAppFriends(null);

        // The first entry of BasicOptionState gates background music; when it is false the lobby
        // starts without music.
        if (MonoSingleton<LordeTec.NetData>.Instant.BasicOptionState[0] == true)
            MonoSingleton<JukeBox>.Instant.PlayBgm("BGM_01", true);
    }
	
	void OnDestroy () {
        // Here Verify is checked before each singleton's Instant is used, unlike in Start, and
        // music is stopped before the handlers are removed.
        if (MonoSingleton<JukeBox>.Verify())
            MonoSingleton<JukeBox>.Instant.StopBgm();

		// NetworkEvent Deregistration
		if(MonoSingleton<LordeTec.NetworkSession>.Verify() && MonoSingleton<LordeTec.NetworkSession>.Instant.isActivated())
		{
			// Each handler added in Start is removed here, for the same events in the same order,
			// so a destroyed lobby gets no further responses; a new subscription in Start needs a
			// matching line here.
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_pvp_matched_event -= Lobby_rs_pvp_matched;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_pvp_match_info_event -= Lobby_rs_pvp_match_info;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_pvp_match_info_b_event -= Lobby_rs_pvp_match_info_b;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_pvp_closed_event -= Lobby_rs_pvp_closed;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_pvp_register_event -= Lobby_rs_pvp_register;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_pvp_reentry_event -= Lobby_rs_pvp_reentry;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_tournament_match_info_event -= Lobby_rs_tournament_match_info;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_group_match_user_info_event -= Lobby_rs_group_match_user_info;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_group_match_user_count_event -= Lobby_rs_group_match_user_count;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_tournament_result_event -= Lobby_rs_tournament_result;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_user_info_event -= Lobby_rs_user_info;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_user_update_event -= Lobby_rs_user_update;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_option_event -= Lobby_rs_option;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_invite_friend_serial_event -= Lobby_rs_invite_friend_serial;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_friend_invited_event -= Lobby_rs_friend_invited;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_remove_friend_event -= Lobby_rs_remove_friend;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_pvp_invite_event -= Lobby_rs_pvp_invite;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_pvp_invited_event -= Lobby_rs_pvp_invited;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_pvp_accept_event -= Lobby_rs_pvp_accept;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_purchase_item_event -= Lobby_rs_purchase_item;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_message_pack_load_event -= Lobby_rs_message_pack_load;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_cue_load_event -= Lobby_rs_cue_load;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_cue_change_event -= Lobby_rs_cue_change;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_billiard_table_load_event -= Lobby_rs_table_load;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_billiard_table_change_event -= Lobby_rs_table_change;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_post_list_event -= Lobby_rs_post_list;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_post_list_end_event -= Lobby_rs_post_list_end;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_read_post_event -= Lobby_rs_read_post;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_read_post_list_event -= Lobby_rs_read_post_list;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_send_post_event -= Lobby_rs_send_post;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_send_post_all_event -= Lobby_rs_send_post_all;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_error_event -= Lobby_rs_error;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_time_event_event -= Lobby_rs_time_event;
			MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_post_count_event -= Lobby_rs_post_count;
		}
	}

	public void Lobby_rs_pvp_matched(rs_pvp_matched Protocol) {
		// Example: with isGeoMatch true the ready request goes out after 5 s; otherwise it goes
		// out after 0.1 s.
		StartCoroutine(SendPvpReady(LordeTec.GlobalGameData.Instant.isGeoMatch ? GEOMATCH_READY_WAIT_TIME : NORMATCH_READY_WAIT_TIME));
	}

	public void Lobby_rs_pvp_register(rs_pvp_register Protocol) {
		// Only Exercise mode starts the game straight from the register response; other match
		// types do nothing here.
		if(LordeTec.GlobalGameData.Instant.matchType == LordeTec.MatchType.Exercise)
			GeneralUtils.GameStart(false, false);
	}

	/// <summary>
	/// Branches on the serial in the response: the local player gets the replay success state,
	/// while anyone else is shown as the opponent asking for a replay, along with its text bubble.
	/// </summary>
	public void Lobby_rs_pvp_reentry(rs_pvp_reentry Protocol) {
		// Show reentry status
		if(MonoSingleton<LordeTec.NetData>.Instant.isMySerialID(Protocol.userSerial))
			UIControllerManager.Instant.Matching1v1Controller.OnClickReplayMatching1v1Success();
		else
		{
            UIControllerManager.Instant.Matching1v1Controller.OpponentReplay();
            UIControllerManager.Instant.Matching1v1Controller.ShowOpponentReplayText(true);
        }
	}

	public void Lobby_rs_pvp_closed(rs_pvp_closed Protocol) {
		UIControllerManager.Instant.Matching1v1Controller.OpponentLeft();
        // The replay bubble is hidden only if it is currently active, so a close that comes after
        // a replay request also clears that prompt.
        if (UIControllerManager.Instant.MyMatchCardVP.ReplayTextBubbleGO.activeSelf)
            UIControllerManager.Instant.Matching1v1Controller.ShowOpponentReplayText(false);
    }

	/// <summary>
	/// One-versus-one and AllIn both show the found state; Tournament and every other type leave
	/// the UI as it is.
	/// </summary>
	public void Lobby_rs_pvp_match_info(rs_pvp_match_info Protocol) {
		if (LordeTec.GlobalGameData.Instant.matchType == LordeTec.MatchType.OneVSOne || LordeTec.GlobalGameData.Instant.matchType == LordeTec.MatchType.AllIn)
			UIModelManager.Matching1v1.MatchFound();
		else if(LordeTec.GlobalGameData.Instant.matchType == LordeTec.MatchType.Tournament) {
			// N/A
        }
	}

	/// <summary>
	/// Same branching as Lobby_rs_pvp_match_info, so both response variants lead to the same UI.
	/// </summary>
	public void Lobby_rs_pvp_match_info_b(rs_pvp_match_info_b Protocol) {
		if(LordeTec.GlobalGameData.Instant.matchType == LordeTec.MatchType.OneVSOne || LordeTec.GlobalGameData.Instant.matchType == LordeTec.MatchType.AllIn)
			UIModelManager.Matching1v1.MatchFound();
		else if(LordeTec.GlobalGameData.Instant.matchType == LordeTec.MatchType.Tournament) {
			// N/A
		}
	}

	public void Lobby_rs_group_match_user_count(rs_group_match_user_count Protocol) {
		// Tournament loading screen, display number of connected users
		if(MatchingRaceUI.Instant.isActive)
			MatchingRaceUI.Instant.UpdateLoadingScreen();
	}

	public void Lobby_rs_group_match_user_info(rs_group_match_user_info Protocol) {

		// Zero means not a geo match; SendPvpReady then sends at once without yielding, because
		// StartCoroutine runs a coroutine up to its first yield immediately.
		float ready_wait_time = 0.0f;
		if (LordeTec.GlobalGameData.Instant.isGeoMatch) {
			if(LordeTec.GlobalGameData.Instant.matchType == LordeTec.MatchType.OneVSOne || LordeTec.GlobalGameData.Instant.matchType == LordeTec.MatchType.AllIn)
				UIModelManager.Matching1v1.MatchShowPartner();
			ready_wait_time = GEOMATCH_READY_WAIT_TIME;
		}

		// Tournament loading screen, start tournament
		if(MatchingRaceUI.Instant.isActive) {
			// The ready request depends on the tournament loading screen: if MatchingRaceUI is
			// inactive, nothing is sent from here, even in a geo match.
			MatchingRaceUI.Instant.StartTournament();
			StartCoroutine(SendPvpReady(ready_wait_time));
		}
	}

	public void Lobby_rs_tournament_match_info(rs_tournament_match_info Protocol) {
	}

	/// <summary>
	/// The flag is set before waiting so that a call to SendPvpReadyPacket during the wait can
	/// cancel this send. Example: with a 5 s geo delay, a direct send at 2 s clears the flag, the
	/// check at 5 s fails, and only one request goes out.
	/// </summary>
	IEnumerator SendPvpReady(float delay) {
		if (delay > 0.0f) {
			_pvpreadypacketsending = true;
			yield return new WaitForSeconds(delay);
		} else {
			_pvpreadypacketsending = true;
		}

		if (_pvpreadypacketsending) {
			SendPvpReadyPacket ();
		}
	}

	/// <summary>
	/// Clears the pending flag before sending, so any SendPvpReady still waiting will skip its own
	/// send.
	/// </summary>
	public void SendPvpReadyPacket() {
		_pvpreadypacketsending = false;
		// Send Message
		MonoSingleton<LordeTec.NetworkSession>.Instant.On_rq_pvp_ready();

	}

	public void Lobby_rs_tournament_result(rs_tournament_result Protocol) {
	}

	/// <summary>
	/// Raised by rs_invite_friend_serial; the null check skips the call when nobody has subscribed.
	/// </summary>
	public event LobbyScene._AddFriendSuccess AddFriendSuccess;
	public void Lobby_rs_invite_friend_serial(rs_invite_friend_serial Protocol) {
		if(AddFriendSuccess != null)
			AddFriendSuccess();
	}

	public void Lobby_rs_friend_invited(rs_friend_invited Protocol) {
		// Passes the inviter's serial and nickname straight from the response to the friend popup.
		FriendPopupMenu.Instant.OpenFriendAddNotification(Protocol.userSerial, Protocol.nickname);
	}

	/// <summary>
	/// Friend removal and the two PvP invite responses are passed whole to ReferenceManager; this
	/// scene adds no logic of its own for them.
	/// </summary>
	public void Lobby_rs_remove_friend(rs_remove_friend Protocol) {
		ReferenceManager.ReceivedDeleteFriendData(Protocol);
	}

	public void Lobby_rs_pvp_invite(rs_pvp_invite Protocol) {
		ReferenceManager.ReceivedFriendPvPInviteData(Protocol);
	}

	public void Lobby_rs_pvp_invited(rs_pvp_invited Protocol) {
		ReferenceManager.ReceivedFriendPvPInvitedData(Protocol);
	}

	public void Lobby_rs_pvp_accept(rs_pvp_accept Protocol) {
	}

	public void Lobby_rs_purchase_item(rs_purchase_item Protocol) {
		int ShopIndex = Protocol.shopIndex;
		// Only one shop index is handled, and purchases of any other index do nothing here. The
		// logged value is that entry's payment cost from the shop table, sent to both Flurry and
		// Firebase under the same event name and label.
		switch (ShopIndex) {
		case 100500:
			FlurryEvent.SendFlurryEvent(LOBBY.Transcend.EventName, LOBBY.Transcend.Name.Transcend_Buy.ToString(), 
				LordeTec.TableUtil.shopTable(100500).shop_PaymentCost.ToString());
			ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(
				LOBBY.Transcend.EventName,
				LOBBY.Transcend.Name.Transcend_Buy.ToString(), 
				LordeTec.TableUtil.shopTable(100500).shop_PaymentCost.ToString()); 
			break;
		}
	}

	/// <summary>
	/// Raised by rs_message_pack_load, with the same null guard as AddFriendSuccess.
	/// </summary>
	public event LobbyScene._ChatPackLoad ChatPackLoad;
	public void Lobby_rs_message_pack_load(rs_message_pack_load Protocol) {
		if(ChatPackLoad != null)
			ChatPackLoad();
	}

	public void Lobby_rs_cue_load(rs_cue_load Protocol) {
		ReferenceManager.ReceivedCueData();
	}

	public void Lobby_rs_cue_change(rs_cue_change Protocol) {
        // Logs the changed cue serial to the Unity console; the serial is not passed on to
        // ReferenceManager.
        Debug.Log("Lobby_rs_cue_change");
        Debug.Log(Protocol.cueSerial);
		ReferenceManager.ReceivedCueChangeData();
	}

	public void Lobby_rs_table_load(rs_billiard_table_load Protocol) {
		ReferenceManager.ReceivedTableData();
	}

	public void Lobby_rs_table_change(rs_billiard_table_change Protocol) {
		ReferenceManager.ReceivedTableChangeData();
	}

	public void Lobby_rs_user_update(rs_user_update Protocol) {
		GlobalProfileInfo.Instant.UpdateUserInfo();
	}

	public void Lobby_rs_option(rs_option Protocol) {
	}

	/// <summary>
	/// The same response serves both the local player and other users, and the serial decides which
	/// ReferenceManager path is taken.
	/// </summary>
	public void Lobby_rs_user_info(rs_user_info Protocol) {
		if(MonoSingleton<LordeTec.NetData>.Instant.isMySerialID(Protocol.userSerial))
			ReferenceManager.ReceivedMyData();
		else
			ReferenceManager.ReceivedOtherUserData();
	}

	/// <summary>
	/// Buffer shared by rs_post_list and rs_post_list_end: list packets only append to it, and the
	/// end packet hands it over and clears it, so entries from several list packets form one batch.
	/// </summary>
	List<PostDatas> PostData = new List<PostDatas>();
	public void Lobby_rs_post_list(rs_post_list Protocol) {
		// The response holds parallel lists indexed alike; the count of postSerial drives the
		// loop, so every other list must have at least as many entries.
		for(int i = 0; i < Protocol.postSerial.Count; i++)  {
			PostDatas pd = new PostDatas();
			pd.PostSerial = Protocol.postSerial[i];
			pd.FromSerial = Protocol.fromSerial[i];
			pd.FromNickname = Protocol.fromNickName[i];
			pd.FromProfileImageUrl = Protocol.fromProfile[i];
			pd.Message = Protocol.message[i];
			// Only the first byte of the grade's byte form is kept; on a little-endian device
			// BitConverter puts the lowest-order byte first, so a grade of 3 gives 3 and a grade
			// of 259 also gives 3.
			byte [] bytes = System.BitConverter.GetBytes(Protocol.grade[i]);
			pd.Grade = bytes[0];
			pd.Lvl = Protocol.lv[i];
			pd.PostType = Protocol.postType[i];
			pd.ItemIndex = Protocol.itemIndex[i];
			pd.ItemAmount = Protocol.itemParam1[i];
			pd.RemainTime = Protocol.remainTime[i];
			pd.fromProfileBorder = Protocol.fromProfileBorder[i];		// [AOS-442] : 프로필 테두리 기능
			pd.fromAvatar = Protocol.fromAvatar[i];						// [AOS-442] : 프로필 테두리 기능
			// GachaTypeIsCharacter is set only for posts parsed as gacha; for other post types it
			// is not assigned here.
			if(ReceivePostMenuModel.PostItemParase(pd.PostType, pd.ItemIndex) == ReceivePostMenuModel.ReceiveItemType.GACHA)
				pd.GachaTypeIsCharacter = (LordeTec.TableUtil.shopTable(pd.ItemIndex).shop_Group == LordeTec.BS_DATA.ESHOP_SHOP_GROUP.CHARACTER);

			PostData.Add(pd);
		}
	}

	public void Lobby_rs_post_list_end(rs_post_list_end Protocol) {

		ReferenceManager.ReceivedPostData(PostData);
		// PostCount comes from the batch size before the buffer is cleared; clearing first would
		// store zero.
		MonoSingleton<LordeTec.NetData>.Instant.PostCount = PostData.Count;
		PostData.Clear();

	}

	public void Lobby_rs_read_post(rs_read_post Protocol) {
		UIModelManager.ReceivePostMenu.ReceiveReadPostData(Protocol);
	}

	public void Lobby_rs_read_post_list(rs_read_post_list Protocol) {
		UIModelManager.ReceivePostMenu.ReceiveReadPostDatas(Protocol);
	}

	public void Lobby_rs_send_post(rs_send_post Protocol) {
		UIModelManager.SendPostMenu.UpdatePresentData(Protocol.presentFriendCount);
		ReferenceManager.ReceivedSendPostSuccess();
	}

	public void Lobby_rs_send_post_all(rs_send_post_all Protocol) {
		for(int i = 0; i < Protocol.toUserSerial.Count; i++) {
			// Each recipient is matched to the local friend list by serial, and its new elapsed
			// present time is written at that position, reading toUserSerial and elapsePresentTime
			// in parallel.
			int index = MonoSingleton<LordeTec.NetData>.Instant.KAppFriends.userSerial.IndexOf(Protocol.toUserSerial[i]);
			MonoSingleton<LordeTec.NetData>.Instant.KAppFriends.elapsePresentTime[index] = Protocol.elapsePresentTime[i];
		}
		// The send-all refresh runs only after every recipient's time has been written.
		UIModelManager.SendPostMenu.SendAllPost();
	}

	public void Lobby_rs_post_count(rs_post_count Protocol) {
		// Overwrites the count set at the end of a post list, so whichever of the two responses
		// arrives last decides PostCount.
		MonoSingleton<LordeTec.NetData>.Instant.PostCount = Protocol.postCount;
	}

	public void Lobby_rs_error(rs_error Protocol) {
		// Runs for every error before the switch, so a code with no case still closes the loading
		// screen and shows nothing else.
		MonoSingleton<PopupManager>.Instant.HideLoadingScreen();

		switch (Protocol.cmd) {
		// 글로벌 랭킹 조회 여러명이 하는바람에 에러 났을때
		case 29:
			MonoSingleton<PopupManager>.Instant.AddMsgBoxOk(null, Localization.Get ("22020127"), GeneralUtils.OK, false, false);
			break;

		// 지난 주 글로벌 랭킹 없을시
		case 37:
			MonoSingleton<PopupManager>.Instant.AddMsgBoxOk((EventDelegate.Callback)ReferenceManager.HideLastWeekRankPopup, Localization.Get ("22020128"), GeneralUtils.OK, true, true);
			break;

		// Sit Out 타임 초과 (4:10)
		case 24:
			if(UIControllerManager.Instant.Matching1v1Controller.isActive)
				UIControllerManager.Instant.Matching1v1Controller.OnClickReplayMatching1v1Fail();
			break;

		// Sit Out 금액 없음 (3:30)
		case 2:
			if(UIControllerManager.Instant.Matching1v1Controller.isActive)
				UIControllerManager.Instant.Matching1v1Controller.OnClickReplayMatching1v1NoMoney();
			break;

		case 65:
			// No longer error code, request item sale data again
			MonoSingleton<LordeTec.NetworkSession>.Instant.On_rq_item_sale_data();
			MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22020129"));
			break;
		// 친구초대 횟수 초과 
		case 57 :
			MonoSingleton<PopupManager>.Instant.AddToastMsg (null, Localization.Get("22000316"));
			break;
		// 한파 나갔을때
		case (int)LordeTec.Global_Def.CODE_RESULT.FAIL_MATCH_CANCEL:
			MonoSingleton<PopupManager>.Instant.HideLoadingScreen();
			MonoSingleton<PopupManager>.Instant.AddToastMsg (null, Localization.Get("22000370"));
			break;

		// 대기 하는 동안 다른 한파 들어온 경우
		case (int)LordeTec.Global_Def.CODE_RESULT.FAIL_GMATCH_NOW_STARTED:
			MonoSingleton<PopupManager>.Instant.HideLoadingScreen();
			MonoSingleton<PopupManager>.Instant.AddToastMsg (null, Localization.Get("22000369"));
			break;
		// 일정 시간이 넘도록 매치가 성사되지 않은 경우
		case (int)LordeTec.Global_Def.CODE_RESULT.FAIL_GMATCH_TIME_OVER:
			MonoSingleton<PopupManager>.Instant.HideLoadingScreen();
			MonoSingleton<PopupManager>.Instant.AddToastMsg (null, Localization.Get("22000368"));
			break;
		}
	}

	public void Lobby_rs_time_event(rs_time_event Protocol) {
	}
}
