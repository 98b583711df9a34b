/*
 * Wraps an MDSocket in a MonoBehaviour and defers handling of received packets to Update. The
 * socket's packet callback only fills m_MDPacketQueue; Update drains that queue and looks up a
 * handler by command through MDPacketHandler. Update also sends a keep-alive request every
 * AliveUpdateTime seconds while connected, and disconnects when no handled packet has arrived for
 * TimeOutTime seconds. Socket connect and disconnect events update IsConnected, start or stop both
 * timers, and are passed on to the NetworkSocketManager given to Connect. A table built by
 * reflection from PROTOCOL supplies names and skip flags for the per-request timeout bookkeeping
 * in StartTimeOut and EndTimeOut.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using UnityEngine;
using LordeTec;
using System.Reflection;
using System.Linq;



public sealed class ClientSocket : MonoBehaviour, NetworkSocket 
{
	private MDSocket m_Socket = null;
	public MDPacketHandler PacketHandler
	{
		get 
		{
			return m_PacketHandler;
		}
	}

	public bool IsConnected { get; private set; }
	
	private MDPacketQueue m_MDPacketQueue = new MDPacketQueue();
	private MDPacketHandler m_PacketHandler = new MDPacketHandler();

	/// <summary>
	/// Runs from ConnectedEvent until DisconnectedEvent; each expiry sends one alive request and
	/// restarts the timer.
	/// </summary>
	SimpleTimer aliveUpdateTimer = new SimpleTimer();
    readonly int TimeOutCount = 5;
    
    static float TimeOutTime = 20f;

    /// <summary>
    /// A reply with this command settles the oldest pending request in EndTimeOut, whatever reply
    /// that request expected.
    /// </summary>
    const short ClubForceMoveProtocolID = -27135;

    SimpleTimer timeOutTimer = new SimpleTimer();
    int timeOutCount = 0;

    List<TimeOutPacketInfo> timeOutPacketList = new List<TimeOutPacketInfo>();
    /// <summary>
    /// Holds an entry for every public static field of PROTOCOL, not only the unpaired ones; notUse
    /// marks the entries that StartTimeOut skips.
    /// </summary>
    Dictionary<short, ProtocolInfo> unpairProtocolIdDict = new Dictionary<short, ProtocolInfo>();
    private struct ProtocolInfo
    {
        public short id;
        public string name;
        public bool notUse;

        public ProtocolInfo(short id, string name, bool notUse)
        { this.id = id; this.name = name; this.notUse = notUse; }
    }
	
    /// <summary>
    /// Like TimeOutTime, this is static, so OnEnterGame and OnLeaveGame change the timing for every
    /// instance. Inside a game the values are 5 s alive and 10 s timeout; outside they are 10 s and
    /// 20 s. Before either call, they are 7 s and 20 s.
    /// </summary>
    public static float AliveUpdateTime = 7f;

    private NetworkSocketManager manager = null;

	public static bool timeOutTestFlag = false;

	public void Disconnect()
	{
		if(m_Socket != null)
		{
			m_Socket.Disconnect();
		}
	}
	
	public void Connect(NetworkSocketManager manager, string ip, short port)
	{
		this.manager = manager;
        m_Socket.Connect(ip, port);
	}
	
	/// <summary>
	/// With no socket, this returns true even though nothing is sent. While timeOutTestFlag is set,
	/// a connected send is skipped but still reports true, so no reply comes and the timeout path
	/// runs. False means the socket exists but is not connected.
	/// </summary>
	public bool Send(MDPacket packet)
	{
        if(m_Socket == null)
        {
            return true;
        }

        if (m_Socket.IsConnected())
        {
            if(!timeOutTestFlag){
                m_Socket.Send(packet.GetBuffer(), packet.Size);
            }
			return true;
        }

		return false;
	}
	
	void Awake()
	{
        // This must succeed for Connect to work, since Connect calls m_Socket without a null
        // check. The packet callback only enqueues; the handlers run later in Update.
        m_Socket = AssetObject.InsertComponent<MDSocket>(gameObject);

        if (m_Socket != null)
        {
			m_Socket.ConnectedEvent += ConnectedEvent;
			m_Socket.ConnectFailedEvent += ConnectFailedEvent;
			m_Socket.DisconnectedEvent += DisconnectedEvent;

			m_Socket.SendSuccessEvent += SendSuccessEvent;
			m_Socket.SendFailEvent += SendFailEvent;
			
			m_Socket.ReceiveFailEvent += ReceiveFailEvent;
			
			m_Socket.SetPacketCallback(m_MDPacketQueue.Enqueue);
		}

        ArrangementProtocolID();
	}
	
	void OnDestroy()
	{
        // Handlers are removed before the disconnect below, so that disconnect cannot reach this
        // component or the manager through DisconnectedEvent.
        if (m_Socket != null)
        {
            m_Socket.ConnectedEvent -= ConnectedEvent;
            m_Socket.ConnectFailedEvent -= ConnectFailedEvent;
            m_Socket.DisconnectedEvent -= DisconnectedEvent;

            m_Socket.SendSuccessEvent -= SendSuccessEvent;
            m_Socket.SendFailEvent -= SendFailEvent;

            m_Socket.ReceiveFailEvent -= ReceiveFailEvent;
        }

		if(m_Socket != null && m_Socket.IsConnected())
		{
			m_Socket.Disconnect();
			m_Socket.Close();
		}
	}

	void Update()
	{
        // Handlers run here in arrival order. Only packets with a registered handler restart the
        // timeout timer; a packet whose command has no handler is dropped and does not count as
        // activity.
        while (!m_MDPacketQueue.Empty)
        {
            MDPacket packet = m_MDPacketQueue.Dequeue();
            MDProtocol Protocol = new MDProtocol(packet.GetBuffer());
            MDPacketHandler.ProtocolFunc function = m_PacketHandler.GetFunction(Protocol.Cmd);
            if (function != null)
            {
                Simple_ResetTimeOut();
                function(packet);
            }
        }

        if (aliveUpdateTimer.isPlaying && aliveUpdateTimer.IsExpired(AliveUpdateTime))
		{
			MonoSingleton<NetworkSession>.Instant.On_rq_alive();
			aliveUpdateTimer.Start();
		}

        Simple_PacketTimeOutUpdate();
	}

    public static void OnEnterGame()
    {
        AliveUpdateTime = 5f;
        TimeOutTime = 10f;
    }

    public static void OnLeaveGame()
    {
		AliveUpdateTime = 10f;
		TimeOutTime = 20f;
	}

	void CloseEvent()
	{
		
	}
	
	void DisconnectedEvent()
	{
		// Stops the alive timer and clears pending timeouts, which also hides the loading screen,
		// before notifying the manager.
		IsConnected = false;
        aliveUpdateTimer.Stop();

        ClearTimeOut();

        if (manager != null)
        {
			manager.Disconnected();
        }
	}

	void DisconnectingEvent()
	{
	}

	void ConnectFailedEvent()
	{
        if(manager != null)
		{
			manager.Connected(false);
		}
	}
	
	void ConnectedEvent()
	{
		IsConnected = true;
        if (manager != null)
        {
			manager.Connected(true);
		}
        aliveUpdateTimer.Start();
        Simple_ResetTimeOut();
	}

	void ConnectingEvent()
	{
	}
	
	void SendSuccessEvent()
	{
	}
	
	void SendFailEvent()
	{
		Disconnect();
	}

	void ReceiveFailEvent()
	{
	}

    void CallBackDisconnect()
    {
		Application.Quit ();
    }

	#region PassiveManagementProtocol
	
	List<string> CreatePassiveManagementProtocolList()
	{
		List<string> returnList = null;
		
		List<string> tmpList = new List<string>()
		{
			"RQ_UID_LOGIN",
			"RQ_KAKAO_LOGIN",
			"RQ_FACEBOOK_LOGIN",
			"RQ_CONFIRM_INAPP_IOS",
			"RQ_CONFIRM_INAPP_GOOGLE_PROMOTION",
			"RQ_PURCHASE_ITEM_AMOUNT"
		};
		
		returnList = tmpList;
		
		return returnList;
	}
	#endregion

	List<string> CreateNotUseProtocolList()
	{
		List<string> returnList = null;
		
		List<string> tmpList = new List<string>()
		{
			"MISSION",
			"PVP",
			"RQ_FACEBOOK_FRIEND_LIST",
			"RQ_OPTION",
			"RQ_REGISTER_PUSH",
			"RQ_UNREGISTER_PUSH",
			"RQ_STAGE_LIST",
			"RQ_GUILD_CHAT_LIST",
		};
		
		returnList = tmpList;
		
		return returnList;
	}

    void ArrangementProtocolID()
    {
        Type type = typeof(PROTOCOL); 
        // Reads every public static field of PROTOCOL. Each value is cast to short, so every such
        // field must hold a boxed short or the cast throws InvalidCastException. Two fields with
        // the same value make Dictionary.Add throw.
        FieldInfo[] fieldInfoList = type.GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
        List<FieldInfo> list = new List<FieldInfo>(fieldInfoList);

		var passiveManagementProtocolList = CreatePassiveManagementProtocolList();
        var notUseProtocolList = CreateNotUseProtocolList();

        for (int i = 0; i < list.Count; i++)
        {
            bool isUnpair = false;
            string orginalName = list[i].Name;
            short id = (short)list[i].GetValue(orginalName);
            // An RQ_ name counts as paired when a field with RS_ in its place exists. A name
            // without RQ_ is left unchanged by Replace and finds itself, so it also counts as
            // paired. The passive list then forces its login and purchase names to paired, even
            // without an RS_ partner.
            string reverseName = orginalName.Replace("RQ_", "RS_");

            var findProtocol = list.Find(f => f.Name.Equals(reverseName));
            isUnpair = findProtocol == null;

			// passive 관리하는 프로토콜에 들어있으면 짝 있는 길로 넣어줌.
			// 현재는 로그인 프로토콜이 여기 해당됨.
			if ( passiveManagementProtocolList.Contains (orginalName)) 
			{
				isUnpair = false;
			}

            // Paired names are still marked unpaired when they contain any not-use entry as a
            // substring, so every name containing MISSION or PVP is excluded from timeout
            // tracking, passive-list names included.
            if(!isUnpair)
            {
                isUnpair = notUseProtocolList.Find(f => orginalName.Contains(f)) != null;
            }

            unpairProtocolIdDict.Add(id, new ProtocolInfo(id, orginalName, isUnpair));
        }
    }


    string GetProtocolName(short id)
    {
        string result = string.Empty;

        // Unknown IDs give an empty string; the result is used only in log lines.
        if(unpairProtocolIdDict != null && unpairProtocolIdDict.ContainsKey(id))
        {
            result = unpairProtocolIdDict[id].name;
        }

        return result;
    }
	
	bool CheckReceiveID(short reserveID, short receiveID, out short resultID)
	{
		bool result = false;
		
		// ClubForceMoveProtocolID matches whatever receive ID is pending, so one such reply
		// satisfies the first entry checked.
		if (receiveID == reserveID)
		{
			resultID = reserveID;
			return true;
		}
		else if(receiveID == ClubForceMoveProtocolID)
        {
			resultID = ClubForceMoveProtocolID;
			return true;
        }

        resultID = 0;
		return result;
	}

    short GetReceiveID(short protocolID)
    {
        // The default reply ID is the request plus one, and the switch below overrides the listed
        // requests; the cast wraps, so 32767 gives -32768. Worked cases: -9158 becomes -9157 and
        // then -9156; -8957 becomes -8954; 28167 becomes 28171; -255 maps straight to 25607.
        short id = (short)(protocolID + 1);

        switch(protocolID)
        {
            case -255:
            case -238:
            case -231:
            case 25606:
                id = 25607;
                break;
            case 15370: id = 15369; break;
            case 28168: id = 28165; break;
            case 28172: id = 28165; break;
            case 15366: id = 15368; break;

            case -9158:
            case -9157:
            case -9115:
            case -9114:
            case -9109:
            case 25621:
                id++;
                break;
            case -8957:
                id += 2;
                break;
            case 28167:
            case 25613:
                id += 3;
                break;
        }

        return id;
    }


	void StartTimeOut(MDPacket Packet)
	{
        var Protocol = new MDProtocol(Packet.GetBuffer());
        // Requests marked notUse are not tracked. IDs missing from the table are still tracked,
        // using the default reply mapping.
        if (unpairProtocolIdDict.ContainsKey(Protocol.Cmd))
        {
            if(unpairProtocolIdDict[Protocol.Cmd].notUse)
            {
                return;
            }
        }

        var receiveID = GetReceiveID(Protocol.Cmd);
		// Each tracked send restarts the shared timer and resets the retry count, so the deadline
		// runs from the latest request rather than from the oldest one still pending.
		timeOutPacketList.Add(new TimeOutPacketInfo(receiveID, Packet));
		timeOutTimer.Start();
		timeOutCount = 0;
		LogFile.Write(string.Format("StartTimeout : Send({0}:{1}) Receive({2}:{3})", 
		                            Protocol.Cmd, GetProtocolName(Protocol.Cmd), receiveID, GetProtocolName(receiveID)));
		
		if(timeOutPacketList.Count > 1)
		{
			PrintRemainTimeOut();
		}
	}
	
	void EndTimeOut(short protocolID)
	{
		// Scans pending entries from the oldest and acts on the first match. A force-move reply
		// removes only index 0; any other reply removes every entry expecting that ID, so two
		// requests both waiting for 25607 are settled by one reply. The timer stops once nothing
		// is pending.
		if(timeOutPacketList.Count > 0)
		{
			for(int i=0; i < timeOutPacketList.Count; i++)
			{
				short resultID;
				
				if(CheckReceiveID(timeOutPacketList[i].receiveID, protocolID, out resultID))
				{
					if(resultID == ClubForceMoveProtocolID)
					{
						timeOutPacketList.RemoveAt(0);
					}
					else
					{
						timeOutPacketList.RemoveAll(f => f.receiveID == resultID);
					}
					
					if(timeOutPacketList.Count == 0)
					{
						timeOutTimer.Stop();
					}
					else
					{
						PrintRemainTimeOut();
					}
					
					break;
				}
			}
		}
	}
	
	void PrintRemainTimeOut()
	{
		LogFile.PushBuffer(string.Format("Remain TimeOutPacket Count : [{0}]\n", timeOutPacketList.Count));
		foreach(var item in timeOutPacketList)
		{
			LogFile.PushBuffer(string.Format("({0}:{1})\n", item, GetProtocolName(item.receiveID)));
		}
		LogFile.WriteBuffer();
	}

    /// <summary>
    /// Resets the retry count and the pending list; DisconnectedEvent runs this on every
    /// disconnect.
    /// </summary>
    public void ClearTimeOut()
	{
        timeOutCount = 0;
        timeOutTimer.Stop();
		timeOutPacketList.Clear();
		MonoSingleton<PopupManager>.Instant.HideLoadingScreen();
		LogFile.Write("Clear Time Out.");
	}

    void PacketTimeOutUpdate()
	{
        if (timeOutTimer.isPlaying && timeOutTimer.IsExpired(TimeOutTime))
		{
			timeOutTimer.Stop();
			
			// Allows TimeOutCount expirations before giving up. The count reaches 1 through 4 with
			// a restart each time, and the fifth expiry disconnects; inside a game that is roughly
			// 5 × 10 = 50 seconds without the pending list emptying.
			if(++timeOutCount < TimeOutCount)
			{
				timeOutTimer.Start();
				LogFile.Write("TimeOut." + timeOutCount);
			}
			else
			{
				LogFile.Write("TimeOut Count Over");
				PrintRemainTimeOut();
				
				// Both branches disconnect; the toast appears only when the socket was still
				// connected.
				if(IsConnected)
				{
					MonoSingleton<PopupManager>.Instant.AddToastMsg(null, "Wi-Fi 혹은 LTE 연결이 불안정합니다.");
					Disconnect();
				}
				else
				{
					Disconnect();
				}
			}
		}
	}

    public void Simple_PauseTimeOut(bool pause)
    {
        // Pausing stops the timer and stores the real time in startTime. Resuming starts the timer
        // again and logs how long the pause lasted, measured from that stored time.
        if (pause)
        {
            timeOutTimer.Stop();
            startTime = Time.realtimeSinceStartup;
        }
        else
        {
            timeOutTimer.Start();
            LogFile.Write("[PacketTimeOut] Pause Stop -> Start : " + (Time.realtimeSinceStartup - startTime).ToString() + "s");
            startTime = 0;
        }
    }

	float startTime = 0;

	void Simple_ResetTimeOut()
	{
		timeOutTimer.Start();
	}

    void Simple_PacketTimeOutUpdate()
    {
        // Unlike PacketTimeOutUpdate, this has no retries: the first expiry disconnects. This is
        // the check Update runs, so inside a game, 10 seconds without a handled packet ends the
        // connection.
        if (timeOutTimer.isPlaying && timeOutTimer.IsExpired(TimeOutTime))
        {
            LogFile.Write("TimeOut Count Over");
            timeOutTimer.Stop();

			if (IsConnected)
			{
				MonoSingleton<PopupManager>.Instant.AddToastMsg(null, "Wi-Fi 혹은 LTE 연결이 불안정합니다.");
				Disconnect();
			}
			else
			{
				Disconnect();
			}
        }
    }
	
	//----------------------------------------------------
	
	struct TimeOutPacketInfo
	{
		/// <summary>
		/// receiveID is the reply that EndTimeOut waits for. sendID is read back from the packet's
		/// own command, and the packet itself is kept in backupPacket.
		/// </summary>
		public short receiveID;
		public short sendID;
		public MDPacket backupPacket;
		
		public TimeOutPacketInfo(short receiveID, MDPacket backupPacket)
		{
			var Protocol = new MDProtocol(backupPacket.GetBuffer());
			this.receiveID = receiveID;
			this.sendID = Protocol.Cmd;
			this.backupPacket = backupPacket;
		}
	}
}
