/*
 * Shows one entry of last week's ranking. Awake wires both the profile picture button and the
 * whole card to the profile popup. Set activates the card, fills the labels, picture and border,
 * and gives both buttons the entry's user serial as ID.
 */
using UnityEngine;
using LordeTec;

public class LastWeekRankCardVP : ViewPresentation
{
    public UILabel PlayerNameLabel;
    public UILabel PlayerLvlLabel;
    public UILabel PlayerMoneyLabel;
    public UILabel PlayerLocationLabel;
    public UISprite PlayerLvlSprite;
    public UITexture PlayerProfileImage;
    public UIButtonX PlayerProfileButton;
    public UIButtonX CardButton;
    public UISprite MedalSprite;
    public UISprite profileBorder;

    protected override void UnityAwake()
    {
        base.UnityAwake();
        PlayerProfileButton.Clicked += ReferenceManager.ShowProfilePopup;
        CardButton.Clicked += ReferenceManager.ShowProfilePopup;
    }

    public void Set(LastWeekResult ranking)
    {
        gameObject.SetActive(true);
        PlayerNameLabel.text = ranking.nickname;
        PlayerLvlLabel.text = ranking.lvl.ToString();
        PlayerMoneyLabel.text = ranking.score.ToString();
        PlayerLocationLabel.text = GeneralUtils.ProcessLocation(ranking.location);
        PlayerLvlSprite.spriteName = GeneralUtils.GradeSprite(ranking.grade);
        // Every rank maps to a medal sprite name by concatenation, for example rank 2 gives
        // "rank_2"; no rank range is checked here.
        MedalSprite.spriteName = "rank_" + ranking.rank;
        PlayerProfileButton.ID = ranking.userSerial;
        CardButton.ID = ranking.userSerial;
        NetData.Instant.GetOtherPricture(PlayerProfileImage, ranking.avatar, ranking.profileImageUrl);
        GeneralUtils.BorderSetting(true, profileBorder, ranking.profileBorder);
    }
}
