/*
 * Drives the add-friend tab, which shows invite-reward rows built from the BS_FRIENDS_INVITE table
 * and a recycled list of Facebook friends who can be invited. ShowView calls LoadData, which
 * builds the reward rows once and then asks FacebookPlatform for invitable friends, at most once
 * per renew-timer window. The callback fills a pool of twelve cards that the wrap-content base
 * class rebinds through SetData. Tapping a card's button sends an app request. Each invited id is
 * reported to the server, whose reply updates the invite count shown in the title.
 */
using UnityEngine;
using LordeTec;

public class AddFriendMenuController : WrapContentController 
{
	AddFriendMenuVP addFriendMenuVP;

	/// <summary>
	/// Card prefab found as a sibling of the wrap content; copies of it form the twelve-card pool
	/// in PopulateData.
	/// </summary>
	GameObject inviteFriendTemplete;
	/// <summary>
	/// Both are set in OnClickFriendInvite and read when the Facebook invite callback returns, so
	/// they always describe the most recent tap.
	/// </summary>
	int currKakaoFriendIndex;
		
	UIButton currKFriendInviteButton;

	/// <summary>
	/// Throttles LoadData: while the timer is running and not yet expired, reopening the view keeps
	/// the friend list already loaded and sends no new request.
	/// </summary>
	private SimpleTimer renewTimer = new SimpleTimer();

	/// <summary>
	/// Cleared after the first PopulateData so the card pool is instantiated only once.
	/// </summary>
	bool createInviteFriendTemplete = true;

	public AddFriendMenuController (WrapContentVP wrapContentVP) : base (wrapContentVP)
	{
		addFriendMenuVP = (AddFriendMenuVP)wrapContentVP;
		inviteFriendTemplete = addFriendMenuVP.WrapContentTransform.parent.Find("AddFriendCardTemplate").gameObject;

        // The server event is only subscribed when a session is verified, and Unsubscribe checks
        // the same condition before removing the handler.
        if(NetworkSession.Verify())
        {
            NetworkSession.Instant.Event.rs_invite_facebook_friend_event += RS_INVITE_FACEBOOK_FRIEND;
        }

        SwitchUI();
	}
    public override void Unsubscribe()
    {
        if(NetworkSession.Verify())
        {
            NetworkSession.Instant.Event.rs_invite_facebook_friend_event -= RS_INVITE_FACEBOOK_FRIEND;
        }

        base.Unsubscribe();
    }
    public override void ShowView()
    {
        base.ShowView();
        addFriendMenuVP.Show();
        LoadData();
    }
	
	public override void HideView()
	{
        base.HideView();
        addFriendMenuVP.Hide();
	}

	void LoadData() 
	{
        CreateRewardItem();

        // The spinner is turned on first and turned off at once if the throttle skips the request;
        // otherwise InvitableFriendsCallBack turns it off on success.
        addFriendMenuVP.LoadingAnimation.SetActive(true);
        if (renewTimer.isPlaying && !renewTimer.IsExpired(60))
		{
            addFriendMenuVP.LoadingAnimation.SetActive(false);
            return;
		}
		// The timer is restarted before the request, so a second open shortly after this one
		// returns at the check above.
		renewTimer.Start();
        FacebookPlatform.Instant.GetInvitableFriends(InvitableFriendsCallBack);
	}
    void SwitchUI()
    {
        // The flag is fixed to true, so the reward title and grid are shown and the iOS character
        // background is hidden.
        bool turnOnInviteReward = true;
        addFriendMenuVP.InviteRewardTitle.enabled = turnOnInviteReward;
        addFriendMenuVP.InviteRewardGrid.transform.parent.parent.gameObject.SetActive(turnOnInviteReward);
        addFriendMenuVP.transform.Find("iOS_CharacterBG").gameObject.SetActive(!turnOnInviteReward);
    }
    /// <summary>
    /// Instantiated reward rows; once the list is non-empty, CreateRewardItem skips rebuilding and
    /// only refreshes the count label.
    /// </summary>
    BetterList<GameObject> rewardItemList = new BetterList<GameObject>();
    void CreateRewardItem()
    {
        SetMyInviteCount();
        if (rewardItemList.size == 0)
        {
            // Rows are named by table index and null entries are skipped, so with only entries 0
            // and 2 present the rows are named "0" and "2".
            int count = Document.Instant.Table.GetDataCount<LordeTec.BS_FRIENDS_INVITE>();
            for (int i = 0; i < count; i++)
            {
                LordeTec.BS_FRIENDS_INVITE table = Document.Instant.Table.GetData<LordeTec.BS_FRIENDS_INVITE>(i);
                if(table == null)
                    continue;

                GameObject item = (GameObject)Object.Instantiate(addFriendMenuVP.InviteRewardTemplete);
                item.name = i.ToString();
                item.transform.parent = addFriendMenuVP.InviteRewardGrid.transform;
                item.transform.localPosition = Vector3.zero;
                item.transform.localScale = Vector3.one;

                SetRewardItem(item.transform, table);
                item.gameObject.SetActive(true);
                rewardItemList.Add(item);
            }
            // Reposition runs once, after all rows are parented, so the grid lays them out
            // together.
            addFriendMenuVP.InviteRewardGrid.Reposition();
        }

    }
    /// <summary>
    /// The count comes from FacebookInviteCount, which RS_INVITE_FACEBOOK_FRIEND replaces with the
    /// server's value.
    /// </summary>
    void SetMyInviteCount()
    {
        addFriendMenuVP.InviteRewardTitle.text = string.Format("현재 초대 인원 : {0}", FacebookPlatform.Instant.FacebookInviteCount);
    }
    void SetRewardItem(Transform target, BS_FRIENDS_INVITE table)
    {
        target.Find("ItemName").GetComponent<UILabel>().text = string.Format("친구 초대 {0:#0}명", table.fInvite_Count);

        // fInvite_Type, fInvite_ItemIndex and fInvite_Value are read as parallel arrays. Slot i
        // fills the child named InviteReward(i+1), and slots whose type is zero or negative keep
        // their template state.
        for (int i = 0; i < table.fInvite_Type.Length; i++)
        {
            if (table.fInvite_Type[i] <= 0)
                continue;

            Transform rewardItem = target.Find("InviteReward" + (i + 1));

            rewardItem.GetComponent<UISprite>().spriteName = GetBGSpriteName(table.fInvite_Type[i], table.fInvite_ItemIndex[i]);
            rewardItem.Find("AmountLabel").GetComponent<UILabel>().text = GlobalUtility.Add2Comma(table.fInvite_Value[i]);
            rewardItem.Find("RewardIcon").GetComponent<UISprite>().spriteName = GetIconSpriteName(table.fInvite_Type[i], table.fInvite_ItemIndex[i]);

            rewardItem.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Picks the background by reward type: 1 gives partupgrade_1, 2 gives partupgrade_4, 3 appends
    /// the material's Grade (or 1 if the material row is missing), and any other type gives
    /// partupgrade_1.
    /// </summary>
    string GetBGSpriteName(int type, int itemIndex)
    {
        string sg = "partupgrade_";
        switch (type)
        {
            case 1://gold
                sg += "1";
                break;
            case 2://rubys
                sg += "4";
                break;
            case 3://material
                BS_MATERIAL table = Document.Instant.Table.FindData<BS_MATERIAL>(itemIndex);
                if (table != null)
                    sg += table.Grade;
                else
                    sg += "1"; //if material not exist. return NORMAL GRADE
                break;
            default:
                sg += "1";
                break;
        }
        return sg;
    }
    /// <summary>
    /// Picks the icon by reward type: gold for type 1 and unknown types, rubi for 2, and the
    /// material's Icon_Name for 3, with gold kept if the material row is missing.
    /// </summary>
    string GetIconSpriteName(int type, int itemIndex)
    {
        string sg = "gold";
        switch (type)
        {
            case 1://gold
                sg = "gold";
                break;
            case 2://rubys
                sg = "rubi";
                break;
            case 3://material
                BS_MATERIAL table = Document.Instant.Table.FindData<BS_MATERIAL>(itemIndex);
                if (table != null)
                    sg = table.Icon_Name;
                break;
        }
        return sg;
    }
    void InvitableFriendsCallBack(Facebook.Unity.IResult result)
    {
        // Only a non-null result with no error hides the spinner and fills the list; any other
        // result leaves the view as it is.
        if (result != null && string.IsNullOrEmpty(result.Error))
        {
            addFriendMenuVP.LoadingAnimation.SetActive(false);
            InitData();
            PopulateData();
        }
    }

    protected override void PopulateData()
    {
        // Twelve cards stacked 100 units apart are created once for the wrap content to recycle,
        // and each card's button is wired to OnClickFriendInvite a single time.
        if(createInviteFriendTemplete)
        {
            createInviteFriendTemplete = false;
            for(int i = 0; i < 12; i++)
            {
                GameObject inviteFriend = (GameObject)Object.Instantiate(inviteFriendTemplete);
                inviteFriend.transform.parent = addFriendMenuVP.WrapContentTransform;
                inviteFriend.transform.localPosition = new Vector3(0, i * -100);
                inviteFriend.transform.localScale = Vector3.one;
                inviteFriend.name = i.ToString();
                EventDelegate.Add(inviteFriend.transform.Find("AddButton").GetComponent<UIButton>().onClick, OnClickFriendInvite);
                inviteFriend.SetActive(true);
            }
        }
        
                // dataCount is set from the friend id count before the base call runs. Panel
                // restriction is on only when every friend fits the twelve cards: 5 friends turn
                // it on, 30 turn it off.
                dataCount = NetData.Instant.KNoAppFriends.userid.Count;
                base.PopulateData();
                addFriendMenuVP.ScrollView.restrictWithinPanel = dataCount <= 12;

           }

    protected override void SetData(Transform scrollItemTransform, int wrapIndex, int realIndex)
    {
        // Cards are bound only when nicknames exist. nickname, profileImageUrl and userid are read
        // with the same realIndex, and the card is renamed to realIndex so its button can be
        // mapped back to a friend.
        if (NetData.Instant.KNoAppFriends.nickname.Count > 0)
        {
            base.SetData(scrollItemTransform, wrapIndex, realIndex);
            scrollItemTransform.name = realIndex.ToString();
            scrollItemTransform.FindChild("labels/friendName").GetComponent<UILabel>().text = NetData.Instant.KNoAppFriends.nickname[realIndex];
            NetData.Instant.DownloadPicture(NetData.Instant.KNoAppFriends.profileImageUrl[realIndex],
                scrollItemTransform.FindChild("graphics/avatarPicture").GetComponent<UITexture>());
        }
    }

    void OnClickFriendInvite()
    {
        addFriendMenuVP.ResetDummy();

        // The button stays disabled until the callback re-enables it on error or cancel; on
        // success it remains disabled. The friend index is parsed from the card name set in
        // SetData, so card "7" invites userid[7].
        currKFriendInviteButton = UIButton.current;
        currKFriendInviteButton.isEnabled = false;
        currKakaoFriendIndex = int.Parse(currKFriendInviteButton.transform.parent.name);
        FacebookPlatform.Instant.InviteByAppRequest(NetData.Instant.KNoAppFriends.userid[currKakaoFriendIndex], Localization.Get("20000001"), FacebookInviteCallback);
    }

    void FacebookInviteCallback(Facebook.Unity.IResult result)
    {
        // On success, the comma-separated "to" list is parsed, and each positive id is counted and
        // reported to the server. For example, "12,x,34" sends two requests, because a failed
        // parse leaves the id at 0.
        if (result != null && !result.Cancelled && string.IsNullOrEmpty(result.Error))
        {
            LogFile.Write("FB Invite : " + result.RawResult);
            int successCount = 0;
            if (result.ResultDictionary != null && result.ResultDictionary.ContainsKey("to"))
            {
                string idList = (string)result.ResultDictionary["to"];
                string[] ids = idList.Split(',');
                for (int i = 0; i < ids.Length; i++)
                {
                    long kakaoUserID = 0;
                    long.TryParse(ids[i], out kakaoUserID);

                    if (kakaoUserID > 0)
                    {
                        successCount++;
                        NetworkSession.Instant.RQ_INVITE_FACEBOOK_FRIEND(kakaoUserID);
                    }
                }
            }
            PopupManager.Instant.AddToastMsg(null, string.Format(Localization.Get("20000002"), successCount));
        }
        else if (result != null && !result.Cancelled && !string.IsNullOrEmpty(result.Error))
        {
            currKFriendInviteButton.isEnabled = true;
            PopupManager.Instant.AddMsgBoxOk(null, Localization.Get("20000003"), Localization.Get("20000007"), false, true);
        }
        else
        {
            // A null or cancelled result only re-enables the button.
            currKFriendInviteButton.isEnabled = true;
        }
    }
    void RS_INVITE_FACEBOOK_FRIEND (rs_invite_facebook_friend Protocol)
    {        
        // The server reply carries the invite count, which replaces the local value and refreshes
        // the title.
        FacebookPlatform.Instant.FacebookInviteCount = Protocol.inviteFacebookFriendCount;
        SetMyInviteCount();
    }
}
