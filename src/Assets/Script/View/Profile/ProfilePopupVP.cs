/*
 * Holds the inspector references that the profile popup controller writes to. ProfileInfo and
 * LoadingAnimation are swapped while user data loads, and the controller toggles
 * OpponentScoreLabel's parent rather than the label itself.
 */
using UnityEngine;

public class ProfilePopupVP : PopupVP
{
	#region Custom UI references
    public GameObject ProfileInfo;
    public GameObject LoadingAnimation;
    public CueProfileInfoVP CueProfileInfoVP;

    [Header("ProfileInfo")]
    public UITexture MainProfilePicture;
    public UISprite GradeSprite;
    public UILabel UserNameLabel;
    public UILabel LvlLabel;
    public UILabel LocationLabel;
    public UILabel TitleLabel;
    public UILabel RankLabel;
    public UILabel TotalRankingLabel;
    public UILabel OpponentScoreLabel;
    public UISprite ProfileBorder;

    [Header("StatsInfo")]
    public UILabel WinInARowLabel;
    public UILabel PoolWinRateLabel;
    public UILabel CushionWinRateLabel;
    public UILabel TotalWinningsLabel;

    public UILabel ClubNameLabel;

    public UISprite ClubEmblem;
    public UISprite ClubBorder;

    [Header("Button")]
    public UIButtonX InviteClubButton;
	#endregion
}
