/*
 * Holds one club league row: reward points, gacha index and count, two game rule enums, a target
 * score, a game time and a room table name, all read after the shared index. The rule fields
 * arrive as integers and are cast to the BS_DATA enums.
 */
using UnityEngine;
using System;

namespace LordeTec
{
	public sealed class BS_CLUB_LEAGUE : BS_BASE_DATA
	{
		public BS_CLUB_LEAGUE()
		{
		}

		// ----------변수
		// GrandPrize
		public int		RewardPoint			{ get; private set; }
		// Gatcha Index
		public int                          GachaIndex			{ get; private set; }
		// 0:exhaust, 1:10 Gatcha
		public int                          GachaCount			{ get; private set; }
		//Game Rule 1
		public BS_DATA.ClubLeague_Rule1     GameRule1			{ get; private set; }
		//Game Rule 2
		public BS_DATA.ClubLeague_Rule2		GameRule2			{ get; private set; }
		//TargetScore
		public int                          TargetScore	        { get; private set; }
		//GameTime
		public int                          GameTime			{ get; private set; }
		//RoomTable
		public string                       RoomTable			{ get; private set; }

		public override bool Read( TextAssetReader reader )
		{
			try
			{
				Load( reader );
				RewardPoint 	= reader.ReadInt32( );
				GachaIndex		=	reader.ReadInt32( );
				GachaCount		=	reader.ReadInt32( );
				// An enum cast accepts any integer, so a value with no named member is stored as
				// it is and does not fail the read.
				GameRule1		= ( BS_DATA.ClubLeague_Rule1 )reader.ReadInt32( );
				GameRule2		= ( BS_DATA.ClubLeague_Rule2 )reader.ReadInt32( );
				TargetScore		= reader.ReadInt32( );
				GameTime		= reader.ReadInt32( );
				RoomTable		= reader.ReadString( );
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
