/*
 * Holds one character level row keyed by LvlUp_ID and Lvl: an experience figure plus skill index,
 * rate, value and graph ids for the active and passive skills. Read consumes the shared index and
 * then these fields in declaration order.
 */
using UnityEngine;
using System;

namespace LordeTec
{
	public sealed class BS_CHAR_LVLUP : BS_BASE_DATA
	{
		public BS_CHAR_LVLUP()
		{
		}

		// ----------변수
		public int  	LvlUp_ID			{ get; private set; }
		public int  	Lvl					{ get; private set; }
		public long		Exp					{ get; private set; }
		public int  	Skill_Index			{ get; private set; }
		public int		Active_Rate			{ get; private set; }
		public int  	Active_Value		{ get; private set; }
		public int  	Passive_Skill_Index	{ get; private set; }
		public int 		Passive_Rate		{ get; private set; }
		public int  	Passive_Value		{ get; private set; }
		public int  	Active_Graph		{ get; private set; }
		public int  	Passive_Graph		{ get; private set; }

		public override bool Read( TextAssetReader reader )
		{
			try
			{
				Load( reader );
				LvlUp_ID			= reader.ReadInt32();
				Lvl					= reader.ReadInt32();
				// Exp is the only field read with ReadInt64, which fills its long property; the
				// asset must store it in that wider form at this position.
				Exp					= reader.ReadInt64();
				Skill_Index			= reader.ReadInt32();
				Active_Rate			= reader.ReadInt32();
				Active_Value		= reader.ReadInt32();
				Passive_Skill_Index = reader.ReadInt32();
				Passive_Rate		= reader.ReadInt32();
				Passive_Value		= reader.ReadInt32();
				Active_Graph		= reader.ReadInt32();
				Passive_Graph		= reader.ReadInt32();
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
