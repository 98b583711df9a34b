/*
 * Holds one mission-info row. Read calls the base Load, then reads seven ints and two strings in
 * the declared order, which must match the data layout. Any exception is logged and returns false,
 * leaving the properties already read updated.
 */
using System;

namespace LordeTec
{
	public class BS_MISSIONINFO : BS_BASE_DATA
	{
		public int Mission_Type { get; set; }

		public int Mission_Amount { get; set; }

		public int Mission_Order { get; set; }

		public int Reward_Type { get; set; }

		public int Reward_Index { get; set; }

		public int Reward_Value { get; set; }

		public int Mission_Name { get; set; }

		public string Note { get; set; }

		public string Mission_Icon { get; set; }

		public BS_MISSIONINFO()
		{
		}

		public override bool Read(TextAssetReader reader)
		{
			bool result;
			try
			{
				this.Load(reader);
				this.Mission_Type = reader.ReadInt32();
				this.Mission_Amount = reader.ReadInt32();
				this.Mission_Order = reader.ReadInt32();
				this.Reward_Type = reader.ReadInt32();
				this.Reward_Index = reader.ReadInt32();
				this.Reward_Value = reader.ReadInt32();
				this.Mission_Name = reader.ReadInt32();
				// The two strings come last in the data, after all seven ints.
				this.Note = reader.ReadString();
				this.Mission_Icon = reader.ReadString();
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
