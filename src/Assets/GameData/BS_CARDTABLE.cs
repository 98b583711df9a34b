using UnityEngine;
using LordeTec;
using System;

namespace LordeTec
{
	public class BS_CARDTABLE : BS_BASE_DATA
	{
		public BS_CARDTABLE()
		{

		}

		// ----------변수
		public int		BonusCombo	{ get; private set; }
		public int		CardDesc	{ get; private set; }
		public string	CardFile	{ get; private set; }
		public int		CardOrder	{ get; private set; }
		public string	Memo		{ get; private set; }

		/// <summary>
		/// Two strings sit among the three ints, so this order must follow the record layout
		/// exactly.
		/// </summary>
		public override bool Read( TextAssetReader reader )
		{
			try
			{
				Load( reader );
				BonusCombo		=	reader.ReadInt32() ;	// 무늬 수집 완료 시 추가 보상 타입
				CardDesc		=	reader.ReadInt32() ;	// 카드값
				CardFile		=	reader.ReadString() ;	// 이미지 경로
				CardOrder		=	reader.ReadInt32() ;	// 무늬 수집 보상 순서
				Memo			=	reader.ReadString() ;	// et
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
