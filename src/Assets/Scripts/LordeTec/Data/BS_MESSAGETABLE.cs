/*
 * Holds one message row. Read calls Load, then reads the shop index, dialogue key, icon path, icon
 * name and memo in that order, and logs any failure and returns false.
 */
using System;

namespace LordeTec
{
    public class BS_MESSAGETABLE : BS_BASE_DATA
    {
        public BS_MESSAGETABLE()
        {
        }

        public int ShopIndex { get; private set; }

        public int Dialogue { get; private set; }

        public string Icon_Path { get; private set; }

        public string Icon_Name { get; private set; }

        public string Memo { get; private set; }

        public override bool Read(TextAssetReader reader)
        {
            try
            {
                Load(reader);
                // The two integers precede the three strings, so this order must match the stored
                // layout.
                ShopIndex = reader.ReadInt32();
                Dialogue = reader.ReadInt32();
                Icon_Path = reader.ReadString();
                Icon_Name = reader.ReadString();
                Memo = reader.ReadString();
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
