/*
 * Holds one character evolution step: ids, evolution level, experience, level cap, material and
 * gold cost, the next step's id, and five asset file strings. Char_Name stays a raw id here.
 * Desc_Name, by contrast, is resolved through Localization during Read, so its text is fixed at
 * load time.
 */
using UnityEngine;
using System;

namespace LordeTec
{
	public class BS_CHAR_EVOLUTION : BS_BASE_DATA
	{
		public BS_CHAR_EVOLUTION()
		{
		}
		
		// ----------변수
		public int		Evolution_ID	{ get; private set; }
		public int		Char_Name		{ get; private set; }
		public string	Desc_Name		{ get; private set; }
		public string	Memo			{ get; private set; }
		public int		Evolution		{ get; private set; }
		public int		DefaultExp		{ get; private set; }
		public int		Max_Lvl			{ get; private set; }
		public int		Material_ID		{ get; private set; }
		public int		Material_Count	{ get; private set; }
		public int		Gold			{ get; private set; }
		public int		Result_ID		{ get; private set; }
		public string	Card_Image		{ get; private set; }
		public string	Speciality_Icon	{ get; private set; }
		public string	Char_Anim		{ get; private set; }
		public string	Portrait_Image	{ get; private set; }
		public string	Effect_File		{ get; private set; }

		public override bool Read( TextAssetReader reader )
		{
			try
			{
				Load( reader );
				Evolution_ID		= reader.ReadInt32();
				Char_Name			= reader.ReadInt32();
				// The id is looked up by its decimal string, so 2005 becomes the key "2005"; the
				// id itself is not kept.
				Desc_Name			= Localization.Get( reader.ReadInt32().ToString() );
				Memo				= reader.ReadString();
				Evolution			= reader.ReadInt32();
				DefaultExp			= reader.ReadInt32();
				Max_Lvl				= reader.ReadInt32();
				Material_ID			= reader.ReadInt32();
				Material_Count		= reader.ReadInt32();
				Gold				= reader.ReadInt32();
				Result_ID			= reader.ReadInt32();
				// The five asset strings are the last fields of the record and are read in this
				// order.
				Card_Image			= reader.ReadString();
				Speciality_Icon		= reader.ReadString();
				Char_Anim			= reader.ReadString();
				Portrait_Image		= reader.ReadString();
				Effect_File			= reader.ReadString();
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
