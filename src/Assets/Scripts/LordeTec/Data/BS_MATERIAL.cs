/*
 * Holds one material row. Read calls Load, then reads the type, name key, memo, three parameters,
 * the icon path and name, and the grade in that order. The first exception is logged and makes
 * Read return false.
 */
using System;

namespace LordeTec
{
    public class BS_MATERIAL : BS_BASE_DATA
    {
        public BS_MATERIAL()
        {
        }

        public int Material_Type { get; private set; }

        public int Material_Name { get; private set; }

        public string Memo { get; private set; }

        public int Param1 { get; private set; }

        public int Param2 { get; private set; }

        public int Param3 { get; private set; }

        public string Icon_Path { get; private set; }

        public string Icon_Name { get; private set; }

        public int Grade { get; private set; }

        public override bool Read(TextAssetReader reader)
        {
            try
            {
                Load(reader);
                Material_Type = reader.ReadInt32();
                // Kept as a raw integer key, not resolved to text here.
                Material_Name = reader.ReadInt32();
                // The memo string sits between integer columns, so its position in the read order
                // matters as much as the numbers.
                Memo = reader.ReadString();
                Param1 = reader.ReadInt32();
                Param2 = reader.ReadInt32();
                Param3 = reader.ReadInt32();
                // Icon path and file name are stored as two separate strings and are not combined
                // here.
                Icon_Path = reader.ReadString();
                Icon_Name = reader.ReadString();
                Grade = reader.ReadInt32();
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
