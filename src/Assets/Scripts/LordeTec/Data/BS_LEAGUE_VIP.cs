/*
 * Holds one league VIP row. Read calls Load, then reads six integers for free coins, attendance,
 * bonus, spin, gacha drop and daily count in that order, and logs any failure and returns false.
 */
using System;

namespace LordeTec
{
    public class BS_LEAGUE_VIP : BS_BASE_DATA
    {
        public BS_LEAGUE_VIP()
        {
        }

        public int vipFreecoin { get; private set; }

        public int vipAttendance { get; private set; }

        public int vipBonus { get; private set; }

        public int vipSpin { get; private set; }

        public int vipGachaDrop { get; private set; }

        public int vipDailyCount { get; private set; }

        public override bool Read(TextAssetReader reader)
        {
            try
            {
                Load(reader);
                vipFreecoin = reader.ReadInt32();
                vipAttendance = reader.ReadInt32();
                vipBonus = reader.ReadInt32();
                vipSpin = reader.ReadInt32();
                vipGachaDrop = reader.ReadInt32();
                vipDailyCount = reader.ReadInt32();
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
