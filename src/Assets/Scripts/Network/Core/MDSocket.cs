// TCP client of the game server. Each packet travels as [int32 little-endian length][packet bytes].
// Connect and receive run on socket threads; their events are raised on the main thread from Update.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

/// <summary>
/// Runs a TCP client whose work crosses threads: Connect starts an asynchronous connect, OnConnect
/// finishes it on a socket thread and then starts a background Receive thread, and Receive reads
/// each length-prefixed frame and hands it to the packet callback on that same thread. Every change
/// of m_Client and m_Stream, and every status notice, happens under the m_Notices lock. Update
/// drains the notices on the main thread and raises the matching events. Lost makes sure one
/// connection ends with one report, while Close drops it without any report.
/// </summary>
public class MDSocket : MonoBehaviour
{
	private enum Notice
	{
		Connected,
		ConnectFailed,
		Disconnected,
		SendSuccess,
		SendFail,
		ReceiveFail,
	}

	public event Action ConnectedEvent;
	public event Action ConnectFailedEvent;
	public event Action DisconnectedEvent;
	public event Action SendSuccessEvent;
	public event Action SendFailEvent;
	public event Action ReceiveFailEvent;

	private TcpClient m_Client;
	private NetworkStream m_Stream;
	private volatile bool m_Connected;
	private Action<MDPacket> m_PacketCallback;
	private Queue<Notice> m_Notices = new Queue<Notice>();

	public void SetPacketCallback(Action<MDPacket> callback)
	{
		m_PacketCallback = callback;
	}

	public bool IsConnected()
	{
		return m_Connected;
	}

	public void Connect(string ip, short port)
	{
		Close();

		TcpClient client = new TcpClient();
		client.NoDelay = true;
		// The client is stored under the same lock that OnConnect and Lost use to compare against
		// it, so a callback from an older client sees a mismatch and does not report.
		lock (m_Notices)
			m_Client = client;

		// The short is cast to ushort, so a port above 32767 passed as a negative short maps back
		// to its real value: -1 becomes 65535.
		client.BeginConnect(ip, (ushort)port, OnConnect, client);
	}

	private void OnConnect(IAsyncResult result)
	{
		TcpClient client = (TcpClient)result.AsyncState;
		try
		{
			client.EndConnect(result);
		}
		catch (Exception)
		{
			client.Close();
			lock (m_Notices)
			{
				if (m_Client == client)
				{
					m_Client = null;
					m_Notices.Enqueue(Notice.ConnectFailed);
				}
			}
			return;
		}

		lock (m_Notices)
		{
			// Close or a newer Connect replaced this client while it was connecting, so it is
			// closed without raising any event.
			if (m_Client != client)
			{
				client.Close();
				return;
			}
			m_Stream = client.GetStream();
			m_Connected = true;
			m_Notices.Enqueue(Notice.Connected);
		}

		Thread thread = new Thread(Receive);
		thread.IsBackground = true;
		thread.Start(client);
	}

	private void Receive(object state)
	{
		TcpClient client = (TcpClient)state;
		byte[] header = new byte[4];
		bool failed = false;
		try
		{
			NetworkStream stream = client.GetStream();	// the client may already be closed (Close from the main thread)
			while (ReadFull(stream, header))
			{
				// A header of 0 gives an empty packet, because ReadFull returns true at once for a
				// zero-length buffer.
				byte[] data = new byte[BinaryPrimitives.ReadInt32LittleEndian(header)];
				if (!ReadFull(stream, data))
					break;

				// The callback runs on the receive thread, not the main thread, so it must hand
				// the packet off, for example through MDPacketQueue.
				if (m_PacketCallback != null)
					m_PacketCallback(new MDPacket(data));
			}
		}
		catch (Exception)
		{
			failed = true;
		}

		Lost(client, failed ? Notice.ReceiveFail : Notice.Disconnected);
	}

	private static bool ReadFull(NetworkStream stream, byte[] buffer)
	{
		int offset = 0;
		while (offset < buffer.Length)
		{
			int read = stream.Read(buffer, offset, buffer.Length - offset);
			// Read returns 0 only when the peer has closed the stream, which ends the frame loop
			// without an exception.
			if (read == 0)
				return false;
			offset += read;
		}
		return true;
	}

	// The connection ended: report it once, from whichever side saw it first.
	private void Lost(TcpClient client, Notice reason)
	{
		lock (m_Notices)
		{
			if (m_Client != client)
				return;

			m_Client = null;
			m_Stream = null;
			m_Connected = false;
			// An error queues its own notice first and Disconnected after it. A clean close queues
			// only Disconnected.
			if (reason != Notice.Disconnected)
				m_Notices.Enqueue(reason);
			m_Notices.Enqueue(Notice.Disconnected);
		}
		client.Close();
	}

	public void Send(byte[] buffer, int size)
	{
		// The field is read once, so a concurrent Lost or Close setting it to null cannot affect
		// this call.
		NetworkStream stream = m_Stream;
		if (stream == null)
			return;

		byte[] frame = new byte[4 + size];
		BinaryPrimitives.WriteInt32LittleEndian(frame, size);
		Buffer.BlockCopy(buffer, 0, frame, 4, size);
		try
		{
			// The write blocks the calling thread. A failure queues SendFail but leaves the
			// connection open.
			stream.Write(frame, 0, frame.Length);
		}
		catch (Exception)
		{
			lock (m_Notices)
				m_Notices.Enqueue(Notice.SendFail);
			return;
		}

		lock (m_Notices)
			m_Notices.Enqueue(Notice.SendSuccess);
	}

	public void Disconnect()
	{
		// Unlike Close, this goes through Lost, so DisconnectedEvent fires on the next Update.
		TcpClient client = m_Client;
		if (client != null)
			Lost(client, Notice.Disconnected);
	}

	// Release the connection without raising events.
	public void Close()
	{
		TcpClient client;
		lock (m_Notices)
		{
			client = m_Client;
			m_Client = null;
			m_Stream = null;
			m_Connected = false;
		}
		if (client != null)
			client.Close();
	}

	void Update()
	{
		while (true)
		{
			Notice notice;
			lock (m_Notices)
			{
				if (m_Notices.Count == 0)
					break;
				notice = m_Notices.Dequeue();
			}

			// Handlers run outside the lock, so a handler may call Connect, Send or Close without
			// deadlocking.
			Action handler = null;
			switch (notice)
			{
			case Notice.Connected: handler = ConnectedEvent; break;
			case Notice.ConnectFailed: handler = ConnectFailedEvent; break;
			case Notice.Disconnected: handler = DisconnectedEvent; break;
			case Notice.SendSuccess: handler = SendSuccessEvent; break;
			case Notice.SendFail: handler = SendFailEvent; break;
			case Notice.ReceiveFail: handler = ReceiveFailEvent; break;
			}

			if (handler != null)
				handler();
		}
	}
}
