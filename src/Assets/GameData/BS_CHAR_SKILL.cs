/*
 * Holds one skill row. After the shared index, Read resolves the name and description ids through
 * Localization, using each id's decimal string as the key, so both properties hold text fixed at
 * load time. A raw memo string follows.
 */
using UnityEngine;
using System;

namespace LordeTec
{
	public class BS_CHAR_SKILL : BS_BASE_DATA
	{
		public BS_CHAR_SKILL()
		{
		}

		// ----------변수
		public string	SkillName			{ get; private set; }
		public string	SkillDescription	{ get; private set; }
		public string	Memo				{ get; private set; }

		public override bool Read( TextAssetReader reader )
		{
			try
			{
				Load( reader );
				SkillName			= Localization.Get( reader.ReadInt32().ToString() );
				SkillDescription	= Localization.Get( reader.ReadInt32().ToString() );
				Memo				= reader.ReadString();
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
