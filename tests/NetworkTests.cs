/*
 * Each concrete XProtocol subclass is found by reflection, its public fields filled with seeded
 * samples, written through ProcessPacket, checked for its ProtocolID in the header, read back into
 * a fresh instance and compared field by field as text; a fresh rs_version must also write six
 * bytes and read back empty lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xunit;

// The wire layer: every protocol class written by ProcessPacket reads back the same through MDPacket.
public class NetworkTests
{
	static object Sample(Type t, int seed)
	{
		// The non-ASCII character makes the round trip cover multi-byte string encoding.
		if (t == typeof(string)) return "s" + seed + "한";
		if (t == typeof(UnityEngine.Vector3)) return new UnityEngine.Vector3(seed, -seed, 0.5f);
		if (t.IsGenericType)
		{
			var list = (IList)Activator.CreateInstance(t);
			list.Add(Sample(t.GetGenericArguments()[0], seed));
			list.Add(Sample(t.GetGenericArguments()[0], seed + 1));
			return list;
		}
		// Unsigned types get 0..99 and the rest -50..49, so signed fields carry negatives; seed 3
		// gives -47.
		return Convert.ChangeType(t == typeof(byte) || t == typeof(ushort) || t == typeof(uint) ? seed % 100 : seed % 100 - 50, t);
	}

	static string Dump(object o)
	{
		return string.Join("|", o.GetType().GetFields().Select(f => {
			object v = f.GetValue(o);
			// Collections are joined element by element, so list contents are compared rather than
			// references.
			return v is IEnumerable && !(v is string) ? string.Join(",", ((IEnumerable)v).Cast<object>()) : Convert.ToString(v);
		}));
	}

	[Fact]
	public void EveryProtocolClassRoundTripsThroughItsPacket()
	{
		var types = typeof(XProtocol).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(XProtocol)) && !t.IsAbstract).ToList();
		Assert.True(types.Count >= 524);
		foreach (Type t in types)
		{
			var sent = (XProtocol)Activator.CreateInstance(t);
			int seed = 1;
			// One seed per field gives neighbouring fields different values, so fields read back
			// in the wrong order fail the comparison.
			foreach (FieldInfo f in t.GetFields())
				f.SetValue(sent, Sample(f.FieldType, seed++));
			var packet = new MDPacket();
			sent.ProcessPacket(packet);
			// Only the first Size bytes are kept, since the buffer can be longer than what was
			// written.
			byte[] bytes = packet.GetBuffer().Take(packet.Size).ToArray();
			Assert.Equal(sent.ProtocolID, new MDProtocol(bytes).Cmd);
			var read = (XProtocol)Activator.CreateInstance(t);
			read.ProcessPacket(new MDPacket(bytes));
			Assert.Equal(Dump(sent), Dump(read));
		}
	}

	[Fact]
	public void NullStringsAndListsAreWrittenEmptyAndReadAsEmpty()
	{
		var sent = new rs_version();
		var packet = new MDPacket();
		sent.ProcessPacket(packet);
		Assert.Equal(6, packet.Size);
		var read = new rs_version();
		read.ProcessPacket(new MDPacket(packet.GetBuffer().Take(packet.Size).ToArray()));
		Assert.Empty(read.clientMajorVer);
		Assert.Empty(read.clientMinorVer);
	}
}
