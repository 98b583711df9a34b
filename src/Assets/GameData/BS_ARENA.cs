/*
 * Holds one arena table row: four box and gacha integers, then two fixed runs of integers, all
 * read after the shared index. The constructor creates both arrays once, and each Read refills
 * them in place.
 */
using UnityEngine;
using System;
using LordeTec;

namespace LordeTec
{
	public class BS_ARENA : BS_BASE_DATA
	{
		/// <summary>
		/// Sets both the array sizes and how many values Read takes for each run; with 5, a row
		/// holds 1 + 4 + 5 + 5 = 15 integers.
		/// </summary>
		public const int MaxNumberOfPoint = 5;
		public BS_ARENA()
		{
			RankRate = new int[ MaxNumberOfPoint ];
			RewardPoint = new int[ MaxNumberOfPoint ];
		}

		// ----------변수
		public int	BoxPoint	{ get; private set; }
		public int	BoxGachaIndex	{ get; private set; }
		public int	BoxGachaCount	{ get; private set; }
		public int	BoxGachaAddIndex	{ get; private set; }
		public int[]	RankRate	{ get; private set; }
		public int[]	RewardPoint	{ get; private set; }
				
		public override bool Read( TextAssetReader reader )
		{
			try
			{
				Load( reader );
				BoxPoint	=	reader.ReadInt32(	) ;
				BoxGachaIndex	=	reader.ReadInt32(	) ;
				BoxGachaCount	=	reader.ReadInt32(	) ;
				BoxGachaAddIndex	=	reader.ReadInt32(	) ;
				for(int i=0;i<MaxNumberOfPoint;i++)
				{
					RankRate[i]	=	reader.ReadInt32(	) ;
				}
				for(int i=0;i<MaxNumberOfPoint;i++)
				{
					RewardPoint[i]	=	reader.ReadInt32(	) ;
				}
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
