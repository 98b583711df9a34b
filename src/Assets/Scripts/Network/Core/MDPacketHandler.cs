// Handlers by command id, and the queue that carries received packets from the socket thread to ClientSocket.Update.
using System.Collections.Generic;

public class MDPacketHandler
{
	public delegate void ProtocolFunc(MDPacket packet);

	private Dictionary<short, ProtocolFunc> m_Functions = new Dictionary<short, ProtocolFunc>();

	public void AddFunction(short cmd, ProtocolFunc function)
	{
		m_Functions[cmd] = function;
	}

	public ProtocolFunc GetFunction(short cmd)
	{
		ProtocolFunc function;
		m_Functions.TryGetValue(cmd, out function);
		return function;
	}
}

public class MDPacketQueue
{
	private Queue<MDPacket> m_Queue = new Queue<MDPacket>();

	public bool Empty
	{
		get
		{
			lock (m_Queue)
				return m_Queue.Count == 0;
		}
	}

	public void Enqueue(MDPacket packet)
	{
		lock (m_Queue)
			m_Queue.Enqueue(packet);
	}

	public MDPacket Dequeue()
	{
		lock (m_Queue)
			return m_Queue.Dequeue();
	}
}
