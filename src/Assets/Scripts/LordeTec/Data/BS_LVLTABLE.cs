/*
 * Holds one level row. Read calls Load, then reads the level, the EXP needed, a cast reward type,
 * the reward value and a title key resolved through Localization.Get. Any failure is logged and
 * Read returns false.
 */
using System;

namespace LordeTec
{
    public class BS_LVLTABLE : BS_BASE_DATA
    {
        public BS_LVLTABLE() {}

        public int lvl_LvL { get; private set; }

        public int lvl_NeedEXP { get; private set; }

        public BS_DATA.ELVL_LVLUP_REWARD_TYPE lvl_LvLUpRewardType { get; private set; }

        public int lvl_LvLUpRewardValue { get; private set; }

        public string lvl_Title { get; private set; }

        public override bool Read(TextAssetReader reader)
        {
            try
            {
                Load(reader);
                lvl_LvL = reader.ReadInt32();
                lvl_NeedEXP = reader.ReadInt32();
                lvl_LvLUpRewardType = (BS_DATA.ELVL_LVLUP_REWARD_TYPE)reader.ReadInt32();
                lvl_LvLUpRewardValue = reader.ReadInt32();
                // The title column is an integer key; its decimal string is looked up once, so the
                // stored title is fixed at read time.
                lvl_Title = Localization.Get(reader.ReadInt32().ToString());
            }
            catch (Exception exception)
            {
                LogFile.Write(" Read Error cause : " + exception);
                return false;
            }

            return true;
        }
    }
}
