/*
 * Fills the player's profile panel from the account profile held by NetData and rebuilds the
 * avatar list when the server answers. Show runs InitPage, which clears the avatar grid and writes
 * the picture, border, title, name, ID, experience, grade, prize total and per-mode records. It
 * then sends an avatar load request. The owning controller routes the avatar load response to
 * NET_RS_AVATAR_LOAD and nickname results to NET_RS_CREATE_NICKNAME, and both read the profile
 * that InitPage caches. Click handlers send the same analytics event to Flurry and Firebase.
 */
using UnityEngine;
using LordeTec;

public class MyProfileVP : ComponentMenuVP
{
    [Header("Player Basic Info")]
    public UITexture PictureTexture;
    public UISprite MyBorder;
    public UILabel MyTitle;
    public UILabel MyName;
    public UILabel MySerial;
    public UISlider ExpSlider;
    public UILabel ExpLabel;
    public UISprite RankStar;
    public UILabel MyLevel;
    public UILabel TotalGoldAmount;
    [Header("Player State")]
    public UILabel CaromRate;
    public UILabel RaceRate;
    public UILabel PocketRate;
    public UILabel NineballRate;
    [Header("Player Avatar")]
    public Transform AvatarPrefab;
    public UIScrollView AvatarScroll;
    public UIGrid AvatarGrid;
    public UILabel AvatarEffect;

    /// <summary>
    /// This is set from NetData only when it is still null, so the first InitPage fixes it for
    /// later calls. NET_RS_CREATE_NICKNAME reads it too.
    /// </summary>
    private Profile MyProfile;

    public override void Show()
    {
        base.Show();
        InitPage();
    }

    public override void Hide()
    {
        base.Hide();
    }

    private void InitPage()
    {
        // Old avatar entries are cleared up front, so the grid is empty while the new load request
        // is pending.
        NGUITools.DestroyChildren(AvatarGrid.transform);

        TitleLabel.text = Localization.Get("22200001");
        if (MyProfile == null) {
            MyProfile = MonoSingleton<NetData>.Instant.AccountProfile;
        }

        MonoSingleton<NetData>.Instant.GetMyMainPicture(PictureTexture);

        //길드 가입자만 길드 테두리 저장하도록..
        if (MyProfile.account.guildSerial != 0) {
            GeneralUtils.BorderSetting(true, MyBorder, MyProfile.account.profileBorder);
        }
        else {
            MyBorder.gameObject.SetActive(false);
        }

        // The title format takes the processed location and the level table's title for the
        // current level.
        MyTitle.text = string.Format(Localization.Get("22200002"), GeneralUtils.ProcessLocation(MyProfile.account.location), TableUtil.lvlTable(MyProfile.account.lv).lvl_Title);
        MyName.text = MyProfile.account.nickName;
        MySerial.text = string.Format("{0} : {1}", Localization.Get("22000214"), MyProfile.account.userID.ToString());

        // This is the fraction of the level's requirement: 150 of 600 EXP gives 0.25. The float
        // casts keep integer division from turning every partial value into 0.
        ExpSlider.value = (float)MyProfile.account.lvExp / (float)TableUtil.lvlTable(MyProfile.account.lv).lvl_NeedEXP;
        ExpLabel.text = string.Format(Localization.Get("22050007"), MyProfile.account.lvExp, TableUtil.lvlTable(MyProfile.account.lv).lvl_NeedEXP);

        RankStar.spriteName = GeneralUtils.MyGradeSprite();
        MyLevel.text = MyProfile.account.lv.ToString();

        TotalGoldAmount.text = GlobalUtility.Add2Comma(MyProfile.account.wonPrize);

        // The format arguments are wins, losses (plays minus wins) and the win percent truncated
        // toward zero: 3 wins in 8 plays shows 3, 5 and 37. The zero-play branch writes all zeros,
        // so the percent is never divided by zero. Race and pocket follow the same pattern.
        if (MyProfile.account.playCnt[(int)SCORE_TYPE.CAROM] == 0) {
            CaromRate.text = string.Format(Localization.Get("22200004"), 0, 0, 0);
        }
        else {
            CaromRate.text = string.Format(Localization.Get("22200004"), MyProfile.account.winCnt[(int)SCORE_TYPE.CAROM], MyProfile.account.playCnt[(int)SCORE_TYPE.CAROM] - MyProfile.account.winCnt[(int)SCORE_TYPE.CAROM], (int)((float)MyProfile.account.winCnt[(int)SCORE_TYPE.CAROM] / (float)MyProfile.account.playCnt[(int)SCORE_TYPE.CAROM] * 100));
        }
        
        if (MyProfile.account.playCnt[(int)SCORE_TYPE.RACE] == 0) {
            RaceRate.text = string.Format(Localization.Get("22200005"), 0, 0, 0);
        }
        else {
            RaceRate.text = string.Format(Localization.Get("22200005"), MyProfile.account.winCnt[(int)SCORE_TYPE.RACE], MyProfile.account.playCnt[(int)SCORE_TYPE.RACE] - MyProfile.account.winCnt[(int)SCORE_TYPE.RACE], (int)((float)MyProfile.account.winCnt[(int)SCORE_TYPE.RACE] / (float)MyProfile.account.playCnt[(int)SCORE_TYPE.RACE] * 100));
        }
        
        if (MyProfile.account.playCnt[(int)SCORE_TYPE.POCKET] == 0) {
            PocketRate.text = string.Format(Localization.Get("22200006"), 0, 0, 0);
        }
        else {
            PocketRate.text = string.Format(Localization.Get("22200006"), MyProfile.account.winCnt[(int)SCORE_TYPE.POCKET], MyProfile.account.playCnt[(int)SCORE_TYPE.POCKET] - MyProfile.account.winCnt[(int)SCORE_TYPE.POCKET], (int)((float)MyProfile.account.winCnt[(int)SCORE_TYPE.POCKET] / (float)MyProfile.account.playCnt[(int)SCORE_TYPE.POCKET] * 100));
        }

        // The answer to this request arrives through rs_avatar_load_event, which the controller
        // hooks to NET_RS_AVATAR_LOAD.
        MonoSingleton<NetworkSession>.Instant.On_rq_avatar_load();
    }

    private enum BonusType
    {
        LUCKY_SKILL = 1
    }

    private enum MyPictureType
    {
        AVATAR = 0,
        FACEBOOK
    }

    public void OnClick_PictureChange()
    {
        // The profile view is closed first, then the trophy shop switch is set on the back-button
        // manager. No picture screen is opened from this method.
        UIControllerManager.Instant.MyProfileController.HideView();

        MonoSingleton<BackButtonManager>.Instant.TrophyShopSwitch = BackButtonManager.TrophyShop.PROFILE_TO_TROPHY;

        FlurryEvent.SendFlurryEvent(LOBBY.Mystatus.EventName, LOBBY.Mystatus.Name.Mystatus_Avatar.ToString(), "Click");
        ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.Mystatus.EventName, LOBBY.Mystatus.Name.Mystatus_Avatar.ToString(), "Click");
    }

    public void OnClick_NicknameChange()
    {
        ReferenceManager.ShowNicknameRegisterPopup();

        FlurryEvent.SendFlurryEvent(LOBBY.Mystatus.EventName, LOBBY.Mystatus.Name.Mystatus_Nickname.ToString(), "Click");
        ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.Mystatus.EventName, LOBBY.Mystatus.Name.Mystatus_Nickname.ToString(), "Click");
    }

    /// <summary>
    /// The label is refreshed from the cached profile before the result is checked, so it updates
    /// on either outcome. Only the analytics label differs between Success and Fail.
    /// </summary>
    public void NET_RS_CREATE_NICKNAME(rs_create_nickname Protocol)
    {
        MyName.text = MyProfile.account.nickName;
        
        if (Protocol.result == (int)CreateNicknameResult.SUCCESS) {
            FlurryEvent.SendFlurryEvent(LOBBY.Mystatus.EventName, LOBBY.Mystatus.Name.Mystatus_Nickname.ToString(), "Success");
            ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.Mystatus.EventName, LOBBY.Mystatus.Name.Mystatus_Nickname.ToString(), "Success");
        }
        else {
            FlurryEvent.SendFlurryEvent(LOBBY.Mystatus.EventName, LOBBY.Mystatus.Name.Mystatus_Nickname.ToString(), "Fail");
            ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.Mystatus.EventName, LOBBY.Mystatus.Name.Mystatus_Nickname.ToString(), "Fail");
        }
    }

    /// <summary>
    /// One entry is rebuilt for every avatar table row, owned or not. Avatars whose index is in
    /// Protocol.avatarIndex have their Disable overlay hidden, and the rest show it.
    /// </summary>
    public void NET_RS_AVATAR_LOAD(rs_avatar_load Protocol)
    {
        NGUITools.DestroyChildren(AvatarGrid.transform);

        for (int i = 0; i < MonoSingleton<Document>.Instant.Table.GetDataCount<BS_AVATARTABLE>(); i++) {
            BS_AVATARTABLE data = MonoSingleton<Document>.Instant.Table.GetData<BS_AVATARTABLE>(i);

            Transform trAvatarClone = Instantiate<Transform>(AvatarPrefab).transform;
            trAvatarClone.gameObject.SetActive(true);
            // The name is the table Order padded to two digits (7 becomes "07"), so names compare
            // in numeric order up to 99.
            trAvatarClone.name = data.Order.ToString("D2");
            trAvatarClone.parent = AvatarGrid.transform;
            trAvatarClone.transform.localScale = Vector3.one;
            trAvatarClone.Find("AvatarImage").GetComponent<UITexture>().mainTexture = ScriptSingleton<AssetFiles>.Instant.LoadAsset("GUI/UI_Table/UI_Avatar/" + data.IconName + ".png") as Texture2D;

            if (Protocol.avatarIndex.Contains(data.index)) {
                trAvatarClone.Find("Disable").gameObject.SetActive(false);
            }
            else {
                trAvatarClone.Find("Disable").gameObject.SetActive(true);
            }
        }

        // The grid is repositioned only after all children are added, then the scroll view is
        // reset to its start.
        AvatarGrid.Reposition();
        AvatarScroll.ResetPosition();

    }
}
