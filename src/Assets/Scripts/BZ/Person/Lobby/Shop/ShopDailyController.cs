/*
 * Runs the daily shop. It lists daily-group MATERIAL and RUNE products in two grids, one per top
 * tab, and manages a refresh action backed by two fixed shop products. The constructor wires the
 * view buttons and the purchase and clear-sale network events; ShowView resets the view and picks
 * a tab; InitData builds the cards and refresh widgets. Purchase clicks go through a confirm popup
 * to SendPurchasePacket. On_rs_purchase_item then either rebuilds everything, when the refresh
 * product was bought, or updates the selected card alone.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LordeTec;
using static LordeTec.BS_DATA;
using Object = UnityEngine.Object;

public class ShopDailyController : Controller
{
    private ShopDailyVP VP;

    private List<ShopProductsData> itemDataList;
    /// <summary>
    /// Product fetched by index 110000; its remainBuyCount decides whether the free refresh or the
    /// paid one is offered.
    /// </summary>
    private ShopProductsData renewCountProduct;
    /// <summary>
    /// Product fetched by index 111012; its cost and payment sprite are shown on the paid refresh
    /// button.
    /// </summary>
    private ShopProductsData renewCountClearProduct;
    public ShopProductsData selectedTargetData;
    public DailyShopCardVP selectedTarget;

    public ShopDailyController(ShopDailyVP vp)
    {
        VP = vp;

        // 회복 버튼과 소모품버튼 우측부분에 있는 버튼 이벤트
        if (VP != null)
        {
            VP.RefreshButton.Clicked += OnClickRefresh;
            VP.PurchaseRefreshButton.Clicked += OnClickPurchaseRefreshBtn;
            VP.LibraryButton.Clicked += OnClickGotoLibrary;
            // DailyTopTabs returns the material tab at 0 and the option tab at 1, and both are
            // routed to OnClickTopTabButton.
            for (int i = 0; i < VP.DailyTopTabs().Length; i++)
            {
                VP.DailyTopTabs()[i].Clicked += OnClickTopTabButton;
            }
        }

        // 네트워크 이벤트 등록
        if (NetworkSession.Verify())
        {
            NetworkSession.Instant.Event.rs_purchase_item_event += On_rs_purchase_item;
            NetworkSession.Instant.Event.rs_clear_item_sale_data_event += On_rs_clear_item_sale_data;
        }
    }

    public override void ShowView()
    {
        base.ShowView();

        VP.Show();

        VP.FullReset();

        // Returning from the room select or equip screens opens the option tab; any other state
        // opens the material tab. UIButton.current is set around the call because
        // OnClickTopTabButton reads the clicked tab from it, and it is cleared afterwards.
        if (MonoSingleton<BackButtonManager>.Instant.CardModeMenuSwitch == BackButtonManager.CardModeMenu.RETURN_ROOM_SELECT
            || MonoSingleton<BackButtonManager>.Instant.CardModeMenuSwitch == BackButtonManager.CardModeMenu.EQUIP_TO_DAILY)
        {
            UIButton.current = VP.DailyTopTabs()[1];
            OnClickTopTabButton();
            UIButton.current = null;
        }
        else
        {
            UIButton.current = VP.DailyTopTabs()[0];
            OnClickTopTabButton();
            UIButton.current = null;
        }

        // The scroll positions and grid layouts of both lists are reset after the tab switch has
        // chosen which grid is active.
        VP.ScrollView.ResetPosition();
        VP.OptionGridTrn.parent.GetComponent<UIScrollView>().ResetPosition();
        VP.Grid.Reposition();
        VP.OptionGridTrn.GetComponent<UIGrid>().Reposition();
    }

    public override void HideView()
    {
        base.HideView();

        VP.Hide();
    }

    /// <summary>
    /// Cards are built first because CreateGridItems loads renewCountProduct and
    /// renewCountClearProduct, which the next three calls read.
    /// </summary>
    protected override void InitData()
    {
        CreateGridItems();
        SetRefreshTimeLabel();
        RenewRefreshButton();
        RenewRefreshAmountLabel();
    }

    protected override void ResetData()
    {
        ClearGridItems();
    }

    public override void Unsubscribe()
    {
        if (VP != null)
        {
            VP.RefreshButton.Clicked -= OnClickRefresh;
            VP.PurchaseRefreshButton.Clicked -= OnClickPurchaseRefreshBtn;
            VP.LibraryButton.Clicked -= OnClickGotoLibrary;
        }

        // 네트워크 이벤트 해제
        if (NetworkSession.Verify())
        {
            NetworkSession.Instant.Event.rs_purchase_item_event -= On_rs_purchase_item;
        }
    }

    /// <summary>
    /// Drops products paid in SILVER_TROPHY, then keeps only those with a positive saleItemSerial
    /// whose type is MATERIAL or RUNE.
    /// </summary>
    protected virtual List<ShopProductsData> GetGridData()
    {
        List<ShopProductsData> tempList = ScriptSingleton<ShopProducts>.Instant.GetDataList(ESHOP_SHOP_GROUP.DAILY);
        tempList.RemoveAll(p => p.data.shop_PaymentType == ESHOP_PAYMENT_TYPE.SILVER_TROPHY);
        var filteredData = tempList.FindAll(p => p.saleItemSerial > 0 && (p.data.shop_Type == ESHOP_SHOP_TYPE.MATERIAL || p.data.shop_Type == ESHOP_SHOP_TYPE.RUNE));

        return filteredData;
    }

    protected void CreateGridItems()
    {
        // Existing cards in both grids are destroyed first, so each call, including the rebuild
        // after a refresh, starts from empty grids.
        NGUITools.DestroyChildren(VP.GridTransform);
        NGUITools.DestroyChildren(VP.OptionGridTrn);

        var temp = VP.templete.transform;

        itemDataList = GetGridData();
        renewCountProduct = ScriptSingleton<ShopProducts>.Instant.GetData(110000);
        renewCountClearProduct = ScriptSingleton<ShopProducts>.Instant.GetData(111012);
        // If either refresh product is missing, the method stops here and leaves both grids empty.
        if (renewCountProduct == null)
        {
            return;
        }
        if (renewCountClearProduct == null)
        {
            return;
        }
        VP.Grid.enabled = true;


        // Card names use i, the position in the combined itemDataList, not the position within the
        // card's own grid. For [material, rune, material], the rune card in the option grid is
        // DailyProduct_{index}_1, so the click handler still maps it to itemDataList[1].
        for (int i = 0; i < itemDataList.Count; i++)
        {
            var shopItem = itemDataList[i];
            for (var j = 0; j < 1; j++)
            {
                switch (shopItem.data.shop_Type)
                {
                    // MATERIAL cards go to the main grid and RUNE cards to the option grid;
                    // products of any other type get no card.
                    case ESHOP_SHOP_TYPE.MATERIAL:
                        var item = (Transform)Object.Instantiate(temp);
                        item.gameObject.SetActive(true);
                        item.transform.parent = VP.GridTransform;
                        item.transform.localScale = Vector3.one;
                        item.transform.localPosition = Vector3.zero;
                        item.name = string.Format("DailyProduct_{0}_{1}", shopItem.data.index, i);

                        var dailyProductCardVP = item.GetComponent<DailyShopCardVP>();
                        dailyProductCardVP.Set(shopItem);
                        dailyProductCardVP.PurchaseButton.Clicked += OnClickedPurchaseBtn;
                        break;
                    case ESHOP_SHOP_TYPE.RUNE:
                        var item1 = (Transform)Object.Instantiate(temp);
                        item1.gameObject.SetActive(true);
                        item1.transform.parent = VP.OptionGridTrn;
                        item1.transform.localScale = Vector3.one;
                        item1.transform.localPosition = Vector3.zero;
                        item1.name = string.Format("DailyProduct_{0}_{1}", shopItem.data.index, i);

                        var dailyProductCardVP2 = item1.GetComponent<DailyShopCardVP>();
                        dailyProductCardVP2.Set(shopItem);
                        dailyProductCardVP2.PurchaseButton.Clicked += OnClickedPurchaseBtn;
                        break;
                }
            }
        }
        VP.ScrollView.ResetPosition();
        VP.OptionGridTrn.parent.GetComponent<UIScrollView>().ResetPosition();
        VP.Grid.Reposition();
        VP.OptionGridTrn.GetComponent<UIGrid>().Reposition();
    }

    protected void ClearGridItems()
    {
    }

    /// <summary>
    /// Both buttons are hidden first, and then exactly one is shown. With no free refreshes left
    /// (remainBuyCount 0), the paid button shows renewCountClearProduct's cost and sprite;
    /// otherwise, or if either product is missing, the free button is shown.
    /// </summary>
    protected void RenewRefreshButton()
    {
        VP.RefreshButton.gameObject.SetActive(false);
        VP.PurchaseRefreshButton.gameObject.SetActive(false);

        if (renewCountProduct != null && renewCountClearProduct != null)
        {
            if (renewCountProduct.remainBuyCount == 0)
            {
                VP.PurchaseRefreshAmount.text = renewCountClearProduct.data.shop_PaymentCost.ToString();
                VP.PurchaseRefreshType.spriteName = GeneralUtils.ShopPaymentTypeSprite(renewCountClearProduct.data.index);
                VP.PurchaseRefreshButton.gameObject.SetActive(true);
            }
            else
            {
                VP.RefreshButton.gameObject.SetActive(true);
            }
        }
        else
        {
            VP.RefreshButton.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Shows remaining versus daily refreshes, for example 1 and 3; without the refresh product,
    /// both slots read 0.
    /// </summary>
    protected void RenewRefreshAmountLabel()
    {
        if (renewCountProduct != null)
        {
            VP.LimitedLabel.text = string.Format(Localization.Get("22080002"), renewCountProduct.remainBuyCount, renewCountProduct.data.shop_DailyBuy);
        }
        else
        {
            VP.LimitedLabel.text = string.Format(Localization.Get("22080002"), 0, 0);
        }
    }
    protected void SetRefreshTimeLabel()
    {
        if (VP != null)
        {
            VP.SetRenewInfo(Localization.Get("22000165"));
        }
    }

    /// <summary>
    /// Acts only when the free refreshes are used up. After the money check, confirming the popup
    /// calls PurchaseRefreshOk.
    /// </summary>
    protected void OnClickPurchaseRefreshBtn()
    {
        if (renewCountProduct != null && renewCountProduct.remainBuyCount == 0)
        {
            if (renewCountClearProduct != null)
            {
                if (GeneralUtils.IsNotEnoughMoney(renewCountClearProduct.data))
                {
                    return;
                }
                PopupMenu.Instant.OpenPurchaseConfirmPopup(
                    string.Format(Localization.Get("22000158"), renewCountClearProduct.data.shop_PaymentCost, GeneralUtils.ShopPaymentTypeLocalize(renewCountClearProduct.data.shop_PaymentType)), PurchaseRefreshOk);
            }
        }

    }

    protected void PurchaseRefreshOk()
    {
        FlurryEvent.SendFlurryEvent(LOBBY.Shop.EventName, LOBBY.Shop.Name.Daily_Refresh.ToString(), "Click");
        ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.Shop.EventName, LOBBY.Shop.Name.Daily_Refresh.ToString(), "Click");

        // The paid refresh is sent on renewCountProduct through SendPurchaseRefreshPacket;
        // renewCountClearProduct only supplies the cost shown to the player.
        renewCountProduct.SendPurchaseRefreshPacket();

    }


    /// <summary>
    /// Replies are ignored while the view is hidden. Each of three error results shows its own
    /// toast and stops; any other result counts as success and, if the clear product is loaded,
    /// re-reads renewCountProduct to redraw the refresh button and count label.
    /// </summary>
    private void On_rs_clear_item_sale_data(rs_clear_item_sale_data Protocol)
    {
        if (VP == null || !(VP.IsActive))
        {
            return;
        }

        MonoSingleton<PopupManager>.Instant.HideLoadingScreen();

        switch (Protocol.result)
        {
            case EXGUARD_PROTOCOL_RS_RESULT.INAPPROPRIATE_AMOUNT_OF_GOLD:
                MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22104002"));
                return;
            case EXGUARD_PROTOCOL_RS_RESULT.MAXIMUM_COUNT_REACHED_FOR_CURRENCY:
                MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22104001"));
                return;
            case EXGUARD_PROTOCOL_RS_RESULT.INVALID_CONDITION:
                MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22104000"));
                return;
        }

        if (renewCountClearProduct != null)
        {
            MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000105"));
            SetRefreshTimeLabel();
            RenewRefreshButton();
            RenewRefreshAmountLabel();
        }

    }

    /// <summary>
    /// With free refreshes left, confirming runs RefreshItems, which sends a purchase for
    /// renewCountProduct; the reply arrives in On_rs_purchase_item and rebuilds the grids.
    /// </summary>
    protected void OnClickRefresh()
    {
        //무료 구입 가능한 경우
        if (renewCountProduct != null && renewCountProduct.remainBuyCount > 0)
        {
            PopupMenu.Instant.OpenPurchaseConfirmPopup(
                string.Format(Localization.Get("22000166"), renewCountProduct.data.shop_PaymentCost), RefreshItems);
            return;
        }
        MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000167"));
    }

    protected void RefreshItems()
    {
        ClearGridItems();
        renewCountProduct.SendPurchasePacket();
    }

    protected void OnClickGotoLibrary()
    {
        // ShowView reads this switch on return, and DAILYSHOP_TO_LIBRARY is not one of the values
        // that reopen the option tab there.
        MonoSingleton<BackButtonManager>.Instant.CardModeMenuSwitch = BackButtonManager.CardModeMenu.DAILYSHOP_TO_LIBRARY;

        ReferenceManager.HideShopMenu();
        ClearGridItems();
    }

    protected void OnClickedPurchaseBtn()
    {
        // The nearest DailyShopCardVP ancestor of the clicked button is the card.
        selectedTarget = NGUITools.FindInParents<DailyShopCardVP>(UIButtonX.current.gameObject);

        //이름의 세 번째 부분이 itemDataList의 인덱스가 된다
        selectedTargetData = itemDataList[int.Parse(selectedTarget.name.Split('_')[2])];

        //구입 가능한 경우
        if (selectedTargetData.remainBuyCount > 0)
        {
            // Money is checked only after the purchase count, the reverse of the cue shop's order.
            if (GeneralUtils.IsNotEnoughMoney(selectedTargetData.data))
            {
                return;
            }

            PopupMenu.Instant.OpenPurchaseConfirmPopup(string.Format(Localization.Get("22000158"), selectedTargetData.data.shop_PaymentCost,
                GeneralUtils.ShopPaymentTypeLocalize(selectedTargetData.data.shop_PaymentType)), PurchaseOk);
        }
        else
        {
            MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000159"));
        }
    }

    private void PurchaseOk()
    {
        // The packet goes out before analytics. The label combines pay or nopay with the localized
        // material name, which is read through materialTable from shop_CueIndex for both card
        // types. It is logged under the normal or option event according to the card's type.
        selectedTargetData.SendPurchasePacket();
        
        var materialCountry = Localization.Get(TableUtil.materialTable(selectedTargetData.data.shop_CueIndex).Material_Name.ToString());
        switch (selectedTarget.type)
        {
            case ESHOP_SHOP_TYPE.MATERIAL:
                FlurryEvent.SendFlurryEvent(LOBBY.Shop.EventName, LOBBY.Shop.Name.Daily_Buy_Normal.ToString(),
                    (MonoSingleton<NetData>.Instant.isPayUser? LOBBY.Shop.pay : LOBBY.Shop.nopay)+"_"+materialCountry);
                ScriptSingleton<FirebaseManager>.Instant.Get()
                    .SendLogEvent(LOBBY.Shop.EventName, LOBBY.Shop.Name.Daily_Buy_Normal.ToString(), 
                        (MonoSingleton<NetData>.Instant.isPayUser? LOBBY.Shop.pay : LOBBY.Shop.nopay)+"_"+materialCountry);
                break;
            case ESHOP_SHOP_TYPE.RUNE:
                FlurryEvent.SendFlurryEvent(LOBBY.Shop.EventName, LOBBY.Shop.Name.Daily_Buy_Option.ToString(),
                    (MonoSingleton<NetData>.Instant.isPayUser? LOBBY.Shop.pay : LOBBY.Shop.nopay)+"_"+materialCountry);
                ScriptSingleton<FirebaseManager>.Instant.Get()
                    .SendLogEvent(LOBBY.Shop.EventName, LOBBY.Shop.Name.Daily_Buy_Option.ToString(), 
                        (MonoSingleton<NetData>.Instant.isPayUser? LOBBY.Shop.pay : LOBBY.Shop.nopay)+"_"+materialCountry);
                break;
        }
    }

    /// <summary>
    /// Replies that arrive while the view is hidden are dropped, so no card or count is updated for
    /// them.
    /// </summary>
    private void On_rs_purchase_item(rs_purchase_item Protocol)
    {
        if (VP == null || !(VP.IsActive))
        {
            return;
        }

        MonoSingleton<PopupManager>.Instant.HideLoadingScreen();

        //오늘의 물품일 경우
        if (renewCountProduct != null && renewCountProduct.data.index == Protocol.shopIndex)
        {
            // CreateGridItems re-fetches renewCountProduct, so the new count from param1 is
            // written after it, onto the object now held, before the labels read it.
            CreateGridItems();
            renewCountProduct.remainBuyCount = Protocol.param1;
            SetRefreshTimeLabel();
            RenewRefreshButton();
            RenewRefreshAmountLabel();

            VP.SoftReset();
            VP.OptionGridTrn.parent.GetComponent<UIScrollView>().ResetPosition();
            VP.OptionGridTrn.GetComponent<UIGrid>().Reposition();
        }
        // 일반 물품일 경우
        else if (selectedTargetData != null && selectedTargetData.data.index == Protocol.shopIndex)
        {
            // param1 carries the item's new remaining count. The card is redrawn from it and the
            // selection is cleared, so a later reply for the same index no longer matches.
            selectedTargetData.remainBuyCount = Protocol.param1;
            selectedTarget.Set(selectedTargetData);
            selectedTarget = null;
            selectedTargetData = null;

            MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000131"));
        }
    }

    private UIButtonX currButton;
    private UIButtonX activeButton;
    /// <summary>
    /// Reads the clicked tab from UIButton.current, so callers outside a click must set it first,
    /// as ShowView does. Clicking the active tab does nothing, and the option tab is refused with a
    /// toast while card mode is disabled.
    /// </summary>
    private void OnClickTopTabButton()
    {
        currButton = (UIButtonX)UIButton.current;

        if (activeButton == currButton)
        {
            return;
        }

        if (currButton.name == "OptionItemButton" && !PAM.Instant.isEnableCardmode())
        {
            MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22104003"));
            return;
        }

        // Tabs are told apart by GameObject name; any name other than MaterialButton shows the
        // option grid and the library button.
        if (currButton.name == "MaterialButton")
        {
            VP.GridTransform.gameObject.SetActive(true);
            VP.OptionGridTrn.gameObject.SetActive(false);
            VP.ScrollView.ResetPosition();
            VP.Grid.Reposition();
            VP.LibraryButton.gameObject.SetActive(false);
        }
        else
        {
            VP.GridTransform.gameObject.SetActive(false);
            VP.OptionGridTrn.gameObject.SetActive(true);
            VP.OptionGridTrn.parent.GetComponent<UIScrollView>().ResetPosition();
            VP.OptionGridTrn.GetComponent<UIGrid>().Reposition();
            VP.LibraryButton.gameObject.SetActive(true);
        }

        // Each tab gets its inactive sprite by position, then the clicked tab gets its active
        // sprite and is stored as activeButton.
        for (int i = 0; i < VP.DailyTopTabs().Length; i++)
        {
            VP.DailyTopTabs()[i].normalSprite = UIDefine.TopTwoTabInactive[i];
            if (currButton == VP.DailyTopTabs()[i])
            {
                activeButton = VP.DailyTopTabs()[i];
                activeButton.normalSprite = UIDefine.TopTwoTabActive[i];
            }

        }
    }
}
