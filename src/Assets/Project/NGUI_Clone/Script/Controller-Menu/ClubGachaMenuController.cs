/*
 * Drives the two club gacha offers in the club shop: the small card sells the club-level gacha and
 * the medium card sells the weekly-ranking gacha. The constructor wires both purchase buttons and
 * the network purchase response. InitData works out each offer's maximum from the club level and
 * last-week rank, then fills titles, limit text, button states and timers. A purchase click runs
 * its checks and opens a confirm popup; on OK it stores the chosen product and sends that
 * product's purchase packet. The server reply is matched to the stored product, updates its
 * remaining count and reset time, refreshes the buttons and opens the gacha result popup.
 */
using System;
using System.Collections.Generic;
using LordeTec;

public class ClubGachaMenuController : Controller
{
    //클럽리그 가차 최대 구매 개수
    private int[] maxDailyBuyCount = new int[(int)ShopCommon.ClubGachaTime.MAX];

    private ClubGachaMenuVP VP;
    /// <summary>
    /// Holds both offer cards; throughout this class Small is tied to CLUB_LEVEL and Medium to
    /// RANKING_WEEKLY.
    /// </summary>
    private ShopUpgradeCardsVP shopCardsVP;

    //구매한 상품
    private ShopProductsData selectedProduct;

    /// <summary>
    /// Each card's purchase button is subscribed, its info button hidden and the card given a
    /// back-reference to this controller; Unsubscribe removes the same two click handlers and the
    /// purchase-response handler.
    /// </summary>
    public ClubGachaMenuController(ClubGachaMenuVP vp)
    {
        VP = vp;

        if (VP != null)
        {
            shopCardsVP = VP.ShopUpgradeCardsVP;

            if (shopCardsVP.SmallUpgradeCardVP != null)
            {
                shopCardsVP.SmallUpgradeCardVP.PurchaseButton.Clicked += OnClickClubPurchase;
                shopCardsVP.SmallUpgradeCardVP.transform.Find("TopBG/InfoButton/").gameObject.SetActive(false);
                shopCardsVP.SmallUpgradeCardVP.SetClubGachaController(this);
            }

            if (shopCardsVP.MediumUpgradeCardVP != null)
            {
                shopCardsVP.MediumUpgradeCardVP.PurchaseButton.Clicked += OnClickRankingPurchase;
                shopCardsVP.MediumUpgradeCardVP.transform.Find("TopBG/InfoButton").gameObject.SetActive(false);
                shopCardsVP.MediumUpgradeCardVP.SetClubGachaController(this);
            }
        }

        if (MonoSingleton<NetworkSession>.Verify())
        {
            // This event carries purchase replies for any product, so On_rs_purchase_item filters
            // them by view state and shop index.
            MonoSingleton<NetworkSession>.Instant.Event.rs_purchase_item_event += On_rs_purchase_item;
        }

        // The two image URLs are passed in the same order as the two cards: first the small card,
        // then the medium card.
        if (ScriptSingleton<ShopProducts>.Verify())
        {
            //ImageDownload
            ScriptSingleton<ShopProducts>.Instant.LoadClubGachaBackgroundImg(new string[]
            {
                LordeTec.PAM.Instant.GetClubGachaImage1URL(),
                LordeTec.PAM.Instant.GetClubGachaImage2URL()
            }, new UpgradeCardVP[] { shopCardsVP.SmallUpgradeCardVP, shopCardsVP.MediumUpgradeCardVP });
        }
    }

    public override void Unsubscribe()
    {
        if (shopCardsVP != null)
        {
            if (shopCardsVP.SmallUpgradeCardVP != null)
            {
                shopCardsVP.SmallUpgradeCardVP.PurchaseButton.Clicked -= OnClickClubPurchase;
            }

            if (shopCardsVP.MediumUpgradeCardVP != null)
            {
                shopCardsVP.MediumUpgradeCardVP.PurchaseButton.Clicked -= OnClickRankingPurchase;
            }
        }

        if (MonoSingleton<NetworkSession>.Verify())
        {
            MonoSingleton<NetworkSession>.Instant.Event.rs_purchase_item_event -= On_rs_purchase_item;
        }
    }

    public override void ShowView()
    {
        VP.Show();
        base.ShowView();
    }

    public override void HideView()
    {
        base.HideView();
        VP.Hide();
    }

    /// <summary>
    /// Registers the purchase-completion callback, then runs the steps in this order because both
    /// SetLocalizeKey and SetDailyLimitBtnValue read maxDailyBuyCount, which must be computed
    /// first.
    /// </summary>
    protected override void InitData()
    {
        List<ShopProductsData> activeSales = ScriptSingleton<ShopProducts>.Instant.ClubDisplayGachaList;

        //구매 후 UI를 갱신한다
        ScriptSingleton<ShopProducts>.Instant.InsertCompleteData = On_InsertCompleteData;

        //클럽 레벨에 따른 하루 최대 구매개수 구하기
        GetMaxDailyBuyCount();

        //로컬라이즈 키로 세팅
        SetLocalizeKey();

        //구입가능 상태에 따른 구매버튼 값 변경
        SetDailyLimitBtnValue();

        //구매제한 지난 시간 찾기
        SetTimerValue();
    }

    /// <summary>
    /// Clears the single callback slot so a later data refresh no longer reaches
    /// SetDailyLimitBtnValue for this menu.
    /// </summary>
    protected override void ResetData()
    {
        ScriptSingleton<ShopProducts>.Instant.InsertCompleteData = null;
    }

    /// <summary>
    /// True only when the displayed gacha list exists with at least two entries; SetTimerValue
    /// reads both offers from it by ClubGachaTime position, so the list order must follow that
    /// enum.
    /// </summary>
    private bool VerifyClubGachaData
    {
        get
        {
            return (ScriptSingleton<ShopProducts>.Instant.ClubDisplayGachaList != null) &&
                   (ScriptSingleton<ShopProducts>.Instant.ClubDisplayGachaList.Count >= 2);
        }
    }

    //클럽 레벨에 맞는 구매 최대치 가져오기
    private void GetMaxDailyBuyCount()
    {
        // Both maximums start at zero and stay zero when there is no club data, no BS_CLUB row for
        // the level, or no last-week rank; a zero maximum later blanks the limit text.
        maxDailyBuyCount[(int)ShopCommon.ClubGachaTime.CLUB_LEVEL] = 0;
        maxDailyBuyCount[(int)ShopCommon.ClubGachaTime.RANKING_WEEKLY] = 0;

        if (UIModelManager.MyClub != null &&
            UIModelManager.MyClub.MyClubData != null)
        {
            //클럽 레벨
            BS_CLUB clubLevel = MonoSingleton<Document>.Instant.Table.FindData<BS_CLUB>(UIModelManager.MyClub.MyClubData.Level);

            if (clubLevel != null)
            {
                //최대 구입 가능 회수(clubLevel)
                maxDailyBuyCount[(int)ShopCommon.ClubGachaTime.CLUB_LEVEL] = clubLevel.GachaCount;
            }

            //랭크 구매제한 갱신
            if (UIModelManager.MyClub.MyClubData.LastWeekRank != 0)
            {
                // Sorting a new list by ascending index leaves the table's own sequence untouched;
                // the walk below depends on this order.
                List<BS_CLUB_LEAGUE> clubLeagueList = new List<BS_CLUB_LEAGUE>(MonoSingleton<Document>.Instant.Table.FindList<BS_CLUB_LEAGUE>());
                clubLeagueList.Sort((LordeTec.BS_CLUB_LEAGUE s1, LordeTec.BS_CLUB_LEAGUE s2) => {
                    if (s1.index < s2.index) return -1;
                    if (s1.index > s2.index) return 1;
                    return 0; });

                // Walks from the highest index down and skips rows above
                // ClubGachaLastWeekRankLimit. Each row whose index is at least the rank overwrites
                // the count, and the first smaller index stops the walk, so the count ends as that
                // of the smallest qualifying index. Example with indices 1, 2, 3, 5, 10, a limit
                // of 5 and rank 4: row 10 is skipped, row 5 sets its count, row 3 breaks, so row
                // 5's count is used. With rank 7, row 5 breaks at once and the count stays 0.
                for (int i = clubLeagueList.Count - 1; i >= 0; i--)
                {
                    BS_CLUB_LEAGUE Data = clubLeagueList[i];

                    if (Data.index <= UIDefine.ClubGachaLastWeekRankLimit)
                    {
                        if (UIModelManager.MyClub.MyClubData.LastWeekRank <= Data.index)
                        {
                            maxDailyBuyCount[(int)ShopCommon.ClubGachaTime.RANKING_WEEKLY] = Data.GachaCount;
                        }
                        else break;
                    }
                }
            }
        }
    }

    private void SetLocalizeKey()
    {
        // A maximum of zero yields an empty string, so SetDailyLimit shows no limit text on that
        // card.
        string gachaMaxClubCount = maxDailyBuyCount[(int)ShopCommon.ClubGachaTime.CLUB_LEVEL] > 0 ? string.Format(Localization.Get("22000136"), maxDailyBuyCount[(int)ShopCommon.ClubGachaTime.CLUB_LEVEL]) : string.Empty;
        string gachaMaxRank2Count = maxDailyBuyCount[(int)ShopCommon.ClubGachaTime.RANKING_WEEKLY] > 0 ? string.Format(Localization.Get("22000136"), maxDailyBuyCount[(int)ShopCommon.ClubGachaTime.RANKING_WEEKLY]) : string.Empty;

        // Both cards get the same sequence of texts; only the localization keys and the limit
        // string differ.
        shopCardsVP.SmallUpgradeCardVP.EnterGachaShop = true;
        shopCardsVP.SmallUpgradeCardVP.SetTitle(Localization.Get("22000419"));
        shopCardsVP.SmallUpgradeCardVP.SetCardInfo(Localization.Get("22000133"));
        shopCardsVP.SmallUpgradeCardVP.SetRewardInfo(Localization.Get("22000420"), Localization.Get("22000421"));
        shopCardsVP.SmallUpgradeCardVP.SetDailyLimit(gachaMaxClubCount);

        shopCardsVP.MediumUpgradeCardVP.EnterGachaShop = true;
        shopCardsVP.MediumUpgradeCardVP.SetTitle(Localization.Get("22000422"));
        shopCardsVP.MediumUpgradeCardVP.SetCardInfo(Localization.Get("22000138"));
        shopCardsVP.MediumUpgradeCardVP.SetRewardInfo(Localization.Get("22000423"), Localization.Get("22000424"));
        shopCardsVP.MediumUpgradeCardVP.SetDailyLimit(gachaMaxRank2Count);
    }

    /// <summary>
    /// Public and re-run after each purchase, both from the completion callback and from the
    /// purchase response.
    /// </summary>
    public void SetDailyLimitBtnValue()
    {
        //클럽 버튼
        bool outOfStock = ScriptSingleton<ShopProducts>.Instant.ClubGachaCount((int)ShopCommon.ClubGachaTime.CLUB_LEVEL) == 0;

        //품절
        if (outOfStock)
        {
            // A remaining count of zero shows the sold-out message and hides the purchase button;
            // any other count clears the message and shows the button.
            shopCardsVP.SmallUpgradeCardVP.SetBottomMessage(Localization.Get("22000426"));
        }
        else
        {
            shopCardsVP.SmallUpgradeCardVP.SetBottomMessage(string.Empty);
        }
        shopCardsVP.SmallUpgradeCardVP.PurchaseButton.gameObject.SetActive(!outOfStock);


        //지난주 클럽 랭킹 버튼
        bool isClubInRank = UIModelManager.MyClub.IsMyClubInRank();
        // The ranking offer's stock is read here, but it only matters when the club is in last
        // week's ranking.
        bool outOfStock2 = ScriptSingleton<ShopProducts>.Instant.ClubGachaCount((int)ShopCommon.ClubGachaTime.RANKING_WEEKLY) == 0;

        // When the club is not in the ranking, a fixed message is shown and the button hidden
        // whatever the remaining count.
        if (isClubInRank)
        {
            //품절
            if (outOfStock2)
            {
                shopCardsVP.MediumUpgradeCardVP.SetBottomMessage(Localization.Get("22000427"));
            }
            else
            {
                shopCardsVP.MediumUpgradeCardVP.SetBottomMessage(string.Empty);
            }
            shopCardsVP.MediumUpgradeCardVP.PurchaseButton.gameObject.SetActive(!outOfStock2);
        }
        else
        {
            shopCardsVP.MediumUpgradeCardVP.SetBottomMessage(Localization.Get("22000428"));
            shopCardsVP.MediumUpgradeCardVP.PurchaseButton.gameObject.SetActive(false);
        }

        //버튼 텍스트, 타임, 구매 제한 횟수 갱신
        for (int gachaType = 0; gachaType < (int)ShopCommon.ClubGachaTime.MAX; gachaType++)
        {
            // Type CLUB_LEVEL drives the small card and every other type drives the medium card.
            UpgradeCardVP gachaVP = (gachaType == (int)ShopCommon.ClubGachaTime.CLUB_LEVEL) ? shopCardsVP.SmallUpgradeCardVP : shopCardsVP.MediumUpgradeCardVP;

            // While the reset timer is running, the button shows two fixed lines; otherwise the
            // second line is formatted with the remaining count followed by the maximum for that
            // type.
            if (ScriptSingleton<ShopProducts>.Instant.VerifyClubGachaTimer(gachaType))
            {
                gachaVP.SetPurchaseBtnLine1(Localization.Get("22000143"));
                gachaVP.SetPurchaseBtnLine2(Localization.Get("22000144"));
            }
            else
            {
                gachaVP.SetPurchaseBtnLine1(Localization.Get("22000145"));
                gachaVP.SetPurchaseBtnLine2(string.Format(Localization.Get("22000146"), ScriptSingleton<ShopProducts>.Instant.ClubGachaCount(gachaType), maxDailyBuyCount[gachaType]));
            }
        }
    }

    /// <summary>
    /// Turns the alarm icon under each purchase button on or off, with club mapped to the small
    /// card and battle to the medium card; does nothing while the cards are unknown.
    /// </summary>
    public void SetAlramState(bool club, bool battle)
    {
        if (shopCardsVP != null)
        {
            shopCardsVP.SmallUpgradeCardVP.PurchaseButton.transform.Find("AlarmIcon").gameObject.SetActive(club);
            shopCardsVP.MediumUpgradeCardVP.PurchaseButton.transform.Find("AlarmIcon").gameObject.SetActive(battle);
        }
    }

    //타이머(시간) 보여주기
    private void SetTimerValue()
    {
        // Skipped when the list holds fewer than two entries; each card's timer comes from the
        // list entry at its ClubGachaTime position.
        if (VerifyClubGachaData)
        {
            shopCardsVP.SmallUpgradeCardVP.SetTimerValue(ScriptSingleton<ShopProducts>.Instant.ClubDisplayGachaList[(int)ShopCommon.ClubGachaTime.CLUB_LEVEL].remainPeriodTime);
            shopCardsVP.MediumUpgradeCardVP.SetTimerValue(ScriptSingleton<ShopProducts>.Instant.ClubDisplayGachaList[(int)ShopCommon.ClubGachaTime.RANKING_WEEKLY].remainPeriodTime);
        }
    }

    /// <summary>
    /// Checks run in order: a running reset timer shows a toast, and an insufficient last-week club
    /// point shows an info popup with no action. Only after both pass, and with a remaining count
    /// above zero, does a confirm popup lead to PurchaseOkClub; with a zero count nothing is shown.
    /// </summary>
    private void OnClickClubPurchase()
    {
        if (ScriptSingleton<ShopProducts>.Instant.VerifyClubGachaTimer((int)ShopCommon.ClubGachaTime.CLUB_LEVEL))
        {
            //오류(팝업: 구매 제한 카운트가 리셋 되지 않았습니다)
            MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000149"));
        }
        else if (!UIModelManager.MyClub.IsMyLastWeekClubPointEnough())
        {
            PopupMenu.Instant.OpenPurchaseConfirmPopup(Localization.Get("22000425"), Localization.Get("22000208"), true, null);
        }
        else if (ScriptSingleton<ShopProducts>.Instant.ClubGachaCount((int)ShopCommon.ClubGachaTime.CLUB_LEVEL) > 0)
        {
            PopupMenu.Instant.OpenPurchaseConfirmPopup(Localization.Get("22000150"), PurchaseOkClub);
        }
    }

    /// <summary>
    /// Same checks as the club offer; here the confirm text is formatted with the ranking offer's
    /// payment cost before it leads to PurchaseOkRanking.
    /// </summary>
    private void OnClickRankingPurchase()
    {
        if (ScriptSingleton<ShopProducts>.Instant.VerifyClubGachaTimer((int)ShopCommon.ClubGachaTime.RANKING_WEEKLY))
        {
            //오류(팝업: 구매 제한 카운트가 리셋 되지 않았습니다)
            MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000149"));
        }
        else if (!UIModelManager.MyClub.IsMyLastWeekClubPointEnough())
        {
            PopupMenu.Instant.OpenPurchaseConfirmPopup(Localization.Get("22000425"), Localization.Get("22000208"), true, null);
        }
        else if (ScriptSingleton<ShopProducts>.Instant.ClubGachaCount((int)ShopCommon.ClubGachaTime.RANKING_WEEKLY) > 0)
        {
            //결제
            PopupMenu.Instant.OpenPurchaseConfirmPopup(string.Format(Localization.Get("22000150"), ScriptSingleton<ShopProducts>.Instant.ClubDisplayGachaList[(int)ShopCommon.ClubGachaTime.RANKING_WEEKLY].data.shop_PaymentCost), PurchaseOkRanking);
        }
    }

    /// <summary>
    /// Stores the product before sending, so the response handler can match the reply's shop index
    /// against it.
    /// </summary>
    private void PurchaseOkClub()
    {
        selectedProduct = ScriptSingleton<ShopProducts>.Instant.ClubDisplayGachaList[(int)ShopCommon.ClubGachaTime.CLUB_LEVEL];
        selectedProduct.SendPurchasePacket();
    }

    /// <summary>
    /// Same as PurchaseOkClub, for the list entry at the RANKING_WEEKLY position.
    /// </summary>
    private void PurchaseOkRanking()
    {
        selectedProduct = ScriptSingleton<ShopProducts>.Instant.ClubDisplayGachaList[(int)ShopCommon.ClubGachaTime.RANKING_WEEKLY];
        selectedProduct.SendPurchasePacket();
    }

    /// <summary>
    /// Reached through ShopProducts.InsertCompleteData while this menu's data is set; it refreshes
    /// only the button states, not the timers.
    /// </summary>
    private void On_InsertCompleteData()
    {
        LogFile.Write("OnSaleDataRefresh");

        //구매제한 갱신 처리
        SetDailyLimitBtnValue();
    }

    private void On_rs_purchase_item(rs_purchase_item Protocol)
    {
        //서버 응답 최상단에 있어야함
        if (this.VP == null || !this.VP.IsActive)
            return;

        // The loading screen is hidden for any reply that gets past the view check, even one for
        // another product.
        MonoSingleton<PopupManager>.Instant.HideLoadingScreen();

        // A reply for another shop index, or one arriving before any confirm, changes nothing
        // beyond the loading screen.
        if (selectedProduct != null && selectedProduct.data.index == Protocol.shopIndex)
        {
            selectedProduct.remainBuyCount = Protocol.param1;
            // param1 becomes the new remaining count, and param2 is seconds until the limit
            // resets, turned into an absolute local time; for example, a param2 of 3600 sets the
            // reset one hour from now.
            selectedProduct.remainPeriodTime = DateTime.Now.AddSeconds(Protocol.param2);

            //구매제한 갱신 처리
            SetDailyLimitBtnValue();

            // shop_TabOrder is one-based against ClubGachaTime: CLUB_LEVEL + 1 is the club offer
            // and RANKING_WEEKLY + 1 the ranking offer. Those two update their card's timer, open
            // the result popup with different flags and fire the shop alarm callback; any other
            // order only opens the popup with both flags false.
            if (selectedProduct.data.shop_TabOrder == (int)ShopCommon.ClubGachaTime.CLUB_LEVEL + 1)
            {
                shopCardsVP.SmallUpgradeCardVP.SetTimerValue(selectedProduct.remainPeriodTime);
                UIControllerManager.Instant.GachaDirectionController.OpenGachaDirectionPopup(ReferenceManager.ReceivedGachaData, true, true);
                ScriptSingleton<ShopProducts>.Instant.CallShopClubAlarmCallback();
            }
            else if (selectedProduct.data.shop_TabOrder == (int)ShopCommon.ClubGachaTime.RANKING_WEEKLY + 1)
            {
                shopCardsVP.MediumUpgradeCardVP.SetTimerValue(selectedProduct.remainPeriodTime);
                UIControllerManager.Instant.GachaDirectionController.OpenGachaDirectionPopup(ReferenceManager.ReceivedGachaData, true, false);
                ScriptSingleton<ShopProducts>.Instant.CallShopClubAlarmCallback();
            }
            else
            {
                UIControllerManager.Instant.GachaDirectionController.OpenGachaDirectionPopup(ReferenceManager.ReceivedGachaData, false, false);
            }

            LogFile.Write("ClubGacha " + Protocol.shopIndex);
        }
    }
}
