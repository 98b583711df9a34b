/*
 * Holds one gold-table row. Read calls Load, then reads the memo, type, a 64-bit reward value and
 * five integer rates in that order, and logs any failure and returns false.
 */
using System;

namespace LordeTec
{
    public class BS_GOLDTABLE : BS_BASE_DATA
    {
        public BS_GOLDTABLE()
        {
        }

        public string Memo { get; private set; }

        public int Type { get; private set; }

        public long reward_Value { get; private set; }

        public int reward_Rate1 { get; private set; }

        public int reward_Rate2 { get; private set; }

        public int reward_Rate3 { get; private set; }

        public int reward_Rate4 { get; private set; }

        public int reward_Rate5 { get; private set; }

        public override bool Read(TextAssetReader reader)
        {
            try
            {
                Load(reader);
                Memo = reader.ReadString();
                Type = reader.ReadInt32();
                // The only 64-bit column; reading it with ReadInt32 would shift all five rates
                // that follow.
                reward_Value = reader.ReadInt64();
                reward_Rate1 = reader.ReadInt32();
                reward_Rate2 = reader.ReadInt32();
                reward_Rate3 = reader.ReadInt32();
                reward_Rate4 = reader.ReadInt32();
                reward_Rate5 = reader.ReadInt32();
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
