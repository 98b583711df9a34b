/*
 * Holds one mission stage row. Read calls Load, then reads the group, three strings, the
 * difficulty and the previous and next stage indexes. It then reads five reward types, counting
 * those not None, followed by three five-slot reward arrays and four cue levels.
 */
using System;

namespace LordeTec
{
	public class BS_MISSIONSTAGE : BS_BASE_DATA
	{
		public int missionGroup;

		public string stageTitle_Loc;

		public string stageNote;

		public string missionPath;

		public int difficultyLevel;

		public int prevStageIndex;

		public int nextStageIndex;

		public BS_DATA.SINGLE_MISSION_REWARD_TYPE[] rewardType;

		public int rewardCount;

		public int[] rewardIndex;

		public int[] rewardParam1;

		public int[] rewardParam2;

		public int[] cueLevels;

		public BS_MISSIONSTAGE()
		{
			this.rewardType = new BS_DATA.SINGLE_MISSION_REWARD_TYPE[5];
			this.rewardIndex = new int[5];
			this.rewardParam1 = new int[5];
			this.rewardParam2 = new int[5];
			this.cueLevels = new int[4];
		}

		public override bool Read(TextAssetReader reader)
		{
			bool result;
			try
			{
				this.Load(reader);
				this.missionGroup = reader.ReadInt32();
				// The data stores the note before the title, the reverse of the field
				// declarations. Swapping these reads would exchange the two strings.
				this.stageNote = reader.ReadString();
				this.stageTitle_Loc = reader.ReadString();
				this.missionPath = reader.ReadString();
				this.difficultyLevel = reader.ReadInt32();
				this.prevStageIndex = reader.ReadInt32();
				this.nextStageIndex = reader.ReadInt32();
				// Reset first so a repeated Read counts afresh. Example: types A, None, B, None,
				// None give rewardCount 2. Filled slots need not be contiguous.
				this.rewardCount = 0;
				for (int i = 0; i < 5; i++)
				{
					this.rewardType[i] = (BS_DATA.SINGLE_MISSION_REWARD_TYPE)reader.ReadInt32();
					if (this.rewardType[i] != BS_DATA.SINGLE_MISSION_REWARD_TYPE.None)
					{
						this.rewardCount++;
					}
				}
				for (int i = 0; i < 5; i++)
				{
					this.rewardIndex[i] = reader.ReadInt32();
				}
				for (int i = 0; i < 5; i++)
				{
					this.rewardParam1[i] = reader.ReadInt32();
				}
				for (int i = 0; i < 5; i++)
				{
					this.rewardParam2[i] = reader.ReadInt32();
				}
				for (int i = 0; i < 4; i++)
				{
					this.cueLevels[i] = reader.ReadInt32();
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
