/*
 * Holds one league row. Read calls Load, then reads the memo, a type cast to LEAGUE_TYPE and
 * thirteen integers for naming, promotion, demotion, rewards and the VIP link. The first exception
 * is logged and makes Read return false.
 */
using System;

namespace LordeTec
{
    public class BS_LEAGUETABLE : BS_BASE_DATA
    {
        public BS_LEAGUETABLE() {}

        public string league_Memo { get; private set; }

        public BS_DATA.LEAGUE_TYPE league_Type { get; private set; }

        public int league_Name { get; private set; }

        public int league_RankHint { get; private set; }

        public int league_promotionIndex { get; private set; }

        public int league_promotionTournamentIndex1 { get; private set; }

        public int league_promotionTournamentIndex2 { get; private set; }

        public int league_promotionTournamentWinCnt { get; private set; }

        public int league_promotionRanking { get; private set; }

        public int league_demotionIndex { get; private set; }

        public int league_demotionRanking { get; private set; }

        public int league_dailyReward { get; private set; }

        public int league_weeklyRewardIndex { get; private set; }

        public int league_monthlyRewardIndex { get; private set; }

        public int league_VIPIndex { get; private set; }


        public override bool Read(TextAssetReader reader)
        {
            try
            {
                Load(reader);
                league_Memo = reader.ReadString();
                // LEAGUE_TYPE starts at 1, and the cast accepts any stored value, including 0 or
                // ones past the last member.
                league_Type = (BS_DATA.LEAGUE_TYPE)reader.ReadInt32();
                // Kept as a raw integer; unlike the game-room row, name and hint keys are not
                // resolved through Localization here.
                league_Name = reader.ReadInt32();
                league_RankHint = reader.ReadInt32();
                // The promotion, demotion, reward and VIP columns are stored as plain integers,
                // and this class does not look them up. Their order here must match the stored
                // layout exactly.
                league_promotionIndex = reader.ReadInt32();
                league_promotionTournamentIndex1 = reader.ReadInt32();
                league_promotionTournamentIndex2 = reader.ReadInt32();
                league_promotionTournamentWinCnt = reader.ReadInt32();
                league_promotionRanking = reader.ReadInt32();
                league_demotionIndex = reader.ReadInt32();
                league_demotionRanking = reader.ReadInt32();
                league_dailyReward = reader.ReadInt32();
                league_weeklyRewardIndex = reader.ReadInt32();
                league_monthlyRewardIndex = reader.ReadInt32();
                league_VIPIndex = reader.ReadInt32();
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
