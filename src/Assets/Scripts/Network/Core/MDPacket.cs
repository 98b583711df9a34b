// Packet buffer of the game protocol: [int16 command id][fields in Sync order], little-endian.
// A packet made with new MDPacket() is written by XProtocol.ProcessPacket; one made from received bytes is read.
using System;
using System.Buffers.Binary;

namespace MessagePacket
{
	public class MDPacket
	{
		private byte[] m_Buffer;
		private int m_Offset;

		public MDPacket()
		{
			m_Buffer = new byte[64];
		}

		public MDPacket(byte[] data)
		{
			m_Buffer = data;
			Size = data.Length;
			IsRead = true;
		}

		public int Size { get; private set; }

		public bool IsRead { get; private set; }

		public byte[] GetBuffer()
		{
			return m_Buffer;
		}

		internal void Rewind()
		{
			m_Offset = 0;
			if (!IsRead)
				Size = 0;
		}

		internal Span<byte> Reserve(int count)
		{
			if (Size + count > m_Buffer.Length)
				Array.Resize(ref m_Buffer, Math.Max(m_Buffer.Length * 2, Size + count));

			Span<byte> span = new Span<byte>(m_Buffer, Size, count);
			Size += count;
			return span;
		}

		internal ReadOnlySpan<byte> Take(int count)
		{
			ReadOnlySpan<byte> span = new ReadOnlySpan<byte>(m_Buffer, m_Offset, count);
			m_Offset += count;
			return span;
		}
	}
}

// The name the handlers and the socket use; handlers written with MessagePacket.MDPacket accept it too.
public class MDPacket : MessagePacket.MDPacket
{
	public MDPacket()
	{
	}

	public MDPacket(byte[] data) : base(data)
	{
	}
}

public class MDProtocol
{
	public short Cmd { get; private set; }

	public MDProtocol(byte[] buffer)
	{
		Cmd = BinaryPrimitives.ReadInt16LittleEndian(buffer);
	}
}
