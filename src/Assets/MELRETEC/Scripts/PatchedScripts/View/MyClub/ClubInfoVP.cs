/*
 * Shows a club summary card in one of three states (loading, no data or filled) by toggling the
 * Data, LoadingAnimation and NoDataLabel objects.
 */
using UnityEngine;

public class ClubInfoVP : ViewPresentation
{
    [Header("Object")]
    public GameObject LoadingAnimation;
    public GameObject NoDataLabel;
    public GameObject Data;

    [Header("Sprites")]
    public UISprite ClubSprite;
    public UISprite ClubLvlSprite;
    public UISprite ClubBattleRankSprite;
    public UISprite ClubBorder;

    [Header("Labels")]
    public UILabel ClubName;
    public UILabel ClubLvl;
    public UILabel ClubMemberCount;
    public UILabel ClubTotalRank;
    public UILabel ClubWeeklyRank;
    public UILabel ClubTotalPoint;
    public UILabel ClubWeeklyPoint;
    public UILabel ClubBattleRank;
    public UILabel ClubIntro;

    /// <summary>
    /// Each Show resets the card to the loading state until Set or NoData(true) is called.
    /// </summary>
    public override void Show()
    {
        Data.SetActive(false);
        LoadingAnimation.SetActive(true);
        NoDataLabel.SetActive(false);
        base.Show();
    }

    /// <summary>
    /// NoData(false) leaves the current state unchanged; only true switches the card to the no-data
    /// label.
    /// </summary>
    public void NoData(bool noData)
    {
        if (!noData)
        {
            return;
        }

        Data.SetActive(false);
        LoadingAnimation.SetActive(false);
        NoDataLabel.SetActive(true);
    }

    /// <summary>
    /// Switches to the data state and fills the labels from ClubData. The member count goes through
    /// a template with count and maximum, and the total and weekly ranks use the same rank template
    /// as LastWeekRankString.
    /// </summary>
    public void Set(ClubData data)
    {
        Data.SetActive(true);
        LoadingAnimation.SetActive(false);
        NoDataLabel.SetActive(false);

        ClubName.text = data.Name;
        ClubLvl.text = data.Level.ToString();

        ClubSprite.spriteName = data.EmblemSprite;
        GeneralUtils.BorderSetting(false, ClubBorder, data.EmblemBorder);

        ClubMemberCount.text = string.Format(Localization.Get("22000629"), data.MemberCount, data.MaxMemberCount);

        ClubTotalRank.text = string.Format(Localization.Get("22000572"), data.TotalRank);
        ClubWeeklyRank.text = string.Format(Localization.Get("22000572"), data.WeeklyRank);
        ClubTotalPoint.text = data.TotalScore.ToString();
        ClubWeeklyPoint.text = data.WeeklyScore.ToString();
        ClubBattleRank.text = data.LastWeekRankString;

        ClubIntro.text = data.Description;
    }
}
