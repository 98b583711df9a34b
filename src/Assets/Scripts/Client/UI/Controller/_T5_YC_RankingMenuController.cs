/*
 * Drives the weekly ranking screen: one tab per category, a recycled scroll list of rank cards, a
 * separate card for the player's own rank and a prize panel. Choosing a tab resets the list, fills
 * the prize panel and asks RankingMenuModel for that category, either from the network or, if the
 * category already answered since the last ResetData, from the model's stored copy. Either way the
 * model answers through its static ReceivedMyRankData event into DataReady. The list is only built
 * once that data has arrived and InFocus has been called after the menu's entry animation.
 */
using UnityEngine;

public class RankingMenuController : WrapContentController
{
    static RankingMenuModel rankingMenu;
    static RankingMenuVP VP;

    /// <summary>
    /// One flag per category index, set when that category's data has been received; static, so it
    /// is shared by every instance and lasts until ResetData replaces the array.
    /// </summary>
    static bool[] dataExists = new bool[4];
    RankingsList currRankData;
    Ranking currMyRankData;

    /// <summary>
    /// inFocus and dataReady are the two gates checked by LoadReceivedData; whichever becomes true
    /// second triggers the list build.
    /// </summary>
    bool inFocus;
    bool dataReady;

    /// <summary>
    /// Index of the selected tab, also used as the RankType for requests, the info popups and the
    /// last-week popup.
    /// </summary>
    int clickedCategory;
    Vector3 temp;

    public RankingMenuController(WrapContentVP wrapContentVP) : base(wrapContentVP)
    {
        VP = (RankingMenuVP)wrapContentVP;
        VP.KakaoButton.Clicked += OnClickCategoryButton;
        VP.FriendButton.Clicked += OnClickCategoryButton;
        VP.AreaButton.Clicked += OnClickCategoryButton;
        VP.LeagueButton.Clicked += OnClickCategoryButton;
        VP.RankRewardButton.Clicked += OnClickInfoButton;
        VP.LastWeekButton.Clicked += OnClickLastWeekButton;

        rankingMenu = UIModelManager.RankingMenu;
        RankingMenuModel.ReceivedMyRankData += DataReady;

        inFocus = false;
        dataReady = false;
    }
	public override void Unsubscribe()
	{
		RankingMenuModel.ReceivedMyRankData -= DataReady;
        base.Unsubscribe();
    }
	
	public override void InitData()
    {
        base.InitData();
        VP.Show();
        // OnClickCategoryButton finds the selected tab by comparing against UIButton.current, so
        // setting it first makes the league tab the default selection.
        UIButton.current = VP.LeagueButton;
        // Cleared again so a reopened menu waits for the next InFocus before drawing.
        inFocus = false;
        OnClickCategoryButton();
	}
	public void InFocus()
	{
		inFocus = true;
		LoadReceivedData();
	}

	public void ResetData()
	{
		// Forgets which categories were loaded, so the next opening requests fresh data instead of
		// replaying the model's stored copy.
		dataExists = new bool[4];
		VP.Hide();
	}

    void DataReady(RankingsList rankList, Ranking myRankList)
    {
        // A reply for a tab the user has already left is dropped by the category check, so a slow
        // answer for an old tab cannot replace the current list.
        if (!VP.IsActive) return;
        if (rankList.rankType != clickedCategory) return;

        // Marks the category as received so RequestRankData replays the model's copy next time
        // instead of asking the network.
        dataExists[rankList.rankType] = true;

        currRankData = rankList;
        currMyRankData = myRankList;

        dataReady = true;
        LoadReceivedData();
    }

    void OnClickCategoryButton()
    {
        // Blocks LoadReceivedData until the new category's data arrives, so the old list is not
        // redrawn in between.
        dataReady = false;

        GeneralUtils.StopIfMoving(VP.ScrollView);
        ResetToTop();

        // Buttons and tabs are matched by position and the index i is cast to RankType, so the
        // order of CategoryButtons and CategoryTabs must match the RankType values.
        for (int i = 0; i < VP.CategoryButtons().Length; i++)
        {
            if (VP.CategoryButtons()[i] == UIButton.current)
            {
                VP.CategoryButtons()[i].Hide();
                VP.CategoryTabs()[i].SetActive(true);

                // The own-rank card and its tracked scroll item are cleared here; SetData and
                // PopulateMyRankData set them again for the new category.
                VP.MyRankCard.SetActive(false);
                VP.myRankCardShadowTransform = null;
                VP.updateMyRankCard = false;

                clickedCategory = i;
                base.InitData();
                PopulateRankPrizeData((RankType)i);
                RequestRankData((RankType)i);
                // Each tab sends the same category event to both analytics services, with a label
                // for that tab.
                if(VP.LeagueButton == UIButton.current)
                {
                    FlurryEvent.SendFlurryEvent(LOBBY.WeekRanking.EventName, LOBBY.WeekRanking.Name.Rank_Category.ToString(), "League");
                    ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.WeekRanking.EventName, LOBBY.WeekRanking.Name.Rank_Category.ToString(), "League");
                }
                if(VP.FriendButton == UIButton.current)
                {
                    FlurryEvent.SendFlurryEvent(LOBBY.WeekRanking.EventName, LOBBY.WeekRanking.Name.Rank_Category.ToString(), "Friend");
                    ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.WeekRanking.EventName, LOBBY.WeekRanking.Name.Rank_Category.ToString(), "Friend");
                }
                if(VP.AreaButton == UIButton.current)
                {
                    FlurryEvent.SendFlurryEvent(LOBBY.WeekRanking.EventName, LOBBY.WeekRanking.Name.Rank_Category.ToString(), "Local");
                    ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.WeekRanking.EventName, LOBBY.WeekRanking.Name.Rank_Category.ToString(), "Local");
                }
                if(VP.KakaoButton == UIButton.current)
                {
                    FlurryEvent.SendFlurryEvent(LOBBY.WeekRanking.EventName, LOBBY.WeekRanking.Name.Rank_Category.ToString(), "All");
                    ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.WeekRanking.EventName, LOBBY.WeekRanking.Name.Rank_Category.ToString(), "All");
                }
            }
            else
            {
                VP.CategoryTabs()[i].SetActive(false);
                VP.CategoryButtons()[i].Enable();
            }
        }
    }
    void RequestRankData(RankType rankType)
    {
        int rankInt = (int)rankType;
        // Stored categories are replayed through ExistingRankData, which raises the same
        // ReceivedMyRankData event as a network reply, so DataReady handles both paths alike.
        if (dataExists[rankInt])
        {
            rankingMenu.ExistingRankData(rankInt);
        }
        else
        {
            RankingMenuModel.RequestRankData(rankType);
        }
    }

    void LoadReceivedData()
    {
        if (!inFocus || !dataReady) return;

        // The wrap content's children are reordered before rebuilding, then the list and the
        // own-rank card are filled from currRankData and currMyRankData.
        VP.WrapContent.SortAlphabetically();
        PopulateData();
        PopulateMyRankData();
    }

    protected override void PopulateData()
    {
        // The list length includes any placeholder row the model appended for an unranked player.
        dataCount = currRankData.Rankings.Count;
        base.PopulateData();
    }

    protected override void SetItemData(GameObject go, int wrapIndex, int realIndex)
    {
        // go = UI clone of prefab
        // wrapIndex = index of go among all the clones
        // realIndex = index of the leader board I want to display for this clone.

        base.SetItemData(go, wrapIndex, realIndex);
    }

    protected override void SetData(Transform scrollItemTransform, int wrapIndex, int realIndex)
    {
        base.SetData(scrollItemTransform, wrapIndex, realIndex);

        Ranking rankData = currRankData.Rankings[realIndex];

        // When the row being drawn is the player's own and that rank is below the top five, the
        // view is told to follow this scroll item so the separate own-rank card can track it.
        if (rankData.rank == currMyRankData.rank && currMyRankData.rank > 5)
        {
            VP.updateMyRankCard = true;
            VP.myRankCardShadowTransform = scrollItemTransform;
        }
        // The ID check reads the card's previous rank before Set overwrites it below: if this
        // recycled card used to show the player's row but now shows another rank, tracking stops.
        // Moving Set above this check would break that.
        if (VP.RankCards()[wrapIndex].ID == currMyRankData.rank && rankData.rank != currMyRankData.rank)
        {
            VP.updateMyRankCard = false;
            VP.myRankCardShadowTransform = null;
        }

        VP.RankCards()[wrapIndex].Set(rankData);
    }

    void PopulateMyRankData()
    {
        // Ranks 1 to 5 get no separate card; for example rank 7 shows it at the default position,
        // while rank 3 hides it.
        if (currMyRankData.rank > 5)
        {
            VP.MyRankCard.SetActive(true);
            VP.MyRankCardVP.Set(currMyRankData);
            VP.MyRankCardTransform.localPosition = VP.DefaultMyCardPos();
        }
        else
        {
            VP.MyRankCard.SetActive(false);
        }
    }

    void PopulateRankPrizeData(RankType rankType)
    {
        LordeTec.BS_RANKPRIZETABLE rankPrize = null;
        // Each category sets its own title and icon and looks up its prize table; the league
        // category keys the table by the player's current grade, the others use fixed keys.
        switch (rankType)
        {
            case RankType.LEAGUE:
                rankPrize = LordeTec.TableUtil.rankPrizeTable(MonoSingleton<LordeTec.NetData>.Instant.AccountProfile.account.grade);
                VP.RankNameLabel.text = GeneralUtils.MyLeagueName();
                VP.RankImage.spriteName = GeneralUtils.MyGradeSprite();
                break;
            case RankType.FRIEND:
                VP.RankNameLabel.text = Localization.Get("11100001");
                VP.RankImage.spriteName = "icon_friend";
                rankPrize = LordeTec.TableUtil.rankPrizeTable(200);
                break;
            case RankType.AREA:
                VP.RankNameLabel.text = Localization.Get("11100002");
                VP.RankImage.spriteName = "icon_zone";
                rankPrize = LordeTec.TableUtil.rankPrizeTable(300);
                break;
            case RankType.KAKAO:
                VP.RankNameLabel.text = Localization.Get("11100003");
                VP.RankImage.spriteName = "icon_kakao";
                rankPrize = LordeTec.TableUtil.rankPrizeTable(400);
                break;
            default: break;
        }

        // Three prize amounts are shown; the icon is gold for the gold prize type and the other
        // sprite for every other type.
        VP.Prize1.text = rankPrize.rankPrize1.ToString();
        VP.Prize2.text = rankPrize.rankPrize2.ToString();
        VP.Prize3.text = rankPrize.rankPrize3.ToString();

        if (rankPrize.rankprize_Type == LordeTec.BS_DATA.ERANKPRIZE_TYPE.ERANKPRIZE_PRIZE_TYPE_GOLD)
        {
            VP.PrizeImage.spriteName = "UI_shop_gold";
        }
        else
        {
            VP.PrizeImage.spriteName = "UI_shop_rubi";
        }
    }

    void OnClickInfoButton()
    {
        // The league category returns early because it has its own reward popup; the other
        // categories configure the shared information popup, which is then opened below.
        switch ((RankType)clickedCategory)
        {
            case RankType.LEAGUE:
                ReferenceManager.ShowLeagueRewardPopup();
                return;
            case RankType.FRIEND:
                UIModelManager.OtherLeagueInformationPopup.EnableOtherLeagueInfo(OtherLeagueInformationPopupModel.LeagueType.FRIEND);
                break;
            case RankType.KAKAO:
                UIModelManager.OtherLeagueInformationPopup.EnableOtherLeagueInfo(OtherLeagueInformationPopupModel.LeagueType.KAKAO);
                break;
            case RankType.AREA:
                UIModelManager.OtherLeagueInformationPopup.EnableOtherLeagueInfo(OtherLeagueInformationPopupModel.LeagueType.AREA);
                break;
            default: break;
        }
        ReferenceManager.ShowOtherLeagueInformationPopup();
    }

    void OnClickLastWeekButton()
    {
        // The last-week popup is given the selected tab's category before it opens.
        UIModelManager.LastWeekRankPopup.SetRankType((RankType)clickedCategory);
        ReferenceManager.ShowLastWeekRankPopup();
    }

    void ResetToTop()
    {
        // Position and clip offset are set as a pair, since the scroll view's panel moves its
        // transform and clip region in opposite directions; changing only one would shift what is
        // visible.
        temp = VP.ScrollView.transform.localPosition;
        temp.y = 76f;
        VP.ScrollView.transform.localPosition = temp;
        VP.ScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0f, -171f);
    }
}
