/*
 * Holds one club tournament row: the free attempt count, the seed ticket price, index values for
 * the pre round and for the rounds of 32 down to 2, observer values for the same rounds, and the
 * first-turn type. Read takes the shared index and then all fourteen integers in declaration
 * order. The asset layout and these assignments must therefore change together.
 */
using UnityEngine;
using System;

namespace LordeTec
{
	public sealed class BS_CLUB_TOURNAMENT : BS_BASE_DATA
	{
		public BS_CLUB_TOURNAMENT()
		{
		}
		
		// ----------변수
		// 무료 시도 횟수
		public int		freeCount			{ get; private set; }
		// 씨드권 가격
		public int		seedGemValue		{ get; private set; }
		// pre round
		public int		_preRoundIndex		{ get; private set; }
		// 32 round
		public int		_32RoundIndex		{ get; private set; }
		// 16 round
		public int		_16RoundIndex		{ get; private set; }
		// 8 round
		public int		_8RoundIndex		{ get; private set; }
		// 4 round
		public int		_4RoundIndex		{ get; private set; }
		// 2 round
		public int		_2RoundIndex		{ get; private set; }
		// 32 Gacha
		public int		_32RoundObserver	{ get; private set; }
		// 16 Gacha
		public int		_16RoundObserver	{ get; private set; }
		// 8 Gacha
		public int		_8RoundObserver		{ get; private set; }
		// 4 Gacha
		public int		_4RoundObserver		{ get; private set; }
		// 2 Gacha
		public int		_2RoundObserver		{ get; private set; }
		// first Turn Type(0:random, 1:win 2:progress, 3:lose)
		public int		_firstTurnType		{ get; private set; }

		public override bool Read( TextAssetReader reader )
		{
			try
			{
				Load( reader );
				// These are fourteen consecutive integers. Inserting one extra read here would
				// shift every field; for example, _2RoundIndex would receive the value meant for
				// _32RoundObserver.
				freeCount 			= reader.ReadInt32(	) ;
				seedGemValue 		= reader.ReadInt32(	) ;
				_preRoundIndex 		= reader.ReadInt32(	) ;
				_32RoundIndex 		= reader.ReadInt32(	) ;
				_16RoundIndex 		= reader.ReadInt32(	) ;
				_8RoundIndex 		= reader.ReadInt32(	) ;
				_4RoundIndex 		= reader.ReadInt32(	) ;
				_2RoundIndex 		= reader.ReadInt32(	) ;
				_32RoundObserver 	= reader.ReadInt32(	) ;
				_16RoundObserver 	= reader.ReadInt32(	) ;
				_8RoundObserver 	= reader.ReadInt32(	) ;
				_4RoundObserver 	= reader.ReadInt32(	) ;
				_2RoundObserver 	= reader.ReadInt32(	) ;
				_firstTurnType 		= reader.ReadInt32(	) ;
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
