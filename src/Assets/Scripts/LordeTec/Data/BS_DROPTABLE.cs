/*
 * Holds one drop-table row. Read calls Load, then fills the memo and seven integers in stored
 * order, and returns false after logging if any read throws.
 */
using System;

namespace LordeTec
{
    public class BS_DROPTABLE : BS_BASE_DATA
    {
        public BS_DROPTABLE()
        {
        }

        public string Memo { get; private set; }

        public int DropIndex { get; private set; }

        public int DropGroup { get; private set; }

        public int DropType { get; private set; }

        public int DropItem { get; private set; }

        public int Param1 { get; private set; }

        public int Param2 { get; private set; }

        public int Rate { get; private set; }

        public override bool Read(TextAssetReader reader)
        {
            try
            {
                // Load runs before this row's own fields. The reads are positional, so moving any
                // line shifts every later value.
                Load(reader);
                Memo = reader.ReadString();
                DropIndex = reader.ReadInt32();
                DropGroup = reader.ReadInt32();
                DropType = reader.ReadInt32();
                DropItem = reader.ReadInt32();
                Param1 = reader.ReadInt32();
                Param2 = reader.ReadInt32();
                Rate = reader.ReadInt32();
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
