/*
 * Plain data holders for cues owned by the player, cue pieces, shop entries, and a view wrapper.
 * CueData and CuePieceData share the ICueDataType properties, and the stat arrays are sized to the
 * cue status count so each index is one stat. CueInfo wraps an optional CueData and returns
 * defaults when it is null: level 1, rareness 1, scale 1, an empty image name and no image.
 */
using System;
using UnityEngine;

namespace LordeTec
{
//#####################################################################################################

	public sealed class MyCueData{
		public int RepairCost;			
		public int CueTableIndex;
		public int MyCueListIndex;
		//PrstendDataList
		public int MyCueDurability;
	}
	
//#####################################################################################################
	
	public sealed class CueData
		: ICueDataType
	{
		//StatLevels
		public int[] CurrStatLvs = new int[(int)BS_DATA.CUE_STATUS.COUNT];
		/// <summary>
		/// Same index layout as CurrStatLvs; CueInfo.CurrStats adds the base and extra values for
		/// each stat.
		/// </summary>
		public int[] CurrBaseStats = new int[(int)BS_DATA.CUE_STATUS.COUNT];
		public int[] CurrExtraStats = new int[(int)BS_DATA.CUE_STATUS.COUNT];
		public int[] MaxBaseStats = new int[(int)BS_DATA.CUE_STATUS.COUNT];
		public int[] MaxExtraStats = new int[(int)BS_DATA.CUE_STATUS.COUNT];
		
		//PrstendDataList
		public int Index;
		public int CurrLvl;
		public long CurrExp;
		public int MaxLvl;
		public int MaxExp;
		public long Serial;
		public bool Owned;
		public bool Selected;
		public bool Permanent;
		public bool TranscendReady;
		public long RemainingTime;
		public string Info;

		//CardMode
		public int[] CardmodeSlot = new int[(int)BS_DATA.CARD_MODE_INFO.COUNT];

		#region CueDataType
		public string Name
		{
			get; set;
		}
		public int Grade
		{
			get; set;
		}
		public int CueIndex
		{
			get; set;
		}
		public int Rareness
		{
			get; set;
		}
		public int TranscendRank
		{
			get; set;
		}
		public UnityEngine.Texture2D Image
		{
			get; set;
		}

		public CueStat[] CueSpecialityType {
			get; set;
		}
		#endregion
	}

//#####################################################################################################

	public sealed class CuePieceData
		: ICueDataType
	{
		//PrstendDataList
		public long Serial;
		public int Index;
		public int CurrAmount;
		public int CompleteAmount;
		public int CueCompleteLvl;
		#region CueDataType
		public string Name
		{
			get; set;
		}
		public int Grade
		{
			get; set;
		}
		public int CueIndex
		{
			get; set;
		}
		public int Rareness
		{
			get; set;
		}
		public int TranscendRank
		{
			get; set;
		}
		public UnityEngine.Texture2D Image
		{
			get; set;
		}

		public CueStat[] CueSpecialityType {
			get; set;
		}
		#endregion
	}

//#####################################################################################################

	public sealed class CueInfo
	{		
		public CueData ThisCueData;

		public BS_CUE_EVOLUTION EvolutionTable {
			get {
				// The only accessor here that returns null instead of calling the table when no
				// cue is set.
				return (ThisCueData != null) ? TableUtil.EvolutionTable(ThisCueData) : null;
			}
		}
		public UnityEngine.Texture2D Image
		{
			get {
				return (ThisCueData != null) ? ThisCueData.Image : null;
			}
		}
		public string ImageName
		{
			get {
				// Reads the evolution table directly, without checking that entry for null.
				return (ThisCueData != null) ? TableUtil.EvolutionTable(ThisCueData).Cue_File : string.Empty;
			}
		}
		public int Lvl
		{
			get {
				return (ThisCueData != null) ? ThisCueData.CurrLvl : 1;
			}
		}
		public CueRareness Rareness
		{
			get {
				return (CueRareness)((ThisCueData != null) ? ThisCueData.Rareness : 1);
			}
		}
		public float Scale
		{
			get {
				return (ThisCueData != null) ? TableUtil.EvolutionTable(ThisCueData).Scale : 1f;
			}
		}

		/// <summary>
		/// Reused buffer: every CurrStats call returns this same array instance.
		/// </summary>
		private int[] currStats = new int[(int)BS_DATA.CUE_STATUS.COUNT];
		/// <summary>
		/// Each stat is base plus extra, so base 10 and extra 3 gives 13. With no cue set, the
		/// buffer is returned unchanged and holds zeros or the last computed values.
		/// </summary>
		public int[] CurrStats
		{
			get {
				if (ThisCueData != null)
				{
					for (var i = 0; i < (int)BS_DATA.CUE_STATUS.COUNT; ++i)
					{
						currStats[i] = ThisCueData.CurrBaseStats[i] + ThisCueData.CurrExtraStats[i];
					}
				}
				return currStats;
			}
		}
	}

//#####################################################################################################

    public sealed class CueShopData
	{
		public int Index;
		public int PieceCount;
		public int MaxPieceCount;
		public int Price;
	}
}
