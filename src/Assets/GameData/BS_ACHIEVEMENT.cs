/*
 * Holds one achievement table row decoded from a TextAssetReader. Read first takes the shared
 * index through Load, then the sort type, order, type, value, memo, name and description ids and
 * icon name in that fixed sequence. A failed read is logged and returned as false instead of being
 * thrown.
 */
using UnityEngine;
using System;
using LordeTec;

namespace LordeTec
{
	public class BS_ACHIEVEMENT : BS_BASE_DATA
	{
		public BS_ACHIEVEMENT()
		{
		}

		// ----------변수
		public BS_DATA.ACHIEVEMENT_SORT_TYPE	achievement_Sort_Type	{ get; private set; }
		public int	achievement_Order	{ get; private set; }
		public int	achievement_Type	{ get; private set; }
		public int	achievement_Value	{ get; private set; }
		public string	achievement_Memo	{ get; private set; }
		public int	achievement_Name	{ get; private set; }
		public int	achievement_Desc	{ get; private set; }
		public string	achievement_Icon	{ get; private set; }
				
		public override bool Read( TextAssetReader reader )
		{
			try
			{
				Load( reader );
				// The raw int is cast straight to the enum, so a value with no named member is
				// kept as it is.
				achievement_Sort_Type	=	(BS_DATA.ACHIEVEMENT_SORT_TYPE)reader.ReadInt32(	) ;
				achievement_Order	=	reader.ReadInt32(	) ;
				achievement_Type	=	reader.ReadInt32(	) ;
				achievement_Value	=	reader.ReadInt32(	) ;
				achievement_Memo	=	reader.ReadString(	) ;
				achievement_Name	=	reader.ReadInt32(	) ;
				achievement_Desc	=	reader.ReadInt32(	) ;
				achievement_Icon	=	reader.ReadString(	) ;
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
