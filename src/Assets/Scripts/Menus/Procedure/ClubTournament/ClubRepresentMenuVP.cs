/*
 * Runs the club-tournament representative screen, where guild members are listed and some are
 * chosen as club representatives. Show subscribes to the network events, clears both grids and,
 * when the account has a guild, requests the member list behind a loading screen. Member pages
 * arrive in NET_RS_GUILD_MEMBERS, which builds cards in ClubMemberGrid and caches the data in
 * p_ClubMemberList. The end-of-list event then requests the representatives, which
 * NET_RS_CLUBTM_MEMBERS builds in RepresentGrid from that cache. The add and remove buttons send a
 * set request and record a CardAction, and NET_RS_SET_CLUBTM_MEMBER applies that action to the
 * grids using SelectMember. Every card is named with the member's serial, and lookups and
 * long.Parse rely on that name.
 */
using UnityEngine;
using LordeTec;

public class ClubRepresentMenuVP : ComponentMenuVP
{
    /// <summary>
    /// Records which button sent the pending set request so the reply handler knows how to change
    /// the grids; NONE means no add or remove has been sent yet.
    /// </summary>
    enum CardAction
    {
        NONE        = 0,    /// 선택한 카드에 대한 동작 X
        ADD_MEM     = 1,    /// 대표클럽원 추가             : 보유클럽원 -> 대표클럽원
        REMOVE_REP  = 2,    /// 대표 클럽원에서 선택한 멤버 제거
        REMOVE_MEM  = 3,    /// 보유 클럽원에서 선택한 멤버 제거
    }

    [Header("Represent Grids")]
    public UIGrid RepresentGrid;
    public Transform NoClubCover;
    public Transform SelectMember;

    [Header("ClubMember Group")]
    public UIScrollView ClubMemberScrollView;
    public UIGrid ClubMemberGrid;
    public GameObject clubmemberPrefab;

    [Header("ETC")]
    public UITextList TextList;
    public BoxCollider2D BlockCollider;

    CardAction cardAction = CardAction.NONE;
    /// <summary>
    /// Holds the guild list merged across pages. Index j in memberSerials lines up with index j in
    /// every other list, and the reply handlers look up avatars and borders by that shared index.
    /// </summary>
    rs_guild_member_list p_ClubMemberList = null;

    /// <summary>
    /// Loading watchdog: Show turns checkTime on, and it is cleared when the representatives arrive
    /// or when net_PassTime reaches MAX_NETWORK_WAIT_TIME seconds.
    /// </summary>
    bool checkTime = false;
    float net_PassTime = 0f;
    const float MAX_NETWORK_WAIT_TIME = 5f;

    public override void Show()
    {
        base.Show();

        TitleLabel.text = Localization.Get("22040010");

        // These handlers are removed one for one in Hide; if the pairing is broken, reopening the
        // menu would attach a second copy of each handler.
        NetworkSession.Instant.Event.rs_clubtm_members_event += NET_RS_CLUBTM_MEMBERS;
        NetworkSession.Instant.Event.rs_guild_member_list_event += NET_RS_GUILD_MEMBERS;
        NetworkSession.Instant.Event.rs_guild_member_list_end_event += NET_RS_GUILD_MEMBER_LIST_END;
        NetworkSession.Instant.Event.rs_set_clubtm_member += NET_RS_SET_CLUBTM_MEMBER;
        NetworkSession.Instant.Event.rs_send_chat_event += NET_RS_SEND_CHAT;
        // ClubSeasonCampionController.AfterMoveOut reads this value to return to the tournament
        // menu.
        BackButtonManager.Instant.ClubBattleMenuSwitch = BackButtonManager.ClubBattleMenu.ClubTournamentPage;

        // Cards are rebuilt from the network replies each time the menu opens, so the grids from
        // the previous opening are emptied first.
        NGUITools.DestroyChildren(RepresentGrid.transform);
        NGUITools.DestroyChildren(ClubMemberGrid.transform);
        ClubMemberScrollView.ResetPosition();

        // The watchdog also starts when the account has no guild; it then just counts to five
        // seconds and calls HideLoadingScreen.
        checkTime = true;
        net_PassTime = 0f;

        // A guildSerial of 0 is handled as having no club: the cover is shown and no request is
        // sent.
        if (NetData.Instant.AccountProfile.account.guildSerial != 0)
        {
            // Cleared so that page 0 of the new reply becomes the cache instead of being appended
            // to the old one.
            p_ClubMemberList = null;
            PopupManager.Instant.AddLoadingScreen();

            NetworkSession.Instant.On_rq_guild_members();
            NoClubCover.gameObject.SetActive(false);
        }
        else
        {
            NoClubCover.gameObject.SetActive(true);
        }
    }

    public override void Hide()
    {
        base.Hide();

        NetworkSession.Instant.Event.rs_clubtm_members_event -= NET_RS_CLUBTM_MEMBERS;
        NetworkSession.Instant.Event.rs_guild_member_list_event -= NET_RS_GUILD_MEMBERS;
        NetworkSession.Instant.Event.rs_guild_member_list_end_event -= NET_RS_GUILD_MEMBER_LIST_END;
        NetworkSession.Instant.Event.rs_set_clubtm_member -= NET_RS_SET_CLUBTM_MEMBER;
        NetworkSession.Instant.Event.rs_send_chat_event -= NET_RS_SEND_CHAT;

        // Drops the selected card so the next opening cannot act on a card from the destroyed
        // grids.
        SelectMember = null;
    }

    private void Start()
    {
        // Starts the collider at the widget's size, then cuts 85 units from its height and moves
        // its centre down 42.5. For a centred box of height h, the top edge moves from h/2 to h/2
        // - 85 and the bottom edge stays at -h/2, leaving the top 85 units free of the collider.
        BlockCollider.size = BlockCollider.GetComponent<UIWidget>().localSize;
        BlockCollider.size = new Vector2(BlockCollider.size.x, BlockCollider.size.y - 85.0f);
        BlockCollider.offset = new Vector3(0, -42.5f, 0);
    }

    private void Update()
    {
        if (checkTime)
        {
            // Adds frame time until the watchdog trips; at 60 frames per second, five seconds is
            // about 300 frames.
            check_network_loading(UnityEngine.Time.deltaTime);
        }
    }

    /// <summary>
    /// 네트워크 통신 Loading 통제가 오랬동안 픽스 되었을 경우
    /// 로딩호출 로직을 강제로 끝냅니다.
    /// </summary>
    private void check_network_loading(float passTime)
    {
        net_PassTime += passTime;

        if (net_PassTime >= MAX_NETWORK_WAIT_TIME)
        {
            checkTime = false;
            // Hides the loading screen even if no reply has come, so a lost response cannot leave
            // input blocked; any grid contents already built stay as they are.
            PopupManager.Instant.HideLoadingScreen();
        }
    }

    /// <summary>
    /// Each card's UIEventTrigger calls this with the card's own transform, which is preset as the
    /// EventDelegate parameter. Passing null unchecks the current card's toggle and clears the
    /// selection.
    /// </summary>
    public void OnClick_ClubRepresentCard(Transform Card)
    {
        if (Card == null)
        {
            if (SelectMember != null)
            {
                SelectMember.GetComponent<UIToggle>().value = false;
                SelectMember = null;
            }
        }
        else
        {
            // When the card's toggle is already on, SelectMember is left as it was.
            if (Card.GetComponent<UIToggle>().value) { return; }
            SelectMember = Card;
            // Restarts the card's selection highlight tween from its first frame.
            Card.FindChild("Select/tween").GetComponent<TweenAlpha>().ResetToBeginning();
        }
    }

    public void OnClick_AddRepresentMember()
    {
        if (SelectMember == null) { return; }

        // A card with the same serial name already in RepresentGrid means the member is a
        // representative, so a toast is shown instead. This also catches a representative card
        // that is itself selected, because FindChild finds that card.
        if (RepresentGrid.transform.FindChild(SelectMember.name) != null)
        {
            PopupManager.Instant.AddToastMsg(null, Localization.Get("22040039"));
            return;
        }

        // The second argument 1 asks to add the member and 0 asks to remove one. The grids do not
        // change until the reply reaches NET_RS_SET_CLUBTM_MEMBER.
        NetworkSession.Instant.On_rq_set_clubtm_member(long.Parse(SelectMember.name), 1);
        cardAction = CardAction.ADD_MEM;
    }

    public void OnClick_RemoveRepresentMember()
    {
        if (SelectMember == null) { return; }

        // The selected card's parent grid decides the action. A representative card is removed
        // directly. A member card is accepted only when a representative card with its serial
        // exists.
        Transform p = SelectMember.parent;

        if (p == RepresentGrid.transform)
        {
            NetworkSession.Instant.On_rq_set_clubtm_member(long.Parse(SelectMember.name), 0);
            cardAction = CardAction.REMOVE_REP;
        }
        else if (p == ClubMemberGrid.transform)
        {
            if (RepresentGrid.transform.FindChild(SelectMember.name) == null) {  return; }

            NetworkSession.Instant.On_rq_set_clubtm_member(long.Parse(SelectMember.name), 0);
            cardAction = CardAction.REMOVE_MEM;
        }
        else
        {
            LogFile.Write("OnClick_RemoveRepresentMember ERROR!!!");
        }
        // Repositions now as well as after the reply, because the card itself is destroyed only in
        // NET_RS_SET_CLUBTM_MEMBER.
        this.RepresentGrid.repositionNow = true;
    }

    public void OnClick_MiniChatting()
    {
        GlobalChattingManager.Instant.OpenMainUI();
    }

    #region 네트워크 통신 함수
    /// 멤버 정보
    public void NET_RS_GUILD_MEMBERS(rs_guild_member_list Protocol)
    {
        // An empty page or a missing prefab ends the loading screen and leaves p_ClubMemberList
        // unchanged.
        if (this.clubmemberPrefab == null || Protocol.memberSerials.Count == 0)
        {
            PopupManager.Instant.HideLoadingScreen();
            return;
        }

        for (int i = 0; i < Protocol.memberSerials.Count; i++)
        {
            GameObject newMember = Instantiate(this.clubmemberPrefab);
            newMember.transform.parent = this.ClubMemberGrid.transform;
            // Member cards are drawn at 0.8 scale, while representative cards keep scale 1.
            newMember.transform.localScale = Vector3.one * 0.8f;
            newMember.name = Protocol.memberSerials[i].ToString();
            newMember.SetActive(true);
            #region MemberInfo
            newMember.transform.FindChild("userLevel").GetComponent<UILabel>().text = string.Format("Lv.{0}", Protocol.memberLevels[i]);
            newMember.transform.FindChild("userName").GetComponent<UILabel>().text = Protocol.memberNames[i];

            UITexture userImg = newMember.transform.FindChild("userImg").GetComponent<UITexture>();
            // The player's own picture comes from the local profile, and other members' pictures
            // come from their avatar and profile values.
            if (NetData.Instant.isMySerialID(Protocol.memberSerials[i])) { NetData.Instant.GetMyMainPicture(userImg); }
            else { NetData.Instant.GetOtherPricture(userImg, Protocol.memberAvatars[i], Protocol.memberProfiles[i]); }

            GeneralUtils.BorderSetting(true, newMember.transform.FindChild("profileBorder").GetComponent<UISprite>(), Protocol.memberProfileBorders[i]);

            // The representative marker starts hidden; NET_RS_CLUBTM_MEMBERS and the add reply
            // switch it on.
            newMember.transform.FindChild("Represent").gameObject.SetActive(false);
            #endregion MemberInfo

            #region ViewInfo Button Init
            newMember.transform.FindChild("Select/ViewInfo").GetComponent<UIButtonX>().ID = Protocol.memberSerials[i];
            newMember.transform.FindChild("Select/ViewInfo").GetComponent<UIButtonX>().Clicked += ReferenceManager.ShowProfilePopup;
            #endregion ViewInfo Button Init

            // NGUI finds the handler by the string name "OnClick_ClubRepresentCard", so renaming
            // that method would break this binding. The card's transform is stored as the call's
            // first parameter.
            EventDelegate OnReturnNTrasnsform = new EventDelegate(base.gameObject.GetComponent<ClubRepresentMenuVP>(), "OnClick_ClubRepresentCard");
            EventDelegate.Parameter Param = new EventDelegate.Parameter();
            Param.obj = newMember.transform;
            Param.expectedType = typeof(Transform);
            OnReturnNTrasnsform.parameters[0] = Param;
            EventDelegate.Add(newMember.GetComponent<UIEventTrigger>().onClick, OnReturnNTrasnsform);
        }
        this.ClubMemberGrid.repositionNow = true;

        // Page 0 becomes the cache. Each later page appends to all 14 parallel lists so the
        // indexes stay aligned, which requires page 0 to have arrived first.
        if (Protocol.pageIndex == 0)
        {
            p_ClubMemberList = Protocol;
        }
        else
        {
            p_ClubMemberList.pageIndex = Protocol.pageIndex;

            for (int i = 0; i < Protocol.memberSerials.Count; i++)
            {
                p_ClubMemberList.memberSerials.Add(Protocol.memberSerials[i]);
                p_ClubMemberList.memberNames.Add(Protocol.memberNames[i]);
                p_ClubMemberList.memberProfiles.Add(Protocol.memberProfiles[i]);
                p_ClubMemberList.memberGrades.Add(Protocol.memberGrades[i]);
                p_ClubMemberList.memberLevels.Add(Protocol.memberLevels[i]);
                p_ClubMemberList.memberLocations.Add(Protocol.memberLocations[i]);
                p_ClubMemberList.memberLogins.Add(Protocol.memberLogins[i]);
                p_ClubMemberList.loginElapseDate.Add(Protocol.loginElapseDate[i]);
                p_ClubMemberList.totalScores.Add(Protocol.totalScores[i]);
                p_ClubMemberList.weeklyScores.Add(Protocol.weeklyScores[i]);
                p_ClubMemberList.lastWeekScores.Add(Protocol.lastWeekScores[i]);
                p_ClubMemberList.donateCheck.Add(Protocol.donateCheck[i]);
                p_ClubMemberList.memberAvatars.Add(Protocol.memberAvatars[i]);
                p_ClubMemberList.memberProfileBorders.Add(Protocol.memberProfileBorders[i]);

            }
        }
    }

    /// 멤버 정보
    public void NET_RS_GUILD_MEMBER_LIST_END(rs_guild_member_list_end Protocol)
    {
        // The representatives are requested only after the last member page, so
        // NET_RS_CLUBTM_MEMBERS always has the full cache to match against.
        NetworkSession.Instant.On_rq_clubtm_members();
    }

    /// 대표클럽원
    public void NET_RS_CLUBTM_MEMBERS(rs_clubtm_members Protocol)
    {
        // Each representative serial is matched against the cached member list, and a
        // representative that is not in the list gets no card. For example, representatives {5, 9}
        // against members {3, 5, 7} give a single card, for 5.
        for (int i = 0; i < Protocol.memberSerials.Count; i++)
        {
            for (int j = 0; j < p_ClubMemberList.memberSerials.Count; j++)
            {
                if (Protocol.memberSerials[i] == p_ClubMemberList.memberSerials[j])
                {
                    GameObject newMember = Instantiate(this.clubmemberPrefab);
                    newMember.transform.parent = this.RepresentGrid.transform;
                    newMember.transform.localScale = Vector3.one;
                    newMember.name = Protocol.memberSerials[i].ToString();
                    newMember.SetActive(true);

                    #region MemberInfo
                    newMember.transform.FindChild("userLevel").GetComponent<UILabel>().text = string.Format("Lv.{0}", p_ClubMemberList.memberLevels[j]);
                    newMember.transform.FindChild("userName").GetComponent<UILabel>().text = p_ClubMemberList.memberNames[j];

                    // For the player's own card, the border comes from the account profile instead
                    // of the cached list.
                    if (NetData.Instant.isMySerialID(p_ClubMemberList.memberSerials[j]))
                    {
                        NetData.Instant.GetMyMainPicture(newMember.transform.FindChild("userImg").GetComponent<UITexture>());
                        GeneralUtils.BorderSetting(true, newMember.transform.FindChild("profileBorder").GetComponent<UISprite>(),
                            NetData.Instant.AccountProfile.account.profileBorder);
                    }
                    else
                    {
                        NetData.Instant.GetOtherPricture(newMember.transform.FindChild("userImg").GetComponent<UITexture>(), 
                            p_ClubMemberList.memberAvatars[j], p_ClubMemberList.memberProfiles[j]);
                        GeneralUtils.BorderSetting(true, newMember.transform.FindChild("profileBorder").GetComponent<UISprite>(),
                            p_ClubMemberList.memberProfileBorders[j]);
                    }

                    newMember.transform.FindChild("Represent").gameObject.SetActive(false);

                    // Marks the member's card in ClubMemberGrid as a representative.
                    if (ClubMemberGrid.transform.FindChild(Protocol.memberSerials[i].ToString()) != null)
                    {
                        ClubMemberGrid.transform.FindChild(Protocol.memberSerials[i].ToString() + "/Represent").gameObject.SetActive(true);
                    }
                    else
                    {
                        ClubMemberGrid.transform.FindChild(Protocol.memberSerials[i].ToString() + "/Represent").gameObject.SetActive(false);
                    }
                    #endregion MemberInfo

                    #region ViewInfo Button Init
                    newMember.transform.FindChild("Select/ViewInfo").GetComponent<UIButtonX>().ID = Protocol.memberSerials[i];
                    newMember.transform.FindChild("Select/ViewInfo").GetComponent<UIButtonX>().Clicked += ReferenceManager.ShowProfilePopup;
                    #endregion ViewInfo Button Init

                    EventDelegate OnReturnNTrasnsform = new EventDelegate(base.gameObject.GetComponent<ClubRepresentMenuVP>(), "OnClick_ClubRepresentCard");
                    EventDelegate.Parameter Param = new EventDelegate.Parameter();
                    Param.obj = newMember.transform;
                    Param.expectedType = typeof(Transform);
                    OnReturnNTrasnsform.parameters[0] = Param;
                    EventDelegate.Add(newMember.GetComponent<UIEventTrigger>().onClick, OnReturnNTrasnsform);
                }
            }
        }
        this.RepresentGrid.repositionNow = true;

        // Stops the watchdog and hides the loading screen; this is the normal end of the loading
        // sequence that Show started.
        checkTime = false;
        PopupManager.Instant.HideLoadingScreen();
    }

    /// 전체 채팅 정보 스크린 정보 갱신
    private void NET_RS_SEND_CHAT(rs_send_chat Protocol)
    {
        // Only chat messages with these type and index values rebuild the TextList; all other chat
        // messages leave it unchanged.
        if (Protocol.chatType == 4 && Protocol.chatIndex == 6)
        {
            TextList.Rebuild();
        }
    }
    #endregion Network

    /// 대표클럽원
    public void NET_RS_SET_CLUBTM_MEMBER(rs_set_clubtm_member Protocol)
    {
        // The reply's contents are not read. The change is taken from cardAction and SelectMember,
        // so both must still describe the request that produced this reply.
        switch (cardAction)
        {
            case CardAction.NONE:
                LogFile.Write("[Netowrk]On NET_RS_SET_CLUBTM_MEMBER Receive CardAction Error!!"); break;
            case CardAction.ADD_MEM:
                #region ADD_MEM
                // Builds the new representative card from the selected member card: it copies the
                // label texts and border sprite and loads the picture again. For other players,
                // the picture is found by the member's index m in the cached list.
                Transform newMember = Instantiate(this.clubmemberPrefab).transform;
                newMember.parent = this.RepresentGrid.transform;
                newMember.localScale = Vector3.one;
                newMember.name = SelectMember.name;
                newMember.gameObject.SetActive(true);
                #region MemberInfo
                newMember.FindChild("userLevel").GetComponent<UILabel>().text = SelectMember.FindChild("userLevel").GetComponent<UILabel>().text;
                newMember.FindChild("userName").GetComponent<UILabel>().text = SelectMember.FindChild("userName").GetComponent<UILabel>().text;

                UITexture userImg = newMember.FindChild("userImg").GetComponent<UITexture>();
                if (NetData.Instant.isMySerialID(long.Parse(SelectMember.name))) { NetData.Instant.GetMyMainPicture(userImg); }
                else { int m = p_ClubMemberList.memberSerials.IndexOf(long.Parse(SelectMember.name)); NetData.Instant.GetOtherPricture(userImg, p_ClubMemberList.memberAvatars[m], p_ClubMemberList.memberProfiles[m]); }

                newMember.FindChild("profileBorder").GetComponent<UISprite>().spriteName =
                    SelectMember.FindChild("profileBorder").GetComponent<UISprite>().spriteName;

                newMember.FindChild("Represent").gameObject.SetActive(false);
                #endregion MemberInfo

                #region ViewInfo Button Init
                newMember.FindChild("Select/ViewInfo").GetComponent<UIButtonX>().ID = long.Parse(newMember.name);
                newMember.FindChild("Select/ViewInfo").GetComponent<UIButtonX>().Clicked += ReferenceManager.ShowProfilePopup;
                #endregion ViewInfo Button Init

                EventDelegate OnReturnNTrasnsform = new EventDelegate(base.gameObject.GetComponent<ClubRepresentMenuVP>(), "OnClick_ClubRepresentCard");
                EventDelegate.Parameter Param = new EventDelegate.Parameter();
                Param.obj = newMember;
                Param.expectedType = typeof(Transform);
                OnReturnNTrasnsform.parameters[0] = Param;
                EventDelegate.Add(newMember.GetComponent<UIEventTrigger>().onClick, OnReturnNTrasnsform);

                // Marks the source member card as a representative; add was refused earlier for
                // representative cards, so SelectMember is a member card here.
                ClubMemberGrid.transform.FindChild(SelectMember.name + "/Represent").gameObject.SetActive(true);
                #endregion ADD_MEM
                break;
            case CardAction.REMOVE_REP:
                #region REMOVE_REP
                //Original Delete
                ClubMemberGrid.transform.FindChild(SelectMember.name + "/Represent").gameObject.SetActive(false);
                // DestroyImmediate takes the card out of RepresentGrid at once, so a later
                // FindChild lookup by serial no longer finds it.
                DestroyImmediate(SelectMember.gameObject);
                #endregion REMOVE_REP
                break;
            case CardAction.REMOVE_MEM:
                #region REMOVE_MEM
                // SelectMember is a member card here: its marker is cleared and the representative
                // card with the same serial is hidden and destroyed, while the selection stays on
                // the member card.
                SelectMember.FindChild("Represent").gameObject.SetActive(false);
                RepresentGrid.transform.FindChild(SelectMember.name).gameObject.SetActive(false);
                DestroyImmediate(RepresentGrid.transform.FindChild(SelectMember.name).gameObject);
                #endregion REMOVE_MEM
                break;
        }
        this.RepresentGrid.repositionNow = true;
    }
}
