/*
 * Holds one cue level row: the level key, a 64-bit experience value, a crystal cost and four stat
 * values, read after the shared index. Read then copies the stats into Stats in power, aim, spin,
 * time order so they can be accessed by position.
 */
using UnityEngine;
using System;

namespace LordeTec
{
	public sealed class BS_CUE_LVLUP : BS_BASE_DATA
	{
		public BS_CUE_LVLUP()
		{
		}
		
		// ----------변수
		public int LvlUp_ID { get; private set; }
		public int Lvl { get; private set; }
		public long Exp { get; private set; }
		public int Crystal { get; private set; }
		public int Power { get; private set; }
		public int Aim { get; private set; }
		public int Spin { get; private set; }
		public int Time { get; private set; }
		public int[] Stats { get; private set; }

		public override bool Read( TextAssetReader reader )
		{
			try
			{
				Load( reader );
				LvlUp_ID = reader.ReadInt32();
				Lvl = reader.ReadInt32();
				Exp = reader.ReadInt64();
				Crystal = reader.ReadInt32();
				Power = reader.ReadInt32();
				Aim = reader.ReadInt32();
				Spin = reader.ReadInt32();
				Time = reader.ReadInt32();
				// A new array is built on each Read; indexes 0 to 3 mirror Power, Aim, Spin and
				// Time.
				Stats = new int[]{
					Power,
					Aim,
					Spin,
					Time
				};
			}
			catch( Exception e )
			{
				LogFile.Write( " Read Error cause : " + e );
				return false ;
			}
			return true ;
		}
	}
}
