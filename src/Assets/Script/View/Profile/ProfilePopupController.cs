/*
 * Drives the profile popup for either the local player or another user. InitData hides the
 * content, shows a loading animation and requests user info; the MyData and OtherUserData handlers
 * then fill the view and show the content again. For another user in a club, a guild-info request
 * follows, and the model's ReceivedOtherGuildData event calls SetGuildInfo to fill the club row.
 * Leaders and agents can invite a user who has no club, and the invite result comes back through
 * ClubInviteResult as a toast.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using LordeTec;

public class ProfilePopupController : PopupController
{
    #region Variables
    /// <summary>
    /// Static, so every controller instance shares the view and model set by the most recent
    /// constructor.
    /// </summary>
    private static ProfilePopupVP VP;
    private static ProfilePopupModel Model;
    private ProfileAccount myProfileData;
    private UserInfo userInfo;
    /// <summary>
    /// Reused by both win-rate formatters; each call clears it first, so calls must not interleave.
    /// </summary>
    private StringBuilder builder = new StringBuilder();
    //--Popup VP Functions--//
    public ProfilePopupController(PopupVP popupVP) : base(popupVP)
    {
        VP = (ProfilePopupVP)popupVP;
        // A private model per controller, unlike the shared UIModelManager models; guild-info
        // responses reach it through ParseClubInfo.
        Model = new ProfilePopupModel();

        VP.InviteClubButton.Clicked += OnClickInviteClubButton;
        // Cached here and fetched again in PopulateMyProfileInfo if still null.
        myProfileData = NetData.Instant.AccountProfile.account;

        ReferenceManager.OpenProfilePopup += ShowView;
        ReferenceManager.MyData += PopulateMyProfileInfo;
        ReferenceManager.OtherUserData += PopulateOtherProfileInfo;
        ReferenceManager.InviteGuildData += ClubInviteResult;
        ReferenceManager.OtherGuildData += Model.ParseClubInfo;
        // Chains the two events: a guild-info response is parsed into Model.ClubData, then
        // SetGuildInfo draws it.
        Model.ReceivedOtherGuildData += SetGuildInfo;
    }

    public override void Unsubscribe()
    {
        ReferenceManager.OpenProfilePopup -= ShowView;
        ReferenceManager.MyData -= PopulateMyProfileInfo;
        ReferenceManager.OtherUserData -= PopulateOtherProfileInfo;
        ReferenceManager.InviteGuildData -= ClubInviteResult;
        ReferenceManager.OtherGuildData -= Model.ParseClubInfo;
        Model.ReceivedOtherGuildData -= SetGuildInfo;
        base.Unsubscribe();
    }

    protected override void InitData()
    {
        // Hides the content and the invite button until a response arrives; the populate methods
        // reverse this.
        VP.ProfileInfo.SetActive(false);
        VP.LoadingAnimation.SetActive(true);
        VP.InviteClubButton.gameObject.SetActive(false);
        long userSerial;
        // A button whose name parses as a number supplies the user serial directly; otherwise the
        // serial comes from the clicked UIButtonX's ID.
        if (Int64.TryParse(UIButton.current.name, out userSerial))
        {//Debug
        }
        else
        {
            userSerial = UIButtonX.current.ID;
        }
        // The reply is handled by the populate methods subscribed in the constructor, not here.
        NetworkSession.Instant.On_rq_user_info(userSerial);
    }
    //--ShowView Functions--//    
    public void PopulateMyProfileInfo()
    {
        // Responses that arrive while the popup is closed are ignored.
        if (!VP.IsActive)
            return;

        if (myProfileData == null)
        {
            myProfileData = NetData.Instant.AccountProfile.account;
        }

        NetData.Instant.GetMyMainPicture(VP.MainProfilePicture);
        VP.UserNameLabel.text = myProfileData.nickName;
        VP.LvlLabel.text = myProfileData.lv.ToString();
        VP.LocationLabel.text = "[ " + GeneralUtils.ProcessLocation(myProfileData.location) + " ]";
        VP.TitleLabel.text = TableUtil.lvlTable(myProfileData.lv).lvl_Title;
        VP.RankLabel.text = GeneralUtils.LeagueName(myProfileData.grade);
        // Strips the last three characters of the league name; the name must be at least three
        // characters long or Remove throws.
        VP.RankLabel.text = VP.RankLabel.text.Remove(VP.RankLabel.text.Length - 3);
        VP.GradeSprite.spriteName = GeneralUtils.MyGradeSprite();
        VP.PoolWinRateLabel.text = MyWinRateText(0);
        VP.CushionWinRateLabel.text = MyWinRateText(2);
        VP.WinInARowLabel.text = myProfileData.consWinCnt.ToString();
        VP.TotalWinningsLabel.text = GlobalUtility.Add2Comma(myProfileData.wonPrize.ToString());
        //--Populate Club Data--//
        if (UIModelManager.MyClub.MyClubData.GuildSerial != 0)//Joined a cluband has data
        {
            VP.ClubNameLabel.text = UIModelManager.MyClub.MyClubData.Name;
            VP.ClubEmblem.spriteName = UIModelManager.MyClub.MyClubData.EmblemSprite;
            VP.ClubEmblem.gameObject.SetActive(true);
            GeneralUtils.BorderSetting(false, VP.ClubBorder, Model.ClubData.EmblemBorder);
        }
        else//Did not join a club
        {
            string clubJoinText = Localization.Get("22010093"); //Join a club
            VP.ClubNameLabel.text = clubJoinText;
            VP.ClubEmblem.gameObject.SetActive(false);
        }
        PopulateCueData(true);

        VP.ProfileInfo.SetActive(true);
        VP.LoadingAnimation.SetActive(false);

        // A rank of 0 shows localized text instead of "#0".
        if (myProfileData.totalRank == 0)
            VP.TotalRankingLabel.text = Localization.Get("22000364");
        else
            VP.TotalRankingLabel.text = "#" + myProfileData.totalRank;

        //--Hide Extra Labels--//
        VP.OpponentScoreLabel.transform.parent.gameObject.SetActive(false);

        // The profile border follows the local account's own club membership and is shown only
        // when its guildSerial is non-zero.
        if (NetData.Instant.AccountProfile.account.guildSerial != 0)
        {
            VP.ProfileBorder.gameObject.SetActive(true);
            GeneralUtils.BorderSetting(true, VP.ProfileBorder, NetData.Instant.AccountProfile.account.profileBorder);
        }
        else
        {
            VP.ProfileBorder.gameObject.SetActive(false);
        }
    }

    public void PopulateOtherProfileInfo()
    {
        if (!VP.IsActive)
            return;

        // Stored in a field because SetGuildInfo, the win-rate text, the cue data and both invite
        // handlers read it later.
        userInfo = NetData.Instant.UserInfo;

        // The invite button appears only when the local player is their club's leader or agent and
        // the viewed user has guildSerial 0.
        if (myProfileData.serialID == UIModelManager.MyClub.MyClubData.LeaderSerial || myProfileData.serialID == UIModelManager.MyClub.MyClubData.AgentSerial)//Leader/Agent
        {
            if (userInfo.guildSerial == 0)
            {
                VP.InviteClubButton.gameObject.SetActive(true);
            }
            else
            {
                VP.InviteClubButton.gameObject.SetActive(false);
            }
        }
        else
        {
            VP.InviteClubButton.gameObject.SetActive(false);
        }

        NetData.Instant.GetOtherPricture(VP.MainProfilePicture, userInfo.avatar, userInfo.profile);

        VP.UserNameLabel.text = userInfo.nickname;
        VP.LvlLabel.text = userInfo.lv.ToString(); ;
        VP.LocationLabel.text = "[ " + GeneralUtils.ProcessLocation(userInfo.location) + " ]";
        VP.TitleLabel.text = TableUtil.lvlTable(userInfo.lv).lvl_Title;
        VP.RankLabel.text = GeneralUtils.LeagueName(userInfo.grade);
        // Same three-character trim as for the local profile.
        VP.RankLabel.text = VP.RankLabel.text.Remove(VP.RankLabel.text.Length - 3);
        VP.GradeSprite.spriteName = GeneralUtils.GradeSprite(NetData.Instant.UserInfo.grade);
        VP.PoolWinRateLabel.text = UserWinRateText(0);
        VP.CushionWinRateLabel.text = UserWinRateText(2);
        VP.WinInARowLabel.text = userInfo.consWinCnt.ToString();
        VP.TotalWinningsLabel.text = GlobalUtility.Add2Comma(userInfo.wonPrize.ToString());

        // For a club member the club row is filled later by SetGuildInfo, after the guild-info
        // response; without a club it is filled right away.
        if (userInfo.guildSerial != 0)//Joined Club
        {
            NetworkSession.Instant.On_rq_guild_info(userInfo.guildSerial);
            // Marks the pending request as another user's guild; ParseClubInfo clears it again.
            NetData.Instant.isOtherGuildInfo = true;
        }
        else
        {
            SetGuildInfo();
        }

        PopulateCueData(false);

        VP.ProfileInfo.SetActive(true);
        VP.LoadingAnimation.SetActive(false);

        if(userInfo.totalRank == 0)
            VP.TotalRankingLabel.text = Localization.Get("22000364");
        else
            VP.TotalRankingLabel.text = "#" + userInfo.totalRank;

        // Shown again here because PopulateMyProfileInfo hides the same object.
        VP.OpponentScoreLabel.transform.parent.gameObject.SetActive(true);

        VP.OpponentScoreLabel.text = userInfo.myWinCount + Localization.Get("22000195") + " / " + userInfo.myLoseCount + Localization.Get("22000196");

        //Set Border
        if (userInfo.guildSerial != 0)
        {
            GeneralUtils.BorderSetting(true, VP.ProfileBorder, userInfo.profileBorder);
        }
        else
        {
            VP.ProfileBorder.gameObject.SetActive(false);
        }
    }

    private void SetGuildInfo()
    {
        // Branches on the viewed user's guildSerial, so it relies on userInfo set by
        // PopulateOtherProfileInfo even when raised from the model event.
        if (userInfo.guildSerial != 0)
        {
            VP.ClubEmblem.gameObject.SetActive(true);
            VP.ClubNameLabel.text = Model.ClubData.Name;
            VP.ClubEmblem.spriteName = Model.ClubData.EmblemSprite;
            GeneralUtils.BorderSetting(false, VP.ClubBorder, Model.ClubData.EmblemBorder);
        }
        else
        {
            VP.ClubEmblem.gameObject.SetActive(false);
            string clubJoinText = Localization.Get("22010093"); //Join a club
            VP.ClubNameLabel.text = clubJoinText;
            // Also hides the club border, which the club branch styles through BorderSetting.
            VP.ClubBorder.gameObject.SetActive(false);
        }
    }

    private void PopulateCueData(bool myProfile)
    {
        if (myProfile)
        {
            VP.CueProfileInfoVP.Set(CueModel.MyEquippedCueData());
        }
        else
        {
            VP.CueProfileInfoVP.Set(CueModel.CreateProfileCueData(userInfo));
        }
    }

    /// <summary>
    /// Formats wins / losses with a colored percentage for slot i of playCnt and winCnt; callers
    /// pass 0 for the pool label and 2 for the cushion label. Losses are plays minus wins. Example:
    /// 3 wins in 5 plays gives 60, colored GoodGreen, as "3&lt;win&gt; / 2&lt;loss&gt;&lt;color&gt;
    /// (60%)[-]"; 0 plays gives 0% in BadRed.
    /// </summary>
    private string MyWinRateText(int i)
    {
        builder.Length = 0;
        float rate;
        // Guards against dividing by zero for a mode that was never played.
        if (myProfileData.playCnt[i] == 0)
        {
            rate = 0;
        }
        else
        {
            rate = (float)myProfileData.winCnt[i] / (float)myProfileData.playCnt[i] * 100.0f;
        }

        string rateColor;
        // Exactly 50% counts as green.
        if (rate >= 50)//Green
        {
            rateColor = UIDefine.GoodGreen;
        }
        else//Red
        {
            rateColor = UIDefine.BadRed;
        }

        // ToString("#0") rounds to a whole number (2 of 3 gives 67), and "[-]" is NGUI's closing
        // color tag.
        return builder.Append(myProfileData.winCnt[i]).
            Append(Localization.Get("22000195")).Append(" / ").Append(myProfileData.playCnt[i] - myProfileData.winCnt[i]).
            Append(Localization.Get("22000196")).Append(rateColor).Append(" (").Append(rate.ToString("#0")).
            Append("%").Append(")").Append("[-]").ToString();
    }

    /// <summary>
    /// Same formatting as MyWinRateText, but read from the viewed user's userInfo.
    /// </summary>
    private string UserWinRateText(int i)
    {
        builder.Length = 0;
        float rate;
        if (userInfo.playCnt[i] == 0)
        {
            rate = 0;
        }
        else
        {
            rate = ((float)userInfo.winCnt[i] / (float)userInfo.playCnt[i]) * 100.0f;
        }

        string rateColor;
        if (rate >= 50)//Green
        {
            rateColor = UIDefine.GoodGreen;
        }
        else//Red
        {
            rateColor = UIDefine.BadRed;
        }

        return builder.Append(userInfo.winCnt[i]).Append(Localization.Get("22000195")).
          Append(" / ").Append(userInfo.playCnt[i] - userInfo.winCnt[i]).Append(Localization.Get("22000196")).
          Append(rateColor).Append(" (").Append(rate.ToString("#0")).Append("%").Append(")").Append("[-]").ToString();
    }

    /// <summary>
    /// Invites the viewed user; the reply reaches ClubInviteResult through the InviteGuildData
    /// event.
    /// </summary>
    private void OnClickInviteClubButton()
    {
        NetworkSession.Instant.On_rq_guild_invite(userInfo.serialID);
    }

    private void ClubInviteResult(rs_guild_invite Data)
    {
        if (!VP.IsActive)
            return;

        // Result codes 0 to 3 each show their own toast, several including the viewed user's
        // nickname; any other code shows nothing.
        switch (Data.result)
        {
            case 0:
                PopupManager.Instant.AddToastMsg(null, userInfo.nickname + " 님이 클럽에 초대되었습니다");
                break;
            case 1:
                PopupManager.Instant.AddToastMsg(null, "현재 길드 가입 상태가 아닙니다");
                break;
            case 2:
                PopupManager.Instant.AddToastMsg(null, userInfo.nickname + " 님은 이미 클럽에 가입되어있습니다");
                break;
            case 3:
                PopupManager.Instant.AddToastMsg(null, userInfo.nickname + " 님은 이미 초대된 유저입니다");
                break;
        }
    }
    #endregion
}
