/*
 * Holds one cue piece row: name and description ids, memo, target cue index, count, evolution and
 * level, then an icon location. The folder and file strings are read separately, but only the
 * single image path built by CombinePath is kept.
 */
using UnityEngine;
using System;

namespace LordeTec
{
	public class BS_CUE_PIECE : BS_BASE_DATA
	{
		public BS_CUE_PIECE()
		{

		}

		public int	piece_Name		{ get; private set; }
		public int	piece_Desc		{ get; private set; }
		public string piece_Memo	{ get; private set; }
		public int	piece_CueIndex	{ get; private set; }
		public int	piece_Count		{ get; private set; }

		public int	piece_Evolution	{ get; private set; }
		public int	piece_Lv		{ get; private set; }
		public string	piece_IconPath	{ get; private set; }


		public override bool Read( TextAssetReader reader )
		{
			try
			{
				Load( reader );
				piece_Name		=	reader.ReadInt32() ;
				piece_Desc		=	reader.ReadInt32() ;
				piece_Memo		=	reader.ReadString() ;
				piece_CueIndex	=	reader.ReadInt32() ;
				piece_Count		=	reader.ReadInt32() ;
				piece_Evolution	=	reader.ReadInt32() ;
				piece_Lv		=	reader.ReadInt32() ;

				// Both strings must be read here, in this order, even though neither is stored on
				// its own.
				string folder	=	reader.ReadString() ;
				string file		=	reader.ReadString() ;

				piece_IconPath	=	CombinePath( folder, file, BS_DATA.FileTypes.Image );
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
