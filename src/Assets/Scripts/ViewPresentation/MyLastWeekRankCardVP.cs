/*
 * Shows the player's own result from last week's ranking, or a no-record label when there is none.
 * The record's fields are already formatted strings and are copied straight into the labels.
 */
using UnityEngine;
using LordeTec;

public class MyLastWeekRankCardVP : ViewPresentation
{
    public UILabel NicknameLabel;
    public UILabel RankLabel;
    public UILabel ScoreLabel;
    public UILabel LvlLabel;
    public UILabel LocationLabel;
    public UISprite GradeSprite;
    public UISprite MedalSprite;
    public UITexture ProfileImage;
    public GameObject NoRecordLabel;
    public UISprite ProfileBorder;

    public void Set(LastWeekRankings lastWeekRankings)
    {
        if (lastWeekRankings.MyRecordExists == true)
        {
            var myLastWeekResult = lastWeekRankings.MyLastWeekResult;

            NicknameLabel.text = myLastWeekResult.Nickname;
            LvlLabel.text = myLastWeekResult.Lvl;
            LocationLabel.text = myLastWeekResult.Location;
            ScoreLabel.text = myLastWeekResult.Score;
            GradeSprite.spriteName = myLastWeekResult.GradeSprite;

            // Ranks above 3 get a "# N" label; ranks up to 3 use a medal sprite instead, for
            // example rank 2 gives "rank_2".
            if (myLastWeekResult.Rank > 3)
            {
                RankLabel.text = "# " + myLastWeekResult.Rank;
                RankLabel.gameObject.SetActive(true);
                MedalSprite.gameObject.SetActive(false);
            }
            else
            {
                RankLabel.gameObject.SetActive(false);
                MedalSprite.gameObject.SetActive(true);
                MedalSprite.spriteName = "rank_" + myLastWeekResult.Rank;
            }

            NetData.Instant.GetOtherPricture(ProfileImage, myLastWeekResult.Avatar, myLastWeekResult.Profile);
            GeneralUtils.BorderSetting(true, ProfileBorder, myLastWeekResult.ProfileBorder);

            gameObject.SetActive(true);
            NoRecordLabel.SetActive(false);
        }
        else
        {
            // The card deactivates itself here, so NoRecordLabel can only be seen if it sits
            // outside this card's hierarchy.
            gameObject.SetActive(false);
            NoRecordLabel.SetActive(true);
        }
    }
}
