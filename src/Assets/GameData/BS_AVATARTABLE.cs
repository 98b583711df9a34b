/*
 * Holds one avatar table row. Read takes the shared index through Load, then six integers (order,
 * name index, get type, group, bonus type and bonus amount), then the icon name string. Any reader
 * exception is logged and turned into a false return.
 */
using UnityEngine;
using System;
using LordeTec;

namespace LordeTec
{
	public class BS_AVATARTABLE : BS_BASE_DATA
	{
		public BS_AVATARTABLE()
		{

		}

		// ----------변수
		public int		Order			{ get; private set; }
		public int		NameIndex		{ get; private set; }
		public int		GetType			{ get; private set; }
		public int		Group			{ get; private set; }
		public int		BonusType		{ get; private set; }
		public int		BonusNum		{ get; private set; }
		public string	IconName		{ get; private set; }

		public override bool Read( TextAssetReader reader )
		{
			try
			{
				Load( reader );
				Order			=	reader.ReadInt32() ;
				NameIndex		=	reader.ReadInt32() ;
				GetType			=	reader.ReadInt32() ;
				Group			=	reader.ReadInt32() ;
				BonusType		=	reader.ReadInt32() ;
				BonusNum		=	reader.ReadInt32() ;
				IconName		=	reader.ReadString() ;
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
