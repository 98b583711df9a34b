/*
 * Holds one mission row loaded from a TextAssetReader. Read calls the base Load, then reads fields
 * in a fixed order that must match the data file. That order is: five name ints, memo and icon
 * strings, group, type, an attribute bit mask, five amounts, three mission links, and eight
 * five-slot reward arrays. While reading the amounts, Read derives mission_Count. CheckAttribute
 * tests the mask against AttributeValues.
 */
using System;

namespace LordeTec
{
	public class BS_MISSION : BS_BASE_DATA
	{
		/// <summary>
		/// The arrays and loops below use the literal 5, not this constant, so changing the
		/// constant alone resizes nothing.
		/// </summary>
		public const int MaxNumberOfMissions = 5;

		/// <summary>
		/// Set by Read to the index of the last amount before the first zero. It is 4 when no
		/// amount is zero and -1 when the first amount is zero.
		/// </summary>
		public int mission_Count;

		public int[] mission_Name { get; private set; }

		public string mission_Memo { get; private set; }

		public string mission_IconName { get; private set; }

		public BS_DATA.MISSION_GROUP_TYPE mission_Group { get; private set; }

		public BS_DATA.MISSION_TYPE_TYPE mission_Type { get; private set; }

		public long mission_Attr { get; private set; }

		public int[] mission_Amount { get; private set; }

		public int mission_RootMission { get; private set; }

		public int mission_PreCompleteMission { get; private set; }

		public int mission_DisplayOrder { get; private set; }

		public BS_DATA.MISSION_REWARD_TYPE[] mission_RewardType1 { get; private set; }

		public BS_DATA.MISSION_REWARDMONEY_TYPE[] mission_RewardMoneyType1 { get; private set; }

		public int[] mission_RewardValue11 { get; private set; }

		public int[] mission_RewardValue12 { get; private set; }

		public BS_DATA.MISSION_REWARD_TYPE[] mission_RewardType2 { get; private set; }

		public BS_DATA.MISSION_REWARDMONEY_TYPE[] mission_RewardMoneyType2 { get; private set; }

		public int[] mission_RewardValue21 { get; private set; }

		public int[] mission_RewardValue22 { get; private set; }

		/// <summary>
		/// Allocates every five-slot array once. Read overwrites the slots in place.
		/// </summary>
		public BS_MISSION()
		{
			this.mission_Name = new int[5];
			this.mission_Amount = new int[5];
			this.mission_RewardType1 = new BS_DATA.MISSION_REWARD_TYPE[5];
			this.mission_RewardMoneyType1 = new BS_DATA.MISSION_REWARDMONEY_TYPE[5];
			this.mission_RewardValue11 = new int[5];
			this.mission_RewardValue12 = new int[5];
			this.mission_RewardType2 = new BS_DATA.MISSION_REWARD_TYPE[5];
			this.mission_RewardMoneyType2 = new BS_DATA.MISSION_REWARDMONEY_TYPE[5];
			this.mission_RewardValue21 = new int[5];
			this.mission_RewardValue22 = new int[5];
		}

		public override bool Read(TextAssetReader reader)
		{
			bool result;
			try
			{
				this.Load(reader);
				for (int i = 0; i < 5; i++)
				{
					this.mission_Name[i] = reader.ReadInt32();
				}
				this.mission_Memo = reader.ReadString();
				this.mission_IconName = reader.ReadString();
				this.mission_Group = (BS_DATA.MISSION_GROUP_TYPE)reader.ReadInt32();
				this.mission_Type = (BS_DATA.MISSION_TYPE_TYPE)reader.ReadInt32();
				this.mission_Attr = reader.ReadInt64();
				// flag turns true at the first zero amount and freezes mission_Count. Example:
				// amounts 10, 20, 0, 5, 0 set the count to 0, then 1, then 2, which the zero
				// corrects to 1. The later slots leave it at 1.
				bool flag = false;
				for (int i = 0; i < 5; i++)
				{
					this.mission_Amount[i] = reader.ReadInt32();
					if (!flag)
					{
						this.mission_Count = i;
					}
					if (this.mission_Amount[i] == 0 && !flag)
					{
						this.mission_Count = i - 1;
						flag = true;
					}
				}
				this.mission_RootMission = reader.ReadInt32();
				this.mission_PreCompleteMission = reader.ReadInt32();
				this.mission_DisplayOrder = reader.ReadInt32();
				// Reward data is stored column by column: all five reward types, then all five
				// money types, then each value array in turn.
				for (int i = 0; i < 5; i++)
				{
					this.mission_RewardType1[i] = (BS_DATA.MISSION_REWARD_TYPE)reader.ReadInt32();
				}
				for (int i = 0; i < 5; i++)
				{
					this.mission_RewardMoneyType1[i] = (BS_DATA.MISSION_REWARDMONEY_TYPE)reader.ReadInt32();
				}
				for (int i = 0; i < 5; i++)
				{
					this.mission_RewardValue11[i] = reader.ReadInt32();
				}
				for (int i = 0; i < 5; i++)
				{
					this.mission_RewardValue12[i] = reader.ReadInt32();
				}
				for (int i = 0; i < 5; i++)
				{
					this.mission_RewardType2[i] = (BS_DATA.MISSION_REWARD_TYPE)reader.ReadInt32();
				}
				for (int i = 0; i < 5; i++)
				{
					this.mission_RewardMoneyType2[i] = (BS_DATA.MISSION_REWARDMONEY_TYPE)reader.ReadInt32();
				}
				for (int i = 0; i < 5; i++)
				{
					this.mission_RewardValue21[i] = reader.ReadInt32();
				}
				for (int i = 0; i < 5; i++)
				{
					this.mission_RewardValue22[i] = reader.ReadInt32();
				}
			}
			catch (Exception ex)
			{
				// On failure, Read logs the error and returns false. Fields read before the error
				// keep their new values.
				LogFile.Write(" Read Error cause : " + ex);
				result = false;
				return result;
			}
			result = true;
			return result;
		}

		public bool CheckAttribute(long value)
		{
			// Any shared bit makes this true. Example: mission_Attr 24 (8 plus 16) returns true
			// for AutoReceiveReward (16). It returns false for HideMission (4), since 24 & 4 is 0.
			long num = this.mission_Attr & value;
			return num != 0L;
		}

		public static class AttributeValues
		{
			public static readonly long PvPCoinSystem = 2L;

			public static readonly long HideMission = 4L;

			public static readonly long RequiresPreCompleteMission = 8L;

			public static readonly long AutoReceiveReward = 16L;

			public static readonly long PostReceiveReward = 32L;

			public static readonly long RepeatedTimes = 64L;

			public static readonly long ShowAmountMission = 128L;
		}
	}
}
