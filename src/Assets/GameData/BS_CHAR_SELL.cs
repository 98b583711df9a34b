/*
 * Holds one sale-price row: a rate, then three runs of eight integers for gold, dia and crystal.
 * The constructor sizes the arrays, and Read fills them in place.
 */
using System;

namespace LordeTec
{
	public class BS_CHAR_SELL :BS_BASE_DATA
	{
		public BS_CHAR_SELL()
		{
			int len = 8;
			Gold    = new int[len];
			Dia     = new int[len];
			Crystal = new int[len];
		}
		
		// ----------변수
		public int[]	Gold	{ get; private set; }
		public int		Rate	{ get; private set; }
		public int[]	Dia		{ get; private set; }
		public int[]	Crystal	{ get; private set; }

		public override bool Read( TextAssetReader reader )
		{
			try
			{
				Load( reader );
				// This must match the constructor's array length of 8, so the row holds 1 + 8 * 3
				// = 25 integers after the index.
				int len = 8;
				Rate	= reader.ReadInt32();
				for(int i = 0; i < len ; ++i )
				{
					this.Gold[i] = reader.ReadInt32();
				}
				for(int i = 0; i < len; ++i )
				{
					this.Dia[i] = reader.ReadInt32();
				}
				for(int i = 0; i < len; ++i )
				{
					this.Crystal[i] = reader.ReadInt32();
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
