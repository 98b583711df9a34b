/*
 * Holds one character table row. Read takes the shared index, then resolves the name id through
 * Localization while loading. Char_Name therefore holds text for the language active when the
 * table is read, not the id. The remaining fields are ids, counts and flags read in a fixed
 * sequence.
 */
using UnityEngine;
using System;

namespace LordeTec
{
	public class BS_CHAR : BS_BASE_DATA
	{
		public BS_CHAR()
		{
		}
		
		// ----------변수
		public string	Char_Name			{ get; private set; }
		public int		Display_Order		{ get; private set; }
		public string	Memo				{ get; private set; }
		public int		Rareness			{ get; private set; }
		public int		Max_Evolution		{ get; private set; }
		public int		LvlUp_ID			{ get; private set; }
		public int		Evolution_ID		{ get; private set; }
		public int		Speciality_ID		{ get; private set; }
		public int		Daily_Count			{ get; private set; }
		public int		Get_Type			{ get; private set; }
		public bool		Use_Set_Effect		{ get; private set; }
		public int		Set_Effect_Index	{ get; private set; }
		public int		Set_Effect_Cue		{ get; private set; }
		public int		Sell_Index		{ get; private set; }

		public override bool Read( TextAssetReader reader )
		{
			try
			{
				Load( reader );
				// The int id is turned into its decimal string to form the lookup key; for
				// example, 1001 becomes "1001".
				Char_Name			= Localization.Get( reader.ReadInt32().ToString() );
				Display_Order		= reader.ReadInt32();
				Memo				= reader.ReadString();
				Rareness			= reader.ReadInt32();
				Max_Evolution		= reader.ReadInt32();
				LvlUp_ID			= reader.ReadInt32();
				Evolution_ID		= reader.ReadInt32();
				Speciality_ID		= reader.ReadInt32();
				Daily_Count			= reader.ReadInt32();
				Get_Type			= reader.ReadInt32();
				// Only a positive value turns the set effect on; 0 and negatives both give false.
				Use_Set_Effect		= (reader.ReadInt32()>0)? true : false;
				Set_Effect_Index	= reader.ReadInt32();
				Set_Effect_Cue		= reader.ReadInt32();
				Sell_Index		= reader.ReadInt32();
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
