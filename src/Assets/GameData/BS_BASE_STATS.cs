/*
 * Holds one level-up cost row: gold, crystal and three material id/count pairs, read after the
 * shared index. Once the scalar reads are done, Read packs the pairs into two parallel
 * three-element arrays so callers can loop over materials by position.
 */
using System;
namespace LordeTec
{
	public class BS_BASE_STATS : BS_BASE_DATA
	{
		public BS_BASE_STATS()
		{
			// These zero-filled arrays keep the properties non-null before Read runs; Read
			// replaces them instead of filling them.
			RequiredMaterials_ID = new int[3];
			RequiredMaterials_Count = new int[3];
		}

		// ----------변수
		public int		LvlUp_ID		{ get; private set; }
		public int		Lvl				{ get; private set; }
		public int		Param			{ get; private set; }
		public int		Gold			{ get; private set; }
		public int		Crystal			{ get; private set; }
		public int		Material1_ID	{ get; private set; }
		public int		Material1_Count	{ get; private set; }
		public int		Material2_ID	{ get; private set; }
		public int		Material2_Count	{ get; private set; }
		public int		Material3_ID	{ get; private set; }
		public int		Material3_Count	{ get; private set; }
		public int[]	RequiredMaterials_ID    { get; private set; }
		public int[]	RequiredMaterials_Count { get; private set; }

		public override bool Read( TextAssetReader reader )
		{
			try
			{
				Load( reader );
				LvlUp_ID			= reader.ReadInt32() ;
				Lvl					= reader.ReadInt32() ;
				Param				= reader.ReadInt32() ;
				Gold				= reader.ReadInt32() ;
				Crystal				= reader.ReadInt32() ;
				Material1_ID		= reader.ReadInt32() ;
				Material1_Count		= reader.ReadInt32() ;
				Material2_ID		= reader.ReadInt32() ;
				Material2_Count		= reader.ReadInt32() ;
				Material3_ID		= reader.ReadInt32() ;
				Material3_Count		= reader.ReadInt32() ;

				// These are new arrays, so a caller still holding the previous array will not see
				// this row's values. Position 0 pairs Material1_ID with Material1_Count, and so on
				// for positions 1 and 2.
				RequiredMaterials_ID = new int[]{
					Material1_ID,
					Material2_ID,
					Material3_ID
				};
				RequiredMaterials_Count = new int[]{
					Material1_Count,
					Material2_Count,
					Material3_Count
				};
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
