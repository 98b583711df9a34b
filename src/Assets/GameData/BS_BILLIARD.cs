/*
 * Holds one billiard table row. After the shared index, Read takes a name id, a memo, a value, and
 * four strings for the table and icon paths and names, in that order, because each read consumes
 * the next field of the asset.
 */
using UnityEngine;
using System;

namespace LordeTec
{
	public class BS_BILLIARD : BS_BASE_DATA
	{
		public BS_BILLIARD()
		{
		}

		public int			billiard_Name		{ get; private set; }
		public string		billiard_Memo		{ get; private set; }
		public int			billiard_Value		{ get; private set; }
		public string		billiard_TablePath	{ get; private set; }
		public string		billiard_TableName	{ get; private set; }
		public string		billiard_IconPath	{ get; private set; }
		public string		billiard_IconName	{ get; private set; }


		public override bool Read( TextAssetReader reader )
		{
			try
			{
				Load( reader );

				billiard_Name		= reader.ReadInt32();
				billiard_Memo		= reader.ReadString();
				billiard_Value		= reader.ReadInt32();
				billiard_TablePath	= reader.ReadString();
				billiard_TableName	= reader.ReadString();
				billiard_IconPath	= reader.ReadString();
				billiard_IconName	= reader.ReadString();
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
