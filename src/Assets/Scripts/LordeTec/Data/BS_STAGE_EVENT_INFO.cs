/*
 * Holds one stage-event reward row with four reward slots stored column by column. Read calls
 * Load, then fills all four types, all four indexes, and both parameter arrays in turn.
 */
using System;

namespace LordeTec
{
	public class BS_STAGE_EVENT_INFO : BS_BASE_DATA
	{
		public int[] RewardType;

		public int[] RewardIndex;

		public int[] RewardParam1;

		public int[] RewardParam2;

		/// <summary>
		/// The arrays are allocated once with four slots each. Read overwrites them in place on
		/// each call.
		/// </summary>
		public BS_STAGE_EVENT_INFO()
		{
			this.RewardType = new int[4];
			this.RewardIndex = new int[4];
			this.RewardParam1 = new int[4];
			this.RewardParam2 = new int[4];
		}

		public override bool Read(TextAssetReader reader)
		{
			bool result;
			try
			{
				this.Load(reader);
				for (int i = 0; i < 4; i++)
				{
					this.RewardType[i] = reader.ReadInt32();
				}
				for (int i = 0; i < 4; i++)
				{
					this.RewardIndex[i] = reader.ReadInt32();
				}
				for (int i = 0; i < 4; i++)
				{
					this.RewardParam1[i] = reader.ReadInt32();
				}
				for (int i = 0; i < 4; i++)
				{
					this.RewardParam2[i] = reader.ReadInt32();
				}
			}
			catch (Exception ex)
			{
				LogFile.Write(" Read Error cause : " + ex);
				result = false;
				return result;
			}
			result = true;
			return result;
		}
	}
}
