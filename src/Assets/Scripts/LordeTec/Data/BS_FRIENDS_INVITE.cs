/*
 * Holds one friend-invite row with four fixed slots. The constructor allocates the three
 * four-element arrays, and Read fills them after Load, the memo and the count, logging and
 * returning false on failure.
 */
using System;

namespace LordeTec
{
    public class BS_FRIENDS_INVITE : BS_BASE_DATA
    {
        /// <summary>
        /// Sets the length of all three arrays and the number of slots Read always consumes.
        /// </summary>
        private readonly int SIZE = 4;

        public BS_FRIENDS_INVITE()
        {
            fInvite_Type = new int[SIZE];
            fInvite_ItemIndex = new int[SIZE];
            fInvite_Value = new int[SIZE];
        }

        public string fInvite_Memo { get; private set; }

        public int fInvite_Count { get; private set; }

        public int[] fInvite_Type { get; private set; }

        public int[] fInvite_ItemIndex { get; private set; }

        public int[] fInvite_Value { get; private set; }


        public override bool Read(TextAssetReader reader)
        {
            try
            {
                Load(reader);
                fInvite_Memo = reader.ReadString();
                // fInvite_Count is read but does not bound the loop; all four slots are read
                // whatever it holds.
                fInvite_Count = reader.ReadInt32();
                // Slots are stored interleaved: type, item index and value for slot 0, then slot
                // 1, and so on. That makes twelve integers after the count.
                for (var i = 0; i < SIZE; i++)
                {
                    fInvite_Type[i] = reader.ReadInt32();
                    fInvite_ItemIndex[i] = reader.ReadInt32();
                    fInvite_Value[i] = reader.ReadInt32();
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
