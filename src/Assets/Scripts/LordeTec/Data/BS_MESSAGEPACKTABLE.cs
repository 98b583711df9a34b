/*
 * Holds one message-pack row. Read calls Load, then reads the memo, the pack name key and nine
 * message keys into private fields. It then packs those keys into messagepack_Messages in order
 * and counts the non-zero ones into messagepack_Count. Any exception is logged and makes Read
 * return false.
 */
using System;
using System.Linq;

namespace LordeTec
{
    public class BS_MESSAGEPACKTABLE : BS_BASE_DATA
    {
        /// <summary>
        /// The nine private fields only stage values between the reads and building the array
        /// below.
        /// </summary>
        private int messagepack_Message01;

        private int messagepack_Message02;

        private int messagepack_Message03;

        private int messagepack_Message04;

        private int messagepack_Message05;

        private int messagepack_Message06;

        private int messagepack_Message07;

        private int messagepack_Message08;

        private int messagepack_Message09;

        public BS_MESSAGEPACKTABLE()
        {
            // A nine-element zero array, so messagepack_Messages is non-null even before Read
            // runs.
            messagepack_Messages = new int[9];
        }

        public string messagepack_Memo { get; private set; }

        public int messagepack_PackName { get; private set; }

        public int[] messagepack_Messages { get; private set; }

        public int messagepack_Count { get; private set; }

        public override bool Read(TextAssetReader reader)
        {
            try
            {
                Load(reader);
                messagepack_Memo = reader.ReadString();
                messagepack_PackName = reader.ReadInt32();
                messagepack_Message01 = reader.ReadInt32();
                messagepack_Message02 = reader.ReadInt32();
                messagepack_Message03 = reader.ReadInt32();
                messagepack_Message04 = reader.ReadInt32();
                messagepack_Message05 = reader.ReadInt32();
                messagepack_Message06 = reader.ReadInt32();
                messagepack_Message07 = reader.ReadInt32();
                messagepack_Message08 = reader.ReadInt32();
                messagepack_Message09 = reader.ReadInt32();
                // Replaces the array set in the constructor. Zero keys keep their slots, so
                // positions match the stored columns.
                messagepack_Messages = new[]
                {
                    messagepack_Message01, messagepack_Message02, messagepack_Message03, messagepack_Message04,
                    messagepack_Message05, messagepack_Message06, messagepack_Message07, messagepack_Message08,
                    messagepack_Message09
                };
                // Counts non-zero keys: 101, 102, 0, 104 with the rest 0 gives 3. The count adds
                // to any earlier total and is not reset here, so a fresh instance per row gives
                // that row's count alone.
                foreach (var t in messagepack_Messages.Where(t => t != 0))
                {
                    messagepack_Count++;
                }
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
