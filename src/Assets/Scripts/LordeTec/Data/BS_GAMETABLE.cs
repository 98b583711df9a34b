/*
 * Holds one game-room row. Read calls Load, then reads flags, enum codes, localization keys, asset
 * names and numeric settings in one fixed order. Integer flags become bools, and enum columns are
 * cast. Text columns are resolved through Localization.Get at read time, and the prize gold is
 * scaled before storing. Any exception is logged and Read returns false.
 */
using System;
using UnityEngine;

namespace LordeTec
{
    public class BS_GAMETABLE : BS_BASE_DATA
    {
        /// <summary>
        /// A public field that Read never assigns, so it stays false unless set elsewhere.
        /// </summary>
        public bool game_CrossPromotion;

        public BS_GAMETABLE() {}

        public bool game_ServiceType { get; private set; }

        public bool game_AIMode { get; private set; }

        public string game_Memo { get; private set; }

        public bool game_GeoMatch { get; private set; }

        public BS_DATA.EGAME_ROOM_TYPE game_RoomType { get; private set; }

        public string game_RoomName { get; private set; }

        public string game_RoomHint1 { get; private set; }

        public string game_RoomHint2 { get; private set; }

        public string game_RoomHint3 { get; private set; }

        public string game_RoomHint4 { get; private set; }

        public string game_RoomIcon { get; private set; }

        public string game_RoomBG { get; private set; }

        public string game_RoomTable { get; private set; }

        public BS_DATA.EGAME_ROOM_RULE1 game_RoomRule1 { get; private set; }

        public string game_RoomRule1_Desc { get; private set; }

        public BS_DATA.EGAME_ROOM_RULE2 game_RoomRule2 { get; private set; }

        public string game_RoomRule2_Desc { get; private set; }

        public BS_DATA.EGAME_ROOM_TIMERULE game_TimeRule { get; private set; }

        public int game_Time { get; private set; }

        public int game_TurnTimePercent { get; private set; }

        public int game_TargetScore { get; private set; }

        public int game_RoomEntranceLv { get; private set; }

        public int game_RoomEntranceMoney { get; private set; }

        public BS_DATA.EGAME_ROOM_PRIZERULE game_RoomPrizeRule { get; private set; }

        public int game_RoomPrizeGold { get; private set; }

        public int game_RoomScoreGold { get; private set; }

        public int game_RoomWinEXP { get; private set; }

        public int game_RoomLoseEXP { get; private set; }

        public int game_DropIndex { get; private set; }

        public int game_ClubPoint { get; private set; }

        public BS_DATA.EGAME_TABLE_MODE game_Table_Mode { get; private set; }

        public int game_Reserved_1 { get; private set; }

        /// <summary>
        /// The read order below is the stored column order and differs from the property
        /// declaration order; only the read order matters.
        /// </summary>
        public override bool Read(TextAssetReader reader)
        {
            try
            {
                Load(reader);
                // Only exactly 1 becomes true, so stored values such as 2 or -1 read as false.
                game_ServiceType = reader.ReadInt32() == 1;
                game_AIMode = reader.ReadInt32() == 1;
                game_Memo = reader.ReadString();
                // The cast does not check range, so an unnamed code such as 0 is kept as an
                // EGAME_ROOM_TYPE value instead of failing.
                game_RoomType = (BS_DATA.EGAME_ROOM_TYPE)reader.ReadInt32();
                game_GeoMatch = reader.ReadInt32() == 1;
                // The column holds an integer key that is turned into its decimal string, so 1021
                // becomes "1021". The property stores whatever Localization.Get returns, fixed at
                // the time Read runs.
                game_RoomName = Localization.Get(reader.ReadInt32().ToString());
                game_RoomHint1 = Localization.Get(reader.ReadInt32().ToString());
                game_RoomHint2 = Localization.Get(reader.ReadInt32().ToString());
                game_RoomHint3 = Localization.Get(reader.ReadInt32().ToString());
                game_RoomHint4 = Localization.Get(reader.ReadInt32().ToString());
                game_RoomIcon = reader.ReadString();
                game_RoomBG = reader.ReadString();
                game_RoomTable = reader.ReadString();
                // Rule, time-rule, prize-rule and table-mode columns are cast the same way,
                // without validation.
                game_RoomRule1 = (BS_DATA.EGAME_ROOM_RULE1)reader.ReadInt32();
                game_RoomRule1_Desc = Localization.Get(reader.ReadInt32().ToString());
                game_RoomRule2 = (BS_DATA.EGAME_ROOM_RULE2)reader.ReadInt32();
                game_RoomRule2_Desc = Localization.Get(reader.ReadInt32().ToString());
                game_TimeRule = (BS_DATA.EGAME_ROOM_TIMERULE)reader.ReadInt32();
                game_Time = reader.ReadInt32();
                game_TurnTimePercent = reader.ReadInt32();
                game_TargetScore = reader.ReadInt32();
                game_RoomEntranceLv = reader.ReadInt32();
                game_RoomEntranceMoney = reader.ReadInt32();
                game_RoomPrizeRule = (BS_DATA.EGAME_ROOM_PRIZERULE)reader.ReadInt32();

                // The stored prize is scaled to 95% and rounded up, so 1000 gives 950 and 999
                // gives ceil(949.05) = 950. The property never holds the raw column value.
                game_RoomPrizeGold = Mathf.CeilToInt(reader.ReadInt32() * 0.95f);


                game_RoomScoreGold = reader.ReadInt32();
                game_RoomWinEXP = reader.ReadInt32();
                game_RoomLoseEXP = reader.ReadInt32();
                game_DropIndex = reader.ReadInt32();
                game_ClubPoint = reader.ReadInt32();
                game_Table_Mode = (BS_DATA.EGAME_TABLE_MODE)reader.ReadInt32();
                // Still read so the row's values are consumed in step with the stored layout.
                game_Reserved_1 = reader.ReadInt32();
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
