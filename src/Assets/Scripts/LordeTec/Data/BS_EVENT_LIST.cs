/*
 * Holds one event-list row. Read calls Load, then reads eight integers followed by the image URL
 * and memo strings, and logs any failure and returns false.
 */
using System;

namespace LordeTec
{
    public class BS_EVENT_LIST : BS_BASE_DATA
    {
        public BS_EVENT_LIST()
        {
        }

        /// <summary>
        /// These properties have public setters, unlike the other rows here, so callers can change
        /// values after Read.
        /// </summary>
        public int Event_Type { get; set; }

        public int Param1 { get; set; }

        public int Param2 { get; set; }

        public int Param3 { get; set; }

        public int Param4 { get; set; }

        public int Tab { get; set; }

        public int Tab_Order { get; set; }

        public int Event_Name { get; set; }

        public string Img_URL { get; set; }

        public string Memo { get; set; }

        public override bool Read(TextAssetReader reader)
        {
            try
            {
                Load(reader);
                // The eight integers precede both strings in the stored layout; reordering these
                // reads misaligns every later field.
                Event_Type = reader.ReadInt32();
                Param1 = reader.ReadInt32();
                Param2 = reader.ReadInt32();
                Param3 = reader.ReadInt32();
                Param4 = reader.ReadInt32();
                Tab = reader.ReadInt32();
                Tab_Order = reader.ReadInt32();
                Event_Name = reader.ReadInt32();
                Img_URL = reader.ReadString();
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
