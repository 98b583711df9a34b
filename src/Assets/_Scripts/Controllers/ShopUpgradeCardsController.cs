/*
 * Runs the upgrade-card gacha shop panel. It has a small card, bought from a free-draw allowance,
 * and a medium card with single and multi purchase buttons. Clicks go through confirmation popups
 * to the PurchaseOk methods, which log an analytics event, remember the chosen product and send
 * its purchase packet. The network reply then updates that product's remaining count and timer,
 * refreshes the buttons and opens the gacha result popup. SetDailyLimitBtnValue is the central
 * refresh, reading DisplayGachaList entries 0, 1 and 2 (small, medium single, medium multi) and
 * the inventory; it also runs through the InsertCompleteData callback, which InitData installs and
 * ResetData clears.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LordeTec;

public class ShopUpgradeCardsController : Controller
{
    public ShopUpgradeCardsVP VP;
    /// <summary>
    /// Stays true until SetDailyLimitBtnValue first sees material 2400 after ShowView. That first
    /// read sets both coupon counts, so the starting value is not reported as a change.
    /// </summary>
    private bool first_set = true;
    /// <summary>
    /// cueCoupon_Count_org is the last acknowledged count of material 2400 and cueCoupon_Count_new
    /// the latest read. When they differ, the popup manager's CueCouponPopup flag is raised and org
    /// catches up.
    /// </summary>
    private int cueCoupon_Count_org;
    private int cueCoupon_Count_new;
    /// <summary>
    /// Product of the last confirmed purchase, matched against the server reply by shop index.
    /// </summary>
    ShopProductsData selectedProduct;

    public ShopUpgradeCardsController(ShopUpgradeCardsVP vp)
    {
        this.VP = vp;

        if (VP != null)
        {
            if (VP.SmallUpgradeCardVP != null)
            {
                this.VP.SmallUpgradeCardVP.PurchaseButton.Clicked += this.OnClickSmallPurchase;
                VP.SmallUpgradeCardVP.SetShopController(this);
            }

            if (VP.MediumUpgradeCardVP != null)
            {
                this.VP.MediumUpgradeCardVP.PurchaseButton.Clicked += this.OnClickMediumPurchase;
                this.VP.MediumUpgradeCardVP.MultiPurchaseButton.Clicked += this.OnClickMediumPurchaseMulti;
                VP.MediumUpgradeCardVP.SetShopController(this);
            }
        }

        if (MonoSingleton<LordeTec.NetworkSession>.Verify())
        {
            MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_purchase_item_event += On_rs_purchase_item;
        }

        if (ScriptSingleton<ShopProducts>.Verify())
        {
            // Loads the two gacha background images into the small and medium card views, in that
            // order.
            ScriptSingleton<ShopProducts>.Instant.LoadGachaBackgroundImg(new string[2] { LordeTec.PAM.Instant.GetShopGachaImage1URL(), LordeTec.PAM.Instant.GetShopGachaImage2URL() }, new UpgradeCardVP[2] { VP.SmallUpgradeCardVP, VP.MediumUpgradeCardVP });
        }
    }

    public override void ShowView()
    {
        base.ShowView();
        VP.Show();
        // Resetting first_set makes the next refresh take the coupon count as its new baseline, so
        // a change made while the panel was hidden does not raise the coupon popup.
        first_set = true;
    }

    public override void HideView()
    {
        base.HideView();
        VP.Hide();
    }

    public override void Unsubscribe()
    {
        if (VP != null)
        {
            if (VP.SmallUpgradeCardVP != null)
            {
                this.VP.SmallUpgradeCardVP.PurchaseButton.Clicked -= this.OnClickSmallPurchase;
            }

            if (VP.MediumUpgradeCardVP != null)
            {
                this.VP.MediumUpgradeCardVP.PurchaseButton.Clicked -= this.OnClickMediumPurchase;
                this.VP.MediumUpgradeCardVP.MultiPurchaseButton.Clicked -= this.OnClickMediumPurchaseMulti;
            }
        }

        if (MonoSingleton<LordeTec.NetworkSession>.Verify())
        {
            MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_purchase_item_event -= On_rs_purchase_item;
        }
    }

    protected override void InitData()
    {
        List<ShopProductsData> productList = ScriptSingleton<ShopProducts>.Instant.DisplayGachaList;

        // Installs the refresh callback; ResetData sets it back to null, after which new shop data
        // no longer refreshes this panel.
        ScriptSingleton<ShopProducts>.Instant.InsertCompleteData = this.On_InsertCompleteData;

        SetLocalizeKey();
        SetDailyLimitBtnValue();

        SetTimerValue();
    }

    protected override void ResetData()
    {
        ScriptSingleton<ShopProducts>.Instant.InsertCompleteData = null;
        // Clears the retry handlers that PurchaseOkMedium and PurchaseOkMulti register with the
        // full-inventory popup.
        ObtainItemsFullPopupController.X1Purchase = null;
        ObtainItemsFullPopupController.X10Purchase = null;
    }

    private void SetLocalizeKey()
    {
        VP.SmallUpgradeCardVP.EnterGachaShop = true;
        VP.SmallUpgradeCardVP.SetTitle(Localization.Get("22000132"));
        VP.SmallUpgradeCardVP.SetCardInfo(Localization.Get("22000133"));
        VP.SmallUpgradeCardVP.SetRewardInfo(Localization.Get("22000134"), Localization.Get("22000135"));
        // The daily limit text shows the small product's daily buy count plus the league VIP
        // bonus. Example: 3 daily buys with a bonus of 2 shows 5.
        VP.SmallUpgradeCardVP.SetDailyLimit(string.Format(Localization.Get("22000136"), AddedLeagueVip(ScriptSingleton<ShopProducts>.Instant.DisplayGachaList[0].data.shop_DailyBuy)));

        VP.MediumUpgradeCardVP.EnterGachaShop = true;
        VP.MediumUpgradeCardVP.SetTitle(Localization.Get("22000137"));
        VP.MediumUpgradeCardVP.SetCardInfo(Localization.Get("22000138"));
        VP.MediumUpgradeCardVP.SetRewardInfo(Localization.Get("22000139"), Localization.Get("22000140"));
        VP.MediumUpgradeCardVP.SetDailyLimit(Localization.Get("22000141"));
    }

    public void SetDailyLimitBtnValue()
    {
        // Runs only when at least three gacha products are listed, because entries 0 to 2 are
        // indexed directly.
        if (ScriptSingleton<ShopProducts>.Instant.DisplayGachaList != null && ScriptSingleton<ShopProducts>.Instant.DisplayGachaList.Count >= 3)
        {
            // With no free draws left, the small card shows its zero-count info in place of the
            // purchase button.
            VP.SmallUpgradeCardVP.ShowCountZeroInfo((ScriptSingleton<ShopProducts>.Instant.FreeGachaCount == 0));
            VP.SmallUpgradeCardVP.PurchaseButton.gameObject.SetActive(!(ScriptSingleton<ShopProducts>.Instant.FreeGachaCount == 0));

            // While the free-draw timer runs, the button shows the waiting text. Otherwise it
            // shows the free draws left out of the VIP-adjusted daily total.
            if (ScriptSingleton<ShopProducts>.Instant.VerifyFreeGachaTimer)
            {
                VP.SmallUpgradeCardVP.SetPurchaseBtnLine1(Localization.Get("22000143"));
                VP.SmallUpgradeCardVP.SetPurchaseBtnLine2(Localization.Get("22000144"));
            }
            else
            {
                VP.SmallUpgradeCardVP.SetPurchaseBtnLine1(Localization.Get("22000145"));
                VP.SmallUpgradeCardVP.SetPurchaseBtnLine2(string.Format(Localization.Get("22000146"), ScriptSingleton<ShopProducts>.Instant.FreeGachaCount, AddedLeagueVip(ScriptSingleton<ShopProducts>.Instant.DisplayGachaList[0].data.shop_DailyBuy)));
            }

            // The multi button label takes the first of three states. Sale draws left on entry 2
            // show remaining of daily buys at the sale cost; else a held coupon count shows with
            // the daily buy cost; else the full payment cost shows without a sale.
            // cueCoupon_Count_new here still holds the previous refresh's value, because it is
            // reread below.
            if (ScriptSingleton<ShopProducts>.Instant.DisplayGachaList[2].remainBuyCount > 0)
            {
                VP.MediumUpgradeCardVP.SetMultiBtnLine1(string.Format(Localization.Get("22010082"), ScriptSingleton<ShopProducts>.Instant.DisplayGachaList[2].remainBuyCount, ScriptSingleton<ShopProducts>.Instant.DisplayGachaList[2].data.shop_DailyBuy));
                VP.MediumUpgradeCardVP.SetMultiBtnLine2(ScriptSingleton<ShopProducts>.Instant.DisplayGachaList[2].CurrentSaleCost.ToString());
                VP.MediumUpgradeCardVP.SetMultiGachaSaleState(true);
                VP.MediumUpgradeCardVP.SetMultiDiscountRate(LordeTec.PAM.Instant.GetShopGachaNewSalePercent());
            }
            else if (cueCoupon_Count_new > 0)
            {
                VP.MediumUpgradeCardVP.SetMultiBtnLine1(string.Format(Localization.Get("22000720"), cueCoupon_Count_new));
                VP.MediumUpgradeCardVP.SetMultiBtnLine2(ScriptSingleton<ShopProducts>.Instant.DisplayGachaList[2].data.shop_DailyBuyCost.ToString());
                VP.MediumUpgradeCardVP.SetMultiGachaSaleState(true);
                VP.MediumUpgradeCardVP.SetMultiDiscountRate(LordeTec.PAM.Instant.GetShopGachaNewSalePercent());
            }
            else
            {
                VP.MediumUpgradeCardVP.SetMultiGachaSaleState(false);
                VP.MediumUpgradeCardVP.SetMultiBtnLine1(Localization.Get("22000148"));
                VP.MediumUpgradeCardVP.SetMultiBtnLine2(ScriptSingleton<ShopProducts>.Instant.DisplayGachaList[2].data.shop_PaymentCost.ToString());
                VP.MediumUpgradeCardVP.SetMultiGachaSaleState(false);
                VP.MediumUpgradeCardVP.SetMultiDiscountRate(10);
            }

            // Holding material 2400 swaps the medium card's reward labels for the coupon image and
            // count, and shows the on-sale badge with 50 in its discount text. These children are
            // found by path under the card's transform, so renaming them breaks the lookups.
            if (InventoryModel.MyMaterialsIndex.ContainsKey(2400))
            {
                // The first read after ShowView sets both counts; later reads update only the new
                // count, so the comparison below can detect a change.
                if (first_set)
                {
                    cueCoupon_Count_org = cueCoupon_Count_new = InventoryModel.MyMaterialsIndex[2400].Count;
                    first_set = false;
                }
                else
                    cueCoupon_Count_new = InventoryModel.MyMaterialsIndex[2400].Count;

                VP.MediumUpgradeCardVP.transform.Find("CardRewardInfoBG/L_CardInfoLabel").gameObject.SetActive(false);
                VP.MediumUpgradeCardVP.transform.Find("CardRewardInfoBG/CardRewardLabel1").gameObject.SetActive(false);
                VP.MediumUpgradeCardVP.transform.Find("CardRewardInfoBG/CardRewardLabel2").gameObject.SetActive(false);
                VP.MediumUpgradeCardVP.transform.Find("CardRewardInfoBG/CueCouponImage").gameObject.SetActive(true);
                VP.MediumUpgradeCardVP.transform.Find("CardRewardInfoBG/CueCouponNum").gameObject.SetActive(true);
                VP.MediumUpgradeCardVP.transform.Find("CardRewardInfoBG/CueCouponNum").GetComponent<UILabel>().text = string.Format(Localization.Get("22030526"), cueCoupon_Count_new);
                VP.MediumUpgradeCardVP.transform.Find("MultiPurchaseButton/OnSale").gameObject.SetActive(true);
                VP.MediumUpgradeCardVP.transform.Find("MultiPurchaseButton/OnSale/DiscountRateLabel").GetComponent<UILabel>().text = string.Format(Localization.Get("22030509"), 50);

            }
            else
            {
                VP.MediumUpgradeCardVP.transform.Find("CardRewardInfoBG/L_CardInfoLabel").gameObject.SetActive(true);
                VP.MediumUpgradeCardVP.transform.Find("CardRewardInfoBG/CardRewardLabel1").gameObject.SetActive(true);
                VP.MediumUpgradeCardVP.transform.Find("CardRewardInfoBG/CardRewardLabel2").gameObject.SetActive(true);
                VP.MediumUpgradeCardVP.transform.Find("CardRewardInfoBG/CueCouponImage").gameObject.SetActive(false);
                VP.MediumUpgradeCardVP.transform.Find("CardRewardInfoBG/CueCouponNum").gameObject.SetActive(false);
                VP.MediumUpgradeCardVP.transform.Find("MultiPurchaseButton/OnSale").gameObject.SetActive(false);
                // Without the material the count is taken as zero, so losing every coupon after a
                // refresh that had some also raises the popup flag below.
                cueCoupon_Count_new = 0;
            }

            // Single medium button. With material 2410 it is free: the free label shows when the
            // paid timer is idle, otherwise the material count with its coupon sprite. Without
            // material 2410, a running timer shows entry 1's ruby price, plus a sale badge when
            // the sale rate is above zero. An idle timer shows the free label.
            if(InventoryModel.MyMaterialsIndex.ContainsKey(2410) == true)
            {
                if(ScriptSingleton<ShopProducts>.Instant.VerifyNonFreeGachaTimer == false)
                {
                    VP.MediumUpgradeCardVP.SetPurchaseBtnLine1(Localization.Get("22000145"));
                    VP.MediumUpgradeCardVP.SetPurchaseBtnLine2(Localization.Get("22000147"));
                    VP.MediumUpgradeCardVP.HidePurchaseBtnPayment(true);
                    VP.MediumUpgradeCardVP.transform.Find("PurchaseButton/Sprite_Payment").GetComponent<UISprite>().spriteName = "rubi";
                    VP.MediumUpgradeCardVP.SetSingleGachaSaleState(true, "FREE");
                }
                else
                {
                    VP.MediumUpgradeCardVP.SetPurchaseBtnLine1(Localization.Get("22000145"));
                    VP.MediumUpgradeCardVP.SetPurchaseBtnLine2(InventoryModel.MyMaterialsIndex[2410].Count.ToString());
                    VP.MediumUpgradeCardVP.HidePurchaseBtnPayment(false);
                    VP.MediumUpgradeCardVP.transform.Find("PurchaseButton/Sprite_Payment").GetComponent<UISprite>().spriteName = "cue_free_coupon_once";
                    VP.MediumUpgradeCardVP.SetSingleGachaSaleState(true, "FREE");
                }
            }
            else 
            {
                if (ScriptSingleton<ShopProducts>.Instant.VerifyNonFreeGachaTimer)
                {
                    VP.MediumUpgradeCardVP.SetPurchaseBtnLine1(Localization.Get("22000145"));
                    VP.MediumUpgradeCardVP.SetPurchaseBtnLine2(ScriptSingleton<ShopProducts>.Instant.DisplayGachaList[1].data.shop_PaymentCost.ToString());
                    VP.MediumUpgradeCardVP.HidePurchaseBtnPayment(false);
                    VP.MediumUpgradeCardVP.transform.Find("PurchaseButton/Sprite_Payment").GetComponent<UISprite>().spriteName = "rubi";
                    VP.MediumUpgradeCardVP.SetSingleGachaSaleState(UIDefine.CurrentSingleGachaSaleRate > 0);
                }
                else
                {
                    VP.MediumUpgradeCardVP.SetPurchaseBtnLine1(Localization.Get("22000145"));
                    VP.MediumUpgradeCardVP.SetPurchaseBtnLine2(Localization.Get("22000147"));
                    VP.MediumUpgradeCardVP.HidePurchaseBtnPayment(true);
                    VP.MediumUpgradeCardVP.transform.Find("PurchaseButton/Sprite_Payment").GetComponent<UISprite>().spriteName = "rubi";
                    VP.MediumUpgradeCardVP.SetSingleGachaSaleState(true, "FREE");
                }
            }

            // Any change in the coupon count since the last acknowledged value sets the coupon
            // popup flag once, then acknowledges the new value.
            if(cueCoupon_Count_org != cueCoupon_Count_new)
            {
                MonoSingleton<PopupManager>.Instant.CueCouponPopup = true;
                cueCoupon_Count_org = cueCoupon_Count_new;
            }
        }
    }

    private void SetTimerValue()
    {
        VP.SmallUpgradeCardVP.SetTimerValue(ScriptSingleton<ShopProducts>.Instant.DisplayGachaList[0].remainPeriodTime);
        VP.MediumUpgradeCardVP.SetTimerValue(ScriptSingleton<ShopProducts>.Instant.DisplayGachaList[1].remainPeriodTime);
    }

    /// <summary>
    /// Adds the VIP daily bonus for the account's league grade: the grade row gives a VIP index,
    /// and that VIP row gives vipDailyCount. If NetData is missing or either row is not found, the
    /// shop value comes back unchanged.
    /// </summary>
    private int AddedLeagueVip(int shopValue)
    {
        int dailyValue = shopValue;

        if (MonoSingleton<NetData>.Verify())
        {
            LordeTec.BS_LEAGUETABLE data = MonoSingleton<LordeTec.Document>.Instant.Table.FindData<LordeTec.BS_LEAGUETABLE>(MonoSingleton<LordeTec.NetData>.Instant.AccountProfile.account.grade);
            if (data != null)
            {
                LordeTec.BS_LEAGUE_VIP league_VIP = MonoSingleton<LordeTec.Document>.Instant.Table.FindData<LordeTec.BS_LEAGUE_VIP>(data.league_VIPIndex);
                if (league_VIP != null)
                {
                    dailyValue = dailyValue + league_VIP.vipDailyCount;
                }
            }
        }

        return dailyValue;
    }

    #region OnClick..

    void OnClickSmallHelp()
    {
        Debug.Log(UIButtonX.current);
    }

    void OnClickMediumHelp()
    {
        Debug.Log(UIButtonX.current);
    }

    void OnClickSmallPurchase()
    {
        // While the free timer runs, only a toast is shown. Otherwise the confirm popup opens only
        // if free draws remain; with zero draws nothing happens.
        if (ScriptSingleton<ShopProducts>.Instant.VerifyFreeGachaTimer)
        {
            MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000149"));
        }
        else if (ScriptSingleton<ShopProducts>.Instant.FreeGachaCount > 0)
        {
            PopupMenu.Instant.OpenPurchaseConfirmPopup(Localization.Get("22000150"), this.PurchaseOkSmall);
        }
    }

    void OnClickMediumPurchase()
    {
        // A free draw (paid timer idle) or a held material 2410 skips the money check and uses the
        // plain confirm text. Otherwise the player must afford entry 1's payment cost, and the
        // confirm text shows that cost.
        if(ScriptSingleton<ShopProducts>.Instant.VerifyNonFreeGachaTimer == false || InventoryModel.MyMaterialsIndex.ContainsKey(2410) == true)
        {
            PopupMenu.Instant.OpenPurchaseConfirmPopup(Localization.Get("22000150"), this.PurchaseOkMedium);
        }
        else
        {
            if (GeneralUtils.IsNotEnoughMoney(ScriptSingleton<ShopProducts>.Instant.DisplayGachaList[1].data))
            {
                return;
            }
            // Cost
            PopupMenu.Instant.OpenPurchaseConfirmPopup(string.Format(Localization.Get("22000152"), ScriptSingleton<ShopProducts>.Instant.DisplayGachaList[1].data.shop_PaymentCost), this.PurchaseOkMedium);
        }
    }

    void OnClickMediumPurchaseMulti()
    {
        // The affordability check depends only on material 2400 being present, while the shown
        // price also needs its count above zero. With the key present but a count of 0, the check
        // uses the daily buy cost and the popup shows the sale cost.
        if (InventoryModel.MyMaterialsIndex.ContainsKey(2400))
        {
            if(GeneralUtils.IsNotEnoughMoney(ScriptSingleton<ShopProducts>.Instant.DisplayGachaList[2].data, ScriptSingleton<ShopProducts>.Instant.DisplayGachaList[2].data.shop_DailyBuyCost))
            {
                return;
            }
        }
        else
        {
            if (GeneralUtils.IsNotEnoughMoney(ScriptSingleton<ShopProducts>.Instant.DisplayGachaList[2].data, ScriptSingleton<ShopProducts>.Instant.DisplayGachaList[2].CurrentSaleCost))
            {
                return;
            }
        }

        int value = 0;
        if (InventoryModel.MyMaterialsIndex.ContainsKey(2400))
        {
            if(InventoryModel.MyMaterialsIndex[2400].Count > 0)
                value = ScriptSingleton<ShopProducts>.Instant.DisplayGachaList[2].data.shop_DailyBuyCost;
            else
                value = (int)ScriptSingleton<ShopProducts>.Instant.DisplayGachaList[2].CurrentSaleCost;
        }
        else
        {
            value = (int)ScriptSingleton<ShopProducts>.Instant.DisplayGachaList[2].CurrentSaleCost;
        }
        PopupMenu.Instant.OpenPurchaseConfirmPopup(string.Format(Localization.Get("22000152"), value), this.PurchaseOkMulti);
    }

    #endregion OnClick..

    #region Purchase..

    void PurchaseOkSmall()
    {
        // Logs a free-purchase event only when the free timer is idle; the packet is sent either
        // way.
        if (ScriptSingleton<ShopProducts>.Instant.VerifyFreeGachaTimer == false)
        {
            FlurryEvent.SendFlurryEvent(LOBBY.Shop.EventName, LOBBY.Shop.Name.Gacha_Que_Small.ToString(), LOBBY.Shop.free);
            ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.Shop.EventName, LOBBY.Shop.Name.Gacha_Que_Small.ToString(), LOBBY.Shop.free);
        }
        selectedProduct = ScriptSingleton<ShopProducts>.Instant.DisplayGachaList[0];
        selectedProduct.SendPurchasePacket();
    }

    void PurchaseOkMedium()
    {
        // The event's payment tag is free when the paid timer is idle, else coupon when material
        // 2410 is held, else cash.
        if (ScriptSingleton<ShopProducts>.Instant.VerifyNonFreeGachaTimer == false)
        {
            FlurryEvent.SendFlurryEvent(LOBBY.Shop.EventName, LOBBY.Shop.Name.Gacha_Que_Large_Once.ToString(), LOBBY.Shop.free);
            ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.Shop.EventName, LOBBY.Shop.Name.Gacha_Que_Large_Once.ToString(), LOBBY.Shop.free);
        }
        else
        {
            if (InventoryModel.MyMaterialsIndex.ContainsKey(2410))
            {
                FlurryEvent.SendFlurryEvent(LOBBY.Shop.EventName, LOBBY.Shop.Name.Gacha_Que_Large_Once.ToString(), LOBBY.Shop.coupon);
                ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.Shop.EventName, LOBBY.Shop.Name.Gacha_Que_Large_Once.ToString(), LOBBY.Shop.coupon);
            }
            else
            {
                FlurryEvent.SendFlurryEvent(LOBBY.Shop.EventName, LOBBY.Shop.Name.Gacha_Que_Large_Once.ToString(), LOBBY.Shop.cash);
                ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.Shop.EventName, LOBBY.Shop.Name.Gacha_Que_Large_Once.ToString(), LOBBY.Shop.cash);
            }
        }
        // Registers the single purchase as the retry action of the full-inventory popup, then
        // remembers entry 1 so the reply can be matched.
        ObtainItemsFullPopupController.X1Purchase = this.OnClickMediumPurchase;
        selectedProduct = ScriptSingleton<ShopProducts>.Instant.DisplayGachaList[1];
        selectedProduct.SendPurchasePacket();
    }

    void PurchaseOkMulti()
    {
        if (InventoryModel.MyMaterialsIndex.ContainsKey(2400))
        {
            FlurryEvent.SendFlurryEvent(LOBBY.Shop.EventName, LOBBY.Shop.Name.Gacha_Que_Large_Multi.ToString(), LOBBY.Shop.coupon50);
            ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.Shop.EventName, LOBBY.Shop.Name.Gacha_Que_Large_Multi.ToString(), LOBBY.Shop.coupon50);
        }
        else
        {
            FlurryEvent.SendFlurryEvent(LOBBY.Shop.EventName, LOBBY.Shop.Name.Gacha_Que_Large_Multi.ToString(), LOBBY.Shop.cash);
            ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.Shop.EventName, LOBBY.Shop.Name.Gacha_Que_Large_Multi.ToString(), LOBBY.Shop.cash);
        }

        // Registers the multi purchase as the retry action of the full-inventory popup, then
        // remembers entry 2 for reply matching.
        ObtainItemsFullPopupController.X10Purchase = this.OnClickMediumPurchaseMulti;
        selectedProduct = ScriptSingleton<ShopProducts>.Instant.DisplayGachaList[2];
        selectedProduct.SendPurchasePacket();
    }
    #endregion Purchase..

    #region Network..
    /// <summary>
    /// Called by ShopProducts after it inserts new sale data; refreshes the shop alarm, then the
    /// buttons.
    /// </summary>
    void On_InsertCompleteData()
    {
        LogFile.Write("OnSaleDataRefresh");
        ScriptSingleton<ShopProducts>.Instant.CallShopAlarmCallback();
        SetDailyLimitBtnValue();
    }

    void On_rs_purchase_item (rs_purchase_item Protocol)
    {
        // Replies that arrive while the panel is hidden are ignored entirely, and the loading
        // screen is left as it is.
        if(this.VP == null || this.VP.IsActive == false)
        {
            return;
        }

        MonoSingleton<PopupManager>.Instant.HideLoadingScreen();

        // Only the reply for the last confirmed product is applied. param1 becomes its remaining
        // buy count, and param2 seconds from the local clock becomes its next period time.
        // Example: param2 = 3600 sets the timer one hour ahead.
        if (selectedProduct != null && selectedProduct.data.index == Protocol.shopIndex)
        {
            this.selectedProduct.remainBuyCount = Protocol.param1;
            this.selectedProduct.remainPeriodTime = DateTime.Now.AddSeconds(Protocol.param2);
            SetDailyLimitBtnValue();

            // Tab order picks the follow-up. 1 updates the small card and opens the result popup
            // with both flags true. 2 updates the medium timer and opens it with the second flag
            // false. Any other value opens it with both flags false and skips the alarm refresh.
            if (this.selectedProduct.data.shop_TabOrder == 1)
            {
                VP.SmallUpgradeCardVP.ShowCountZeroInfo(this.selectedProduct.remainBuyCount == 0);
                VP.SmallUpgradeCardVP.PurchaseButton.gameObject.SetActive(!(this.selectedProduct.remainBuyCount == 0));
                VP.SmallUpgradeCardVP.SetTimerValue(this.selectedProduct.remainPeriodTime);
                UIControllerManager.Instant.GachaDirectionController.OpenGachaDirectionPopup(ReferenceManager.ReceivedGachaData, true, true);
                UIModelManager.MainLobbyModel.CheckShopAlarmSwitch = true;
                ScriptSingleton<ShopProducts>.Instant.CallShopAlarmCallback();
            }
            else if (this.selectedProduct.data.shop_TabOrder == 2)
            {
                VP.MediumUpgradeCardVP.SetTimerValue(this.selectedProduct.remainPeriodTime);
                UIControllerManager.Instant.GachaDirectionController.OpenGachaDirectionPopup(ReferenceManager.ReceivedGachaData, true, false);
                UIModelManager.MainLobbyModel.CheckShopAlarmSwitch = true;
                ScriptSingleton<ShopProducts>.Instant.CallShopAlarmCallback();
            }
            else
            {
                UIControllerManager.Instant.GachaDirectionController.OpenGachaDirectionPopup(ReferenceManager.ReceivedGachaData, false, false);
            }

            LogFile.Write("Gacha " + Protocol.shopIndex);
        }
    }
    #endregion Network..
}
