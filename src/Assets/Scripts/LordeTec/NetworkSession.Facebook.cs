/*
 * Sends and receives the session's Facebook-related packets and runs a periodic memory check. Each
 * request method fills a request object, serializes it with ProcessPacket into a new MDPacket,
 * hands it to networkSocket.Send and then logs. Each response method deserializes the incoming
 * MDPacket, logs a few fields and forwards the object through Event. The memory check is a
 * coroutine started in Awake and stopped in OnDestroy. isMemoryCheckLoop both prevents a second
 * start and ends the loop; a failed CRC check sends a packet and raises MemoryHackDetectEvent.
 */
using System;
using System.Collections;
using UnityEngine;

namespace LordeTec
{
	public sealed partial class NetworkSession : MonoSingleton<NetworkSession>, NetworkSocketManager
	{
		/// <summary>
		/// Sets no request fields, so the packet holds only what ProcessPacket writes for this
		/// type.
		/// </summary>
		public void On_rq_inapp_purchase_info()
		{
			rq_inapp_purchase_info rq_inapp_purchase_info = new rq_inapp_purchase_info();
			MDPacket packet = new MDPacket();
			rq_inapp_purchase_info.ProcessPacket(packet);
			if (this.networkSocket.Send(packet))
			{
			}
			LogFile.Write(string.Format("Send Packet : RQ_INAPP_PURCHASE_INFO", new object[0]));
		}

		public void On_rs_inapp_purchase_info(MDPacket Packet)
		{
			rs_inapp_purchase_info rs_inapp_purchase_info = new rs_inapp_purchase_info();
			rs_inapp_purchase_info.ProcessPacket(Packet);
			LogFile.Write(string.Format("Receive Packet : RS_INAPP_PURCHASE_INFO", new object[0]));
			this.Event.Call_rs_inapp_purchase_info(rs_inapp_purchase_info);
		}

		/// <summary>
		/// Builds the request from FacebookPlatform.MyInfo, so that info must be filled before this
		/// is called; the log line leaves the access token out.
		/// </summary>
		public void RQ_FACEBOOK_VERIFY()
		{
			rq_facebook_verify rq_facebook_verify = new rq_facebook_verify();
			LogFile.Write(string.Format("Send Packet : RQ_FACEBOOK_VERIFY :\n{0}\n{1}\n{2}\n{3}", new object[]
			{
				"(hidden)",
				MonoSingleton<FacebookPlatform>.Instant.MyInfo.userId,
				MonoSingleton<FacebookPlatform>.Instant.MyInfo.nickName,
				MonoSingleton<FacebookPlatform>.Instant.MyInfo.profileURL
			}));
			rq_facebook_verify.accessToken = MonoSingleton<FacebookPlatform>.Instant.MyInfo.accessToken;
			// long.Parse throws if userId is null or not a plain integer (for example "abc"), and
			// then no packet is built or sent.
			rq_facebook_verify.userID = long.Parse(MonoSingleton<FacebookPlatform>.Instant.MyInfo.userId);
			// Only the profile URL is passed through AESEncrypt256; the token and the user ID go
			// into the request as they are.
			rq_facebook_verify.profileURL = AESENC.AES.AESEncrypt256(MonoSingleton<FacebookPlatform>.Instant.MyInfo.profileURL, null);
			MDPacket packet = new MDPacket();
			rq_facebook_verify.ProcessPacket(packet);
			if (this.networkSocket.Send(packet))
			{
			}
			LogFile.Write(string.Format("Send Packet : RQ_FACEBOOK_VERIFY OK", new object[0]));
		}

		/// <summary>
		/// Logs result and accountExist before passing the whole response to listeners.
		/// </summary>
		public void RS_FACEBOOK_VERIFY(MDPacket Packet)
		{
			rs_facebook_verify rs_facebook_verify = new rs_facebook_verify();
			rs_facebook_verify.ProcessPacket(Packet);
			LogFile.Write(string.Format("Received Packet : RS_FACEBOOK_VERIFY : {0}, {1}", rs_facebook_verify.result, rs_facebook_verify.accountExist));
			this.Event.Call_rs_facebook_verify(rs_facebook_verify);
		}

		/// <summary>
		/// reLogin is fixed at 0 here. The OS value is cast to sbyte to fit the packet field, and
		/// the device model and version come from PlayerSetting.
		/// </summary>
		public void RQ_FACEBOOK_LOGIN()
		{
			rq_facebook_login rq_facebook_login = new rq_facebook_login();
			rq_facebook_login.reLogin = 0;
			rq_facebook_login.OSType = (sbyte)ScriptSingleton<PlayerSetting>.Instant.OperatingSystem;
			rq_facebook_login.deviceModel = ScriptSingleton<PlayerSetting>.Instant.GetDeviceModel();
			rq_facebook_login.clientMajorVer = ScriptSingleton<PlayerSetting>.Instant.MajorVersion;
			rq_facebook_login.clientMinorVer = ScriptSingleton<PlayerSetting>.Instant.MinorVersion;
			MDPacket packet = new MDPacket();
			rq_facebook_login.ProcessPacket(packet);
			if (this.networkSocket.Send(packet))
			{
			}
			LogFile.Write("Send Packet : RQ_FACEBOOK_LOGIN");
		}

		public void RQ_SET_FACEBOOK_ACCOUNT()
		{
			rq_set_facebook_account rq_set_facebook_account = new rq_set_facebook_account();
			MDPacket packet = new MDPacket();
			rq_set_facebook_account.ProcessPacket(packet);
			if (this.networkSocket.Send(packet))
			{
			}
			LogFile.Write("Send Packet : RQ_SET_FACEBOOK_ACCOUNT");
		}

		public void RS_SET_FACEBOOK_ACCOUNT(MDPacket Packet)
		{
			rs_set_facebook_account rs_set_facebook_account = new rs_set_facebook_account();
			rs_set_facebook_account.ProcessPacket(Packet);
			LogFile.Write(string.Format("Received Packet : RS_SET_FACEBOOK_ACCOUNT : {0}", rs_set_facebook_account.result));
			this.Event.Call_rs_set_facebook_account(rs_set_facebook_account);
		}

		public void RQ_LOGOUT_FACEBOOK_ACCOUNT()
		{
			rq_logout_facebook_account rq_logout_facebook_account = new rq_logout_facebook_account();
			MDPacket packet = new MDPacket();
			rq_logout_facebook_account.ProcessPacket(packet);
			if (this.networkSocket.Send(packet))
			{
			}
			LogFile.Write("Send Packet : RQ_LOGOUT_FACEBOOK_ACCOUNT");
		}

		public void RS_LOGOUT_FACEBOOK_ACCOUNT(MDPacket Packet)
		{
			rs_logout_facebook_account rs_logout_facebook_account = new rs_logout_facebook_account();
			rs_logout_facebook_account.ProcessPacket(Packet);
			LogFile.Write(string.Format("Received Packet : RS_LOGOUT_FACEBOOK_ACCOUNT : {0}", rs_logout_facebook_account.result));
			this.Event.Call_rs_logout_facebook_account(rs_logout_facebook_account);
		}

		/// <summary>
		/// pageIndex and userIDList are copied into the request unchanged, so the list format is
		/// whatever the caller builds.
		/// </summary>
		public void RQ_FACEBOOK_FRIEND_LIST(int pageIndex, string userIDList)
		{
			rq_facebook_friend_list rq_facebook_friend_list = new rq_facebook_friend_list();
			rq_facebook_friend_list.pageIndex = pageIndex;
			rq_facebook_friend_list.userIDList = userIDList;
			MDPacket packet = new MDPacket();
			rq_facebook_friend_list.ProcessPacket(packet);
			if (this.networkSocket.Send(packet))
			{
			}
			LogFile.Write(string.Format("Send Packet : RQ_FACEBOOK_FRIEND_LIST\n{0}\n{1}", pageIndex, userIDList));
		}

		/// <summary>
		/// The log shows the page index and how many user serials arrived.
		/// </summary>
		public void RS_FACEBOOK_FRIEND_LIST(MDPacket Packet)
		{
			rs_facebook_friend_list rs_facebook_friend_list = new rs_facebook_friend_list();
			rs_facebook_friend_list.ProcessPacket(Packet);
			LogFile.Write(string.Format("Received Packet : RS_FACEBOOK_FRIEND_LIST : {0}, {1}", rs_facebook_friend_list.pageIndex, rs_facebook_friend_list.userSerial.Count));
			this.Event.Call_rs_facebook_friend_list(rs_facebook_friend_list);
		}

		/// <summary>
		/// noUpdate is sent as the caller gives it and is echoed in the log.
		/// </summary>
		public void RQ_FACEBOOK_FRIEND_LIST_END(int noUpdate)
		{
			rq_facebook_friend_list_end rq_facebook_friend_list_end = new rq_facebook_friend_list_end();
			rq_facebook_friend_list_end.noUpdate = noUpdate;
			MDPacket packet = new MDPacket();
			rq_facebook_friend_list_end.ProcessPacket(packet);
			if (this.networkSocket.Send(packet))
			{
			}
			LogFile.Write(string.Format("Send Packet : RQ_FACEBOOK_FRIEND_LIST_END: {0}", noUpdate));
		}

		public void RS_FACEBOOK_FRIEND_LIST_END(MDPacket Packet)
		{
			rs_facebook_friend_list_end rs_facebook_friend_list_end = new rs_facebook_friend_list_end();
			rs_facebook_friend_list_end.ProcessPacket(Packet);
			LogFile.Write(string.Format("Received Packet : RS_FACEBOOK_FRIEND_LIST_END " + rs_facebook_friend_list_end.inviteFacebookFriendCount, new object[0]));
			// The count is stored on FacebookPlatform before the event is raised, so listeners
			// that read FacebookInviteCount see the new value.
			MonoSingleton<FacebookPlatform>.Instant.FacebookInviteCount = rs_facebook_friend_list_end.inviteFacebookFriendCount;
			this.Event.Call_rs_facebook_friend_list_end(rs_facebook_friend_list_end);
		}

		public void RQ_INVITE_FACEBOOK_FRIEND(long inviteFacebookID)
		{
			rq_invite_facebook_friend rq_invite_facebook_friend = new rq_invite_facebook_friend();
			rq_invite_facebook_friend.invitedFriendFacebookID = inviteFacebookID;
			MDPacket packet = new MDPacket();
			rq_invite_facebook_friend.ProcessPacket(packet);
			if (this.networkSocket.Send(packet))
			{
			}
			LogFile.Write(string.Format("Send Packet : RQ_INVITE_FACEBOOK_FRIEND : {0}", inviteFacebookID));
		}

		public void RS_INVITE_FACEBOOK_FRIEND(MDPacket Packet)
		{
			rs_invite_facebook_friend rs_invite_facebook_friend = new rs_invite_facebook_friend();
			rs_invite_facebook_friend.ProcessPacket(Packet);
			LogFile.Write(string.Format("Received Packet : RS_INVITE_FACEBOOK_FRIEND : {0}, {1}", rs_invite_facebook_friend.result, rs_invite_facebook_friend.inviteFacebookFriendCount));
			this.Event.Call_rs_invite_facebook_friend(rs_invite_facebook_friend);
		}

		/// <summary>
		/// Raised by DetectMemoryModified with the same value that it sends to the server.
		/// </summary>
		public event NetworkSession.MemoryHackDetectDelegate MemoryHackDetectEvent;

		private void MemoryCheckStart()
		{
			// Guards against starting a second copy of the coroutine when this method is called
			// again.
			if (!this.isMemoryCheckLoop)
			{
				// The flag must be set before StartCoroutine, because Unity runs the coroutine
				// body up to its first yield inside that call. If the flag were still false, the
				// while test would fail and the loop would end at once.
				this.isMemoryCheckLoop = true;
				base.StartCoroutine("MemoryCheckLoop");
			}
		}

		private void MemoryCheckStop()
		{
			if (this.isMemoryCheckLoop)
			{
				// Stopping by name matches the string overload used to start it. Clearing the flag
				// afterwards lets a later MemoryCheckStart run again.
				base.StopCoroutine("MemoryCheckLoop");
				this.isMemoryCheckLoop = false;
			}
		}

		private IEnumerator MemoryCheckLoop()
		{
			// Each pass restarts memoryTimer, waits MemoryCheckTime seconds and then checks the
			// CRC. With a value of 5, for example, the first check comes 5 s after start and then
			// every 5 s after that.
			while (this.isMemoryCheckLoop)
			{
				this.memoryTimer.Start();
				yield return new WaitForSeconds(this.MemoryCheckTime);
				float time = this.memoryTimer.GetTime();
				if (time > 0f)
				{
				}
				// A true result from CheckCRC counts as a detection and is reported with the value
				// 10.
				if (MemoryChecker.Instant.CheckCRC())
				{
					this.DetectMemoryModified(10);
				}
			}
			yield break;
		}

		/// <summary>
		/// Notifies the server first through On_rq_memory_hack and then local subscribers. The null
		/// check skips the raise when no one has subscribed.
		/// </summary>
		public void DetectMemoryModified(int value)
		{
			this.On_rq_memory_hack(value);
			if (this.MemoryHackDetectEvent != null)
			{
				this.MemoryHackDetectEvent(value);
			}
		}

		/// <summary>
		/// Runs when Unity creates the component. The memory check starts here, so the first CRC
		/// check happens one MemoryCheckTime after Awake.
		/// </summary>
		private void Awake()
		{
			LogFile.Register(this);
			LogFile.SetConsoleView(this, true);
			this.MemoryCheckStart();
			this.Ready();
		}

		/// <summary>
		/// Undoes the LogFile registration from Awake and clears isMemoryCheckLoop through
		/// MemoryCheckStop.
		/// </summary>
		private void OnDestroy()
		{
			LogFile.Unregister(this);
			this.MemoryCheckStop();
		}
	}
}
