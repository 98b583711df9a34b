/*
 * Shows one row of the ranking list: player info, a picture, a medal or "# N" rank label and, for
 * rank type 1, a league arrow and label chosen from the player's grade and rank. Both the picture
 * button and the whole card open the profile popup and carry the user serial as ID. The player's
 * own row gets a highlighted background and may show a localized text in place of its rank.
 */
using UnityEngine;
using LordeTec;

public class RankCardVP : ViewPresentation
{
    [HideInInspector]
    public int ID;

    public UILabel PlayerNameLabel;
    public UILabel PlayerRankTitleLabel;
    public UILabel PlayerLvlLabel;
    public UILabel PlayerMoneyLabel;
    public UILabel PlayerLocationLabel;
    public UISprite PlayerLvlSprite;
    public UITexture PlayerProfileImage;
    public UISprite ProfileBorder;
    public UIButtonX PlayerProfileButton;
    public UIButtonX CardButton;
    public UILabel PlayerRankingLabel;
    public UISprite MedalSprite;
    public GameObject MyRankBG;

    [Header("LeagueUpgrade")]
    public GameObject LeagueUpgrade;            //리그 강등 on/off
    public Transform UpgradeArrowTransform;     //리그 강등 방향
    public UISprite UpgradeArrowSprite;         //강둥 화살표
    public UILabel UpgradeLabel;                //강등 Label
    public bool isHideUpgrade;
    /// <summary>
    /// These Euler angles turn the arrow 90 degrees around Z; they are used for the same-grade and
    /// unfinished-requirement cases.
    /// </summary>
    private readonly Vector3 sidewaysVector = new Vector3(0, 0, 90);

    protected override void UnityAwake()
    {
        base.UnityAwake();
        PlayerProfileButton.Clicked += ReferenceManager.ShowProfilePopup;
        CardButton.Clicked += ReferenceManager.ShowProfilePopup;
    }

    public void Set(Ranking ranking)
    {
        // ID holds the rank, while the user serial goes on the two buttons.
        ID = ranking.rank;
        PlayerNameLabel.text = ranking.nickname;
        PlayerRankTitleLabel.text = TableUtil.lvlTable(ranking.lvl).lvl_Title;
        PlayerLvlLabel.text = ranking.lvl.ToString();
        PlayerMoneyLabel.text = ranking.score.ToString();
        PlayerLocationLabel.text = GeneralUtils.ProcessLocation(ranking.location);
        PlayerLvlSprite.spriteName = GeneralUtils.GradeSprite(ranking.grade);

        // The player's own row loads the local main picture; other rows load a picture from their
        // avatar and image URL.
        if (ranking.myRankData == true)
        {
            NetData.Instant.GetMyMainPicture(PlayerProfileImage);
        }
        else
        {
            NetData.Instant.GetOtherPricture(PlayerProfileImage, ranking.avatar, ranking.profileImageUrl);
        }

        GeneralUtils.BorderSetting(true, ProfileBorder, ranking.profileBorder);

        PlayerProfileButton.ID = ranking.userSerial;
        CardButton.ID = ranking.userSerial;

        // Ranks 1 to 3 use a medal sprite such as "rank_1"; from rank 4 on, a "# N" label at size
        // 26 is used.
        if (ranking.rank < 4)
        {
            PlayerRankingLabel.gameObject.SetActive(false);
            MedalSprite.gameObject.SetActive(true);
            MedalSprite.spriteName = "rank_" + ranking.rank;
        }
        else
        {
            MedalSprite.gameObject.SetActive(false);

            PlayerRankingLabel.gameObject.SetActive(true);
            PlayerRankingLabel.text = "# " + ranking.rank;
            PlayerRankingLabel.fontSize = 26;
        }

        if (ranking.myRankData)
        {
            MyRankBG.SetActive(true);

            // With falseData, the own row replaces its rank with localized text at size 14.
            // Otherwise size 26 is set again because a reused card may still hold 14.
            if (ranking.falseData) 
            {
                MedalSprite.gameObject.SetActive(false);
                PlayerRankingLabel.gameObject.SetActive(true);
                PlayerRankingLabel.text = Localization.Get("11200504");
                PlayerRankingLabel.fontSize = 14;
            }
            else 
            {
                PlayerRankingLabel.fontSize = 26;
            }
        }
        else
        {
            MyRankBG.SetActive(false);
        }

        // Rows of other rank types hide the league section and stop here.
        LeagueUpgrade.SetActive(ranking.rankType == 1);

        if (ranking.rankType != 1)
        {
            return;
        }

        // The arrow rotation is reset on every Set, because SameGrade and the
        // unfinished-requirement case rotate it and the card may be reused.
        UpgradeArrowTransform.localRotation = Quaternion.Euler(Vector3.zero);

        // When isHideUpgrade is set, the section stays active but its arrow sprite and label are
        // left unchanged.
        if (isHideUpgrade == false)
        {
            // Grade 101 always shows an upgrade, except on the own row with falseData, where
            // SameGrade then overwrites it.
            if (ranking.grade == 101)
            {
                Upgrade();

                if (ranking.myRankData && ranking.falseData)
                    SameGrade();
            }
            else if (ranking.grade > 101)
            {
                // Above grade 101, rank 1 to 50 upgrades unless the grade is 106, and rank 200 or
                // more downgrades unless the grade is 102; anything else keeps the grade. For
                // example, grade 103 at rank 30 upgrades, while grade 106 at rank 30 and grade 102
                // at rank 250 both keep.
                if (ranking.rank <= 50 && ranking.grade != 106)
                {
                    Upgrade();

                    // When the own row's tournament requirement is unfinished, the up arrow is
                    // turned sideways and a different localized label replaces the upgrade text.
                    if (ranking.myRankData && GeneralUtils.IsMyTournamentRequirementFinished() == false)
                    {
                        UpgradeArrowTransform.localRotation = Quaternion.Euler(sidewaysVector);
                        UpgradeLabel.text = Localization.Get("22000237");
                        UpgradeLabel.overflowMethod = UILabel.Overflow.ResizeFreely;
                    }
                }
                else if (ranking.rank >= 200 && ranking.grade != 102)
                {
                    DownGrade();
                }
                else
                {
                    SameGrade();
                }
            }
            else
            {
                // Below grade 101 only the rank matters: rank 200 or more downgrades, anything
                // less keeps the grade.
                if (ranking.rank >= 200)
                {
                    DownGrade();
                }
                else
                {
                    SameGrade();
                }
            }
        }
    }

    //다운그레이드 Label 세팅
    private void DownGrade()
    {
        // The rotation is not touched here; the arrow keeps the zero rotation Set gave it.
        UpgradeArrowSprite.spriteName = "arrow_rankdown_red";
        UpgradeLabel.text = Localization.Get("22000238");
        UpgradeLabel.overflowMethod = UILabel.Overflow.ResizeFreely;
    }
    //같은등급유지 Label 세팅
    private void SameGrade()
    {
        UpgradeArrowTransform.localRotation = Quaternion.Euler(sidewaysVector);
        UpgradeArrowSprite.spriteName = "arrow_rankdown";
        UpgradeLabel.text = Localization.Get("22000240");
        UpgradeLabel.overflowMethod = UILabel.Overflow.ResizeFreely;
    }
    //업그레이드 Label 세팅
    private void Upgrade()
    {
        // Like DownGrade, this relies on Set having reset the arrow rotation.
        UpgradeArrowSprite.spriteName = "arrow_rankup";
        UpgradeLabel.text = Localization.Get("22000236");
        UpgradeLabel.overflowMethod = UILabel.Overflow.ResizeFreely;
    }
}
