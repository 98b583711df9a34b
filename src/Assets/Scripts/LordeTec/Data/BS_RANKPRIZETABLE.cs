/*
 * Holds one rank-prize row. Read calls the base Load, then reads a memo, a prize type and four
 * rankPrize ints. Six type/value pairs follow, grouped as two advance, two remain and two demote
 * prizes, with the type of each pair read first. Any exception is logged and returns false.
 */
using System;

namespace LordeTec
{
	public class BS_RANKPRIZETABLE : BS_BASE_DATA
	{
		public string rankprize_Memo { get; private set; }

		public BS_DATA.ERANKPRIZE_TYPE rankprize_Type { get; private set; }

		/// <summary>
		/// Four plain int slots read back to back. Unlike the paired prizes below, none has its own
		/// type field.
		/// </summary>
		public int rankPrize1 { get; private set; }

		public int rankPrize2 { get; private set; }

		public int rankPrize3 { get; private set; }

		public int rankPrize4 { get; private set; }

		public BS_DATA.ERANKPRIZE_TYPE advancePrize1_Type { get; private set; }

		public int advancePrize1_Value { get; private set; }

		public BS_DATA.ERANKPRIZE_TYPE advancePrize2_Type { get; private set; }

		public int advancePrize2_Value { get; private set; }

		public BS_DATA.ERANKPRIZE_TYPE remainPrize1_Type { get; private set; }

		public int remainPrize1_Value { get; private set; }

		public BS_DATA.ERANKPRIZE_TYPE remainPrize2_Type { get; private set; }

		public int remainPrize2_Value { get; private set; }

		public BS_DATA.ERANKPRIZE_TYPE demotePrize1_Type { get; private set; }

		public int demotePrize1_Value { get; private set; }

		public BS_DATA.ERANKPRIZE_TYPE demotePrize2_Type { get; private set; }

		public int demotePrize2_Value { get; private set; }

		public BS_RANKPRIZETABLE()
		{
		}

		public override bool Read(TextAssetReader reader)
		{
			bool result;
			try
			{
				this.Load(reader);
				this.rankprize_Memo = reader.ReadString();
				this.rankprize_Type = (BS_DATA.ERANKPRIZE_TYPE)reader.ReadInt32();
				this.rankPrize1 = reader.ReadInt32();
				this.rankPrize2 = reader.ReadInt32();
				this.rankPrize3 = reader.ReadInt32();
				this.rankPrize4 = reader.ReadInt32();
				// Each type is immediately followed by its value in the data, so these lines must
				// stay interleaved. Reading all the types first would shift every later field.
				this.advancePrize1_Type = (BS_DATA.ERANKPRIZE_TYPE)reader.ReadInt32();
				this.advancePrize1_Value = reader.ReadInt32();
				this.advancePrize2_Type = (BS_DATA.ERANKPRIZE_TYPE)reader.ReadInt32();
				this.advancePrize2_Value = reader.ReadInt32();
				this.remainPrize1_Type = (BS_DATA.ERANKPRIZE_TYPE)reader.ReadInt32();
				this.remainPrize1_Value = reader.ReadInt32();
				this.remainPrize2_Type = (BS_DATA.ERANKPRIZE_TYPE)reader.ReadInt32();
				this.remainPrize2_Value = reader.ReadInt32();
				this.demotePrize1_Type = (BS_DATA.ERANKPRIZE_TYPE)reader.ReadInt32();
				this.demotePrize1_Value = reader.ReadInt32();
				this.demotePrize2_Type = (BS_DATA.ERANKPRIZE_TYPE)reader.ReadInt32();
				this.demotePrize2_Value = reader.ReadInt32();
			}
			catch (Exception ex)
			{
				// The properties have private setters, so a failed Read leaves a mix of new and
				// old values that outside code cannot reset.
				LogFile.Write(" Read Error cause : " + ex);
				result = false;
				return result;
			}
			result = true;
			return result;
		}
	}
}
