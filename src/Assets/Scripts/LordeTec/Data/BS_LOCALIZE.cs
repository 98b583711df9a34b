/*
 * Holds one localization row. Read calls Load, then reads eight language strings and a description
 * note, all as raw text in stored order. Any exception is logged and makes Read return false.
 */
using System;

namespace LordeTec
{
    public class BS_LOCALIZE : BS_BASE_DATA
    {
        public BS_LOCALIZE()
        {
        }

        public string localize_korean { get; private set; }

        public string localize_english { get; private set; }

        public string localize_japanese { get; private set; }

        public string localize_chinese { get; private set; }

        public string localize_thai { get; private set; }

        public string localize_french { get; private set; }

        public string localize_dutch { get; private set; }

        public string localize_russian { get; private set; }

        public string localize_descNote { get; private set; }

        public override bool Read(TextAssetReader reader)
        {
            try
            {
                Load(reader);
                // Columns come in a fixed order, Korean first and the description note last.
                // Supporting another language means inserting a read at its exact stored position.
                localize_korean = reader.ReadString();
                localize_english = reader.ReadString();
                localize_japanese = reader.ReadString();
                localize_chinese = reader.ReadString();
                localize_thai = reader.ReadString();
                localize_french = reader.ReadString();
                localize_dutch = reader.ReadString();
                localize_russian = reader.ReadString();
                localize_descNote = reader.ReadString();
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
