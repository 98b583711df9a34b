/*
 * Holds one club level row: needed points, member count, gacha index and gacha count, read as four
 * integers in that order after the shared index. If the reader throws, the error is logged and
 * Read returns false, leaving unread fields at their previous values.
 */
using UnityEngine;
using System;

namespace LordeTec
{
	public sealed class BS_CLUB : BS_BASE_DATA
	{
		public BS_CLUB()
		{
		}
		
		// ----------변수
		// Necessary Point
		public int		NeedPoint			{ get; private set; }
		// Member Count
		public int		MemberCount			{ get; private set; }
		// Gatcha Index
		public int		GachaIndex			{ get; private set; }
		// 0:exhaust, 1:10 Gatcha
		public int		GachaCount			{ get; private set; }

		public override bool Read( TextAssetReader reader )
		{
			try
			{
				Load( reader );
				NeedPoint		=	reader.ReadInt32( );
				MemberCount		=	reader.ReadInt32( );
				GachaIndex		=	reader.ReadInt32( );
				GachaCount		=	reader.ReadInt32( );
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
