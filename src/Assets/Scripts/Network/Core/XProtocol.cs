// Base of every rq_/rs_ class: Sync() lists the fields once, ProcessPacket writes or reads them by the packet's direction.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Encodes and decodes protocol messages from one field list: a subclass's Sync calls SyncBegin,
/// then one Sync(ref field) per field, then SyncEnd, and ProcessPacket binds the packet only for
/// that call. The packet's IsRead flag picks the direction. Writing appends each field through
/// Reserve, and reading consumes the fields through Take in the same order, so the one list defines
/// both encoding and decoding. Strings and lists carry an int16 length prefix before their items.
/// </summary>
public abstract class XProtocol
{
	/// <summary>
	/// Lets SyncList take a method group; the compiler picks the Sync overload that matches T.
	/// </summary>
	private delegate void SyncItem<T>(ref T value);

	protected short m_Protocol;

	/// <summary>
	/// Non-null only during ProcessPacket, so the Sync helpers work only inside Sync().
	/// </summary>
	private MessagePacket.MDPacket m_Packet;

	public short ProtocolID
	{
		get { return m_Protocol; }
	}

	public abstract void Sync();

	public void ProcessPacket(MessagePacket.MDPacket packet)
	{
		m_Packet = packet;
		Sync();
		m_Packet = null;
	}

	// header: the command id at the start of the buffer
	protected void SyncBegin(bool header)
	{
		// Rewind sends reading back to offset 0 and sets a written packet's size to 0, so a reused
		// outgoing packet is overwritten.
		m_Packet.Rewind();
		if (header)
		{
			short cmd = m_Protocol;
			// When reading, the id is consumed into the local and dropped; m_Protocol does not
			// change.
			Sync(ref cmd);
		}
	}

	// the length is framed by MDSocket, so nothing follows the fields
	protected void SyncEnd(bool header)
	{
	}

	protected void Sync(ref sbyte value)
	{
		if (m_Packet.IsRead)
			value = (sbyte)m_Packet.Take(1)[0];
		else
			m_Packet.Reserve(1)[0] = (byte)value;
	}

	protected void Sync(ref byte value)
	{
		if (m_Packet.IsRead)
			value = m_Packet.Take(1)[0];
		else
			m_Packet.Reserve(1)[0] = value;
	}

	protected void Sync(ref short value)
	{
		if (m_Packet.IsRead)
			value = BinaryPrimitives.ReadInt16LittleEndian(m_Packet.Take(2));
		else
			BinaryPrimitives.WriteInt16LittleEndian(m_Packet.Reserve(2), value);
	}

	protected void Sync(ref ushort value)
	{
		if (m_Packet.IsRead)
			value = BinaryPrimitives.ReadUInt16LittleEndian(m_Packet.Take(2));
		else
			BinaryPrimitives.WriteUInt16LittleEndian(m_Packet.Reserve(2), value);
	}

	protected void Sync(ref int value)
	{
		if (m_Packet.IsRead)
			value = BinaryPrimitives.ReadInt32LittleEndian(m_Packet.Take(4));
		else
			BinaryPrimitives.WriteInt32LittleEndian(m_Packet.Reserve(4), value);
	}

	protected void Sync(ref uint value)
	{
		if (m_Packet.IsRead)
			value = BinaryPrimitives.ReadUInt32LittleEndian(m_Packet.Take(4));
		else
			BinaryPrimitives.WriteUInt32LittleEndian(m_Packet.Reserve(4), value);
	}

	protected void Sync(ref long value)
	{
		if (m_Packet.IsRead)
			value = BinaryPrimitives.ReadInt64LittleEndian(m_Packet.Take(8));
		else
			BinaryPrimitives.WriteInt64LittleEndian(m_Packet.Reserve(8), value);
	}

	protected void Sync(ref float value)
	{
		if (m_Packet.IsRead)
			value = BinaryPrimitives.ReadSingleLittleEndian(m_Packet.Take(4));
		else
			BinaryPrimitives.WriteSingleLittleEndian(m_Packet.Reserve(4), value);
	}

	protected void Sync(ref string value)
	{
		if (m_Packet.IsRead)
		{
			short length = 0;
			Sync(ref length);
			// The prefix counts UTF-8 bytes, not characters: "é" is written as length 2 followed
			// by 2 bytes.
			value = Encoding.UTF8.GetString(m_Packet.Take(length));
		}
		else
		{
			byte[] bytes = value == null ? new byte[0] : Encoding.UTF8.GetBytes(value);
			short length = (short)bytes.Length;
			Sync(ref length);
			bytes.CopyTo(m_Packet.Reserve(length));
		}
	}

	protected void Sync(ref Vector3 value)
	{
		// Vector3 components cannot be passed by ref, so they go through locals. On the wire the
		// vector is x, y, z, 12 bytes in all.
		float x = value.x, y = value.y, z = value.z;
		Sync(ref x);
		Sync(ref y);
		Sync(ref z);
		value = new Vector3(x, y, z);
	}

	protected void Sync(ref List<sbyte> value) { SyncList(ref value, Sync); }
	protected void Sync(ref List<byte> value) { SyncList(ref value, Sync); }
	protected void Sync(ref List<short> value) { SyncList(ref value, Sync); }
	protected void Sync(ref List<ushort> value) { SyncList(ref value, Sync); }
	protected void Sync(ref List<int> value) { SyncList(ref value, Sync); }
	protected void Sync(ref List<long> value) { SyncList(ref value, Sync); }
	protected void Sync(ref List<float> value) { SyncList(ref value, Sync); }
	protected void Sync(ref List<string> value) { SyncList(ref value, Sync); }
	protected void Sync(ref List<Vector3> value) { SyncList(ref value, Sync); }

	// int16 count, then the items
	private void SyncList<T>(ref List<T> list, SyncItem<T> item)
	{
		if (m_Packet.IsRead)
		{
			short count = 0;
			Sync(ref count);
			// Reading always replaces the caller's list with a new one; a count of 0 gives an
			// empty list, not null.
			list = new List<T>(count);
			for (int i = 0; i < count; i++)
			{
				T value = default(T);
				item(ref value);
				list.Add(value);
			}
		}
		else
		{
			// A null list is written as count 0, so it reads back as an empty list.
			short count = (short)(list == null ? 0 : list.Count);
			Sync(ref count);
			for (int i = 0; i < count; i++)
			{
				// The element is copied to a local because a list indexer cannot be passed by ref;
				// writing leaves the list unchanged.
				T value = list[i];
				item(ref value);
			}
		}
	}
}
