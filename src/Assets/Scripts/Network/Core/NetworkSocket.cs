// The transport as NetworkSession sees it (ClientSocket), and the session as the transport reports to it.
public interface NetworkSocket
{
	MDPacketHandler PacketHandler { get; }

	bool IsConnected { get; }

	/// <summary>
	/// The port is a signed short, so values above 32767 do not fit.
	/// </summary>
	void Connect(NetworkSocketManager manager, string ip, short port);

	bool Send(MDPacket packet);

	void Disconnect();

	void ClearTimeOut();

	void Simple_PauseTimeOut(bool pause);
}

public interface NetworkSocketManager
{
	void Connected(bool connected);

	void Disconnected();
}
