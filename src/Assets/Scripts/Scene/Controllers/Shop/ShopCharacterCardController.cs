/*
 * Drives the character gacha card panel: a small card with two purchase buttons and a medium card
 * with a single and a multi purchase button. All four buttons are backed by entries of
 * ShopProducts.Instant.CharDisplayGachaList, picked by the fixed indexes below. The constructor
 * clones the small card's button, wires click handlers and subscribes to the purchase response
 * event, and InitData then fills the labels. A click stores a product in selectedProduct and opens
 * a confirm popup whose callback sends the purchase packet and logs analytics. When the response
 * arrives, On_rs_purchase_item matches it against selectedProduct, stores the new remaining count
 * and period, redraws the buttons and opens the gacha result popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LordeTec;
using static LOBBY;

public class ShopCharacterCardController : Controller
{
    public ShopUpgradeCardsVP VP;
    /// <summary>
    /// Slot 0 is the card's existing purchase button and slot 1 is a clone made in DuplicateButton.
    /// OnClickSmallPurchase tells them apart only by the names PurchaseButton_0 and
    /// PurchaseButton_1, so those names must stay in step with the handler.
    /// </summary>
    public UIButtonX[] NormalPurchaseButtons = new UIButtonX[2];
    /// <summary>
    /// The last small-card button that fired a click. A later call to OnClickSmallPurchase with no
    /// matching current button reuses this earlier choice.
    /// </summary>
    private UIButtonX selectedSmallButton;

#region Shop Gacha Index
    /// <summary>
    /// Positions in CharDisplayGachaList. goldGacha1_1 is read while IsCharFreeGoldGacha is true
    /// and goldGacha1_2 otherwise; goldGacha2 backs button 1, diaGacha1 the medium single button
    /// and diaGacha2 the medium multi button. The list must hold at least five entries before
    /// SetDailyLimitBtnValue reads any of them.
    /// </summary>
    private readonly int goldGacha1_1 = 0;
    private readonly int goldGacha1_2 = 1;
    private readonly int goldGacha2 = 2;
    private readonly int diaGacha1 = 3;
    private readonly int diaGacha2 = 4;
#endregion

    /// <summary>
    /// Product chosen by the latest click or confirm. The confirm callbacks send its packet, and
    /// On_rs_purchase_item only acts on a response whose shopIndex equals this product's index.
    /// </summary>
    private ShopProductsData selectedProduct = null;
    /// <summary>
    /// These three flags only pick analytics labels. isX10 separates the two small buttons, and
    /// isMediumFree marks a medium single purchase made while the diaGacha1 timer check fails.
    /// </summary>
    private bool isFree = false;
    private bool isX10 = false;
    private bool isMediumFree = false;

    /// <summary>
    /// DuplicateButton runs first so that NormalPurchaseButtons is filled and wired before anything
    /// reads it. The medium card's two buttons are wired here, and this purchase event subscription
    /// is the one Unsubscribe removes.
    /// </summary>
    public ShopCharacterCardController(ShopUpgradeCardsVP vp)
    {
        VP = vp;

        if (VP != null)
        {
            DuplicateButton();
            
            if (VP.SmallUpgradeCardVP != null)
            {
                VP.SmallUpgradeCardVP.SetCharacterCardController(this);
            }

            if (VP.MediumUpgradeCardVP != null)
            {
                VP.MediumUpgradeCardVP.PurchaseButton.Clicked += OnClickMediumPurchase;
                VP.MediumUpgradeCardVP.MultiPurchaseButton.Clicked += OnClickMediumPurchaseMulti;
                VP.MediumUpgradeCardVP.SetCharacterCardController(this);
            }
        }
        
        if (NetworkSession.Verify())
        {
            NetworkSession.Instant.Event.rs_purchase_item_event += On_rs_purchase_item;
        }

        if (ShopProducts.Verify())
        {
            // The URL array and the view array are given in matching order: the first URL goes
            // with the small card and the second with the medium card.
            ShopProducts.Instant.LoadCharGachaBackgroundImg(new string[] { PAM.Instant.GetCharGachaImage1URL(), PAM.Instant.GetCharGachaImage2URL() }, new UpgradeCardVP[] { VP.SmallUpgradeCardVP, VP.MediumUpgradeCardVP });
        }
    }

    public override void ShowView()
    {
        base.ShowView();
        VP.Show();
    }

    public override void HideView()
    {
        base.HideView();
        VP.Hide();
    }

    /// <summary>
    /// Removes the handlers added by the constructor and DuplicateButton. The small-card handler is
    /// taken off both slots, including the cloned button.
    /// </summary>
    public override void Unsubscribe()
    {
        if (VP != null)
        {
            for (int i = 0; i < NormalPurchaseButtons.Length; ++i)
            {
                if(NormalPurchaseButtons[i] != null)
                    NormalPurchaseButtons[i].Clicked -= OnClickSmallPurchase;
            }
            
            if (VP.MediumUpgradeCardVP != null)
            {
                VP.MediumUpgradeCardVP.PurchaseButton.Clicked -= OnClickMediumPurchase;
                VP.MediumUpgradeCardVP.MultiPurchaseButton.Clicked -= OnClickMediumPurchaseMulti;
            }
        }    
            

        if (NetworkSession.Verify())
        {
            NetworkSession.Instant.Event.rs_purchase_item_event -= On_rs_purchase_item;            
        }
    }

    /// <summary>
    /// The callback is assigned, not added, so it replaces any earlier InsertCompleteData handler.
    /// Text is filled first, then button states, then timers.
    /// </summary>
    protected override void InitData()
    {
        List<ShopProductsData> list = ShopProducts.Instant.CharDisplayGachaList;
        ShopProducts.Instant.InsertCompleteData = On_InsertCompleteData;

        SetLocalizeKey();
        SetDailyLimitBtnValue();
        SetTimerValue();
    }

    /// <summary>
    /// Clears every callback this controller set on ShopProducts and
    /// ObtainItemsFullPopupController, so that none of them calls back into this panel after a
    /// reset.
    /// </summary>
    protected override void ResetData()
    {
        ShopProducts.Instant.InsertCompleteData = null;
        ObtainItemsFullPopupController.X1Purchase = null;
        ObtainItemsFullPopupController.X10Purchase = null;
    }

    /// <summary>
    /// Turns the small card's single purchase button into two. Index 0 reuses the existing button
    /// and index 1 instantiates a copy under the same parent. Each button is placed at x -110 or
    /// 110 and y -200, given unit scale, wired to OnClickSmallPurchase, and has its payment part
    /// hidden until SetDailyLimitBtnValue fills it.
    /// </summary>
    void DuplicateButton()
    {
        float[] posArray = { -110f, 110f };

        if (VP != null && VP.SmallUpgradeCardVP != null)
        {
            for (int i = 0; i < posArray.Length; ++i)
            {
                if (i == 0)
                {
                    NormalPurchaseButtons[i] = VP.SmallUpgradeCardVP.PurchaseButton;
                    NormalPurchaseButtons[i].name = "PurchaseButton_0";
                }
                else
                {
                    GameObject go = GameObject.Instantiate(VP.SmallUpgradeCardVP.PurchaseButton.gameObject) as GameObject;
                    go.transform.parent = VP.SmallUpgradeCardVP.PurchaseButton.transform.parent;
                    go.name = string.Format("PurchaseButton_{0}", i);
                    NormalPurchaseButtons[i] = go.GetComponent<UIButtonX>();
                }

                NormalPurchaseButtons[i].transform.localPosition = new Vector3(posArray[i], -200f);
                // Setting transform.parent keeps the world scale, so the clone's local scale is
                // reset to one here.
                NormalPurchaseButtons[i].transform.localScale = Vector3.one;
                NormalPurchaseButtons[i].Clicked += OnClickSmallPurchase;
                
                VP.SmallUpgradeCardVP.HidePurchaseBtnPayment(NormalPurchaseButtons[i], true);
            }
        }
    }

    /// <summary>
    /// Fills the fixed text of both cards from localization keys. The small card's daily limit line
    /// stays empty unless the list holds at least five entries; the medium card's line is always
    /// set.
    /// </summary>
    void SetLocalizeKey()
    {
        string warningMsg = string.Empty;

        if (ShopProducts.Instant.CharDisplayGachaList != null && ShopProducts.Instant.CharDisplayGachaList.Count >= 5)
        {
            warningMsg = Localization.Get("22010037");
        }

        VP.SmallUpgradeCardVP.EnterGachaShop = true;
        VP.SmallUpgradeCardVP.SetTitle(Localization.Get("22010033"));
        VP.SmallUpgradeCardVP.SetCardInfo(Localization.Get("22010035"));
        VP.SmallUpgradeCardVP.SetRewardInfo(Localization.Get("22010034"), Localization.Get("22010036"));
        VP.SmallUpgradeCardVP.SetDailyLimit(warningMsg);        
        
        VP.MediumUpgradeCardVP.EnterGachaShop = true;
        VP.MediumUpgradeCardVP.SetTitle(Localization.Get("22010038"));
        VP.MediumUpgradeCardVP.SetCardInfo(Localization.Get("22010040"));
        VP.MediumUpgradeCardVP.SetRewardInfo(Localization.Get("22010039"), Localization.Get("22010068"));
        VP.MediumUpgradeCardVP.SetDailyLimit(Localization.Get("22010041"));        
    }


    /// <summary>
    /// Does nothing when the list has fewer than five entries, because every index up to diaGacha2
    /// (4) is read below. It is called from InitData, after insert data completes, and after each
    /// matching purchase response.
    /// </summary>
    public void SetDailyLimitBtnValue()
    {
        if (ShopProducts.Instant.CharDisplayGachaList != null && ShopProducts.Instant.CharDisplayGachaList.Count >= 5)
        {
            // Both small buttons stay visible while any of the three small products has a
            // remaining count. For example, counts 0, 0 and 3 still show both buttons, while 0, 0
            // and 0 hide them and show the bottom message.
            bool isActiveGoldGacha1 = ShopProducts.Instant.CharGachaCount(goldGacha1_1) > 0 ||
                                      ShopProducts.Instant.CharGachaCount(goldGacha1_2) > 0;
            bool isActiveGoldGacha2 = ShopProducts.Instant.CharGachaCount(goldGacha2) > 0;
            
            string nonVisibleMsg = (isActiveGoldGacha1 || isActiveGoldGacha2) ? string.Empty : Localization.Get("22010043");

            NormalPurchaseButtons[0].gameObject.SetActive(isActiveGoldGacha1 || isActiveGoldGacha2);
            NormalPurchaseButtons[1].gameObject.SetActive(isActiveGoldGacha1 || isActiveGoldGacha2);

            VP.SmallUpgradeCardVP.SetBottomMessage(nonVisibleMsg);         

            // In the free state, button 0 shows a count from goldGacha1_1 and hides payment.
            // Otherwise it shows count/max of goldGacha1_2 (for example "2/5") and that product's
            // cost, formatted by Add2Comma.
            if (ShopProducts.Instant.IsCharFreeGoldGacha())
            {
                VP.SmallUpgradeCardVP.SetPurchaseBtnLine1(NormalPurchaseButtons[0], Localization.Get("22000143"));
                VP.SmallUpgradeCardVP.SetPurchaseBtnLine2(NormalPurchaseButtons[0], string.Format(Localization.Get("22000146"), ShopProducts.Instant.CharGachaCount(goldGacha1_1), ShopProducts.Instant.CharGachaMaxCount(goldGacha1_1)));
                VP.SmallUpgradeCardVP.HidePurchaseBtnPayment(NormalPurchaseButtons[0], true);
            }
            else
            {
                VP.SmallUpgradeCardVP.SetPurchaseBtnLine1(NormalPurchaseButtons[0], string.Format("{0}/{1}", ShopProducts.Instant.CharGachaCount(goldGacha1_2), ShopProducts.Instant.CharGachaMaxCount(goldGacha1_2)));
                VP.SmallUpgradeCardVP.SetPurchaseBtnLine2(NormalPurchaseButtons[0], GlobalUtility.Add2Comma(ShopProducts.Instant.CharDisplayGachaList[goldGacha1_2].data.shop_PaymentCost.ToString()));
                VP.SmallUpgradeCardVP.HidePurchaseBtnPayment(NormalPurchaseButtons[0], false);
            }

            VP.SmallUpgradeCardVP.SetPurchaseBtnLine1(NormalPurchaseButtons[1], string.Format(Localization.Get("22010087"), ShopProducts.Instant.CharGachaCount(goldGacha2), ShopProducts.Instant.CharGachaMaxCount(goldGacha2)));
            VP.SmallUpgradeCardVP.SetPurchaseBtnLine2(NormalPurchaseButtons[1], GlobalUtility.Add2Comma(ShopProducts.Instant.CharDisplayGachaList[goldGacha2].data.shop_PaymentCost.ToString()));
            VP.SmallUpgradeCardVP.HidePurchaseBtnPayment(NormalPurchaseButtons[1], false);

            // When the diaGacha1 timer check fails, the single button shows no payment cost;
            // otherwise it shows that product's cost. In both cases the single sale marker is off.
            if (!ShopProducts.Instant.VerifyCharGachaTimer(diaGacha1))
            {
                VP.MediumUpgradeCardVP.SetPurchaseBtnLine1(Localization.Get("22000145"));
                VP.MediumUpgradeCardVP.SetPurchaseBtnLine2(Localization.Get("22000147"));
                VP.MediumUpgradeCardVP.HidePurchaseBtnPayment(true);
                VP.MediumUpgradeCardVP.SetSingleGachaSaleState(false);
            }
            else
            {
                VP.MediumUpgradeCardVP.SetPurchaseBtnLine1(Localization.Get("22000145"));
                VP.MediumUpgradeCardVP.SetPurchaseBtnLine2(ShopProducts.Instant.CharDisplayGachaList[diaGacha1].data.shop_PaymentCost.ToString());
                VP.MediumUpgradeCardVP.HidePurchaseBtnPayment(false);
                VP.MediumUpgradeCardVP.SetSingleGachaSaleState(false);
            }

            // While the multi product has purchases left, the button shows remaining/daily count,
            // CurrentSaleCost and the PAM sale percent. Once the count runs out, it shows the
            // regular cost and passes 10 as the discount rate.
            if (ShopProducts.Instant.CharDisplayGachaList[diaGacha2].remainBuyCount > 0)
            {
                VP.MediumUpgradeCardVP.SetMultiBtnLine1(string.Format(Localization.Get("22010082"), ShopProducts.Instant.CharDisplayGachaList[diaGacha2].remainBuyCount, ShopProducts.Instant.CharDisplayGachaList[diaGacha2].data.shop_DailyBuy));
                VP.MediumUpgradeCardVP.SetMultiBtnLine2(ShopProducts.Instant.CharDisplayGachaList[diaGacha2].CurrentSaleCost.ToString());
                VP.MediumUpgradeCardVP.SetMultiGachaSaleState(true);
                VP.MediumUpgradeCardVP.SetMultiDiscountRate(PAM.Instant.GetShopCharacterGachaNewSalePercent());
            }
            else
            {
                VP.MediumUpgradeCardVP.SetMultiBtnLine1(Localization.Get("22000148"));
                VP.MediumUpgradeCardVP.SetMultiBtnLine2(ShopProducts.Instant.CharDisplayGachaList[diaGacha2].data.shop_PaymentCost.ToString());
                VP.MediumUpgradeCardVP.SetMultiGachaSaleState(false);
                VP.MediumUpgradeCardVP.SetMultiDiscountRate(10);
            }
        }
    }

    /// <summary>
    /// The timers come from the single products at index 0 (small card) and index 3 (medium card).
    /// This method runs no length check, so the list must already hold at least four entries.
    /// </summary>
    void SetTimerValue()
    {
        VP.SmallUpgradeCardVP.SetTimerValue(ShopProducts.Instant.CharDisplayGachaList[goldGacha1_1].remainPeriodTime);
        VP.MediumUpgradeCardVP.SetTimerValue(ShopProducts.Instant.CharDisplayGachaList[diaGacha1].remainPeriodTime);
    }

    /// <summary>
    /// Handles both small buttons and is also stored as the retry callback on
    /// ObtainItemsFullPopupController. The free path opens its confirm popup at once and returns.
    /// The paid paths first show a toast and stop if no purchases remain, then return silently if
    /// GeneralUtils reports too little money, and only then show a confirm popup with the cost.
    /// </summary>
    void OnClickSmallPurchase()
    {
        if (UIButtonX.current != null && UIButton.current.name.StartsWith("PurchaseButton_"))
        {
            selectedSmallButton = UIButtonX.current;
        }

        if (selectedSmallButton.name.Equals("PurchaseButton_0"))
        {
            isX10 = false;

            if (ShopProducts.Instant.IsCharFreeGoldGacha())
            {
                selectedProduct = ShopProducts.Instant.CharDisplayGachaList[goldGacha1_1];
                PopupMenu.Instant.OpenPurchaseConfirmPopup(Localization.Get("22000150"), PurchaseOkSmall);
                isFree = true;
                return;
            }
            else
            {
                selectedProduct = ShopProducts.Instant.CharDisplayGachaList[goldGacha1_2];
                ObtainItemsFullPopupController.X1Purchase = OnClickSmallPurchase;
                isFree = false;
            }
        }
        else if (selectedSmallButton.name.Equals("PurchaseButton_1"))
        {
            isX10 = true;
            selectedProduct = ShopProducts.Instant.CharDisplayGachaList[goldGacha2];
            ObtainItemsFullPopupController.X10Purchase = OnClickSmallPurchase;
        }

        if (selectedProduct.remainBuyCount <= 0)
        {
            PopupManager.Instant.AddToastMsg(null, Localization.Get("22000159"));
        }
        else 
        {
            if (GeneralUtils.IsNotEnoughMoney(selectedProduct.data))
                return;

            // Button 1 never sets isFree itself, so this reset keeps a free flag left over from an
            // earlier free click out of its analytics.
            isFree = false;
            PopupMenu.Instant.OpenPurchaseConfirmPopup(string.Format(Localization.Get("22010042"), GlobalUtility.Add2Comma(selectedProduct.data.shop_PaymentCost)), PurchaseOkSmall);
        }
    }

    /// <summary>
    /// If the diaGacha1 timer check fails, this takes the free path: there is no money check and
    /// the confirm text is the free one. Otherwise the money check runs and the popup shows the
    /// product's cost.
    /// </summary>
    void OnClickMediumPurchase()
    {
        isMediumFree = false;

        if (!ShopProducts.Instant.VerifyCharGachaTimer(diaGacha1))
        {
            isMediumFree = true;
            PopupMenu.Instant.OpenPurchaseConfirmPopup(Localization.Get("22000150"), PurchaseOkMedium);
        }            
        else
        {
            if (GeneralUtils.IsNotEnoughMoney(ShopProducts.Instant.CharDisplayGachaList[diaGacha1].data))
                return;

            PopupMenu.Instant.OpenPurchaseConfirmPopup(string.Format(Localization.Get("22000152"), ShopProducts.Instant.CharDisplayGachaList[diaGacha1].data.shop_PaymentCost), PurchaseOkMedium);
        }
    }

    /// <summary>
    /// Money is checked against CurrentSaleCost rather than the base cost, and the popup shows that
    /// same sale cost.
    /// </summary>
    void OnClickMediumPurchaseMulti()
    {
        if (GeneralUtils.IsNotEnoughMoney(ShopProducts.Instant.CharDisplayGachaList[diaGacha2].data, ShopProducts.Instant.CharDisplayGachaList[diaGacha2].CurrentSaleCost))
            return;

        PopupMenu.Instant.OpenPurchaseConfirmPopup(string.Format(Localization.Get("22000152"), ShopProducts.Instant.CharDisplayGachaList[diaGacha2].CurrentSaleCost), PurchaseOkMulti);
    }

    /// <summary>
    /// Sends the packet for the product chosen in OnClickSmallPurchase, then logs to Flurry and
    /// Firebase. The event name is picked from isX10 and the currency label from isFree.
    /// </summary>
    void PurchaseOkSmall()
    {
        bool isDoubleGacha = true;
        selectedProduct.SendPurchasePacket();

        if (!isX10)
        {
            FlurryEvent.SendFlurryEvent(Shop.EventName, Shop.Name.Gacha_Char_Small_Multi.ToString(), isFree ? Shop.free : Shop.coin);
            ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(Shop.EventName, Shop.Name.Gacha_Char_Small_Multi.ToString(), isFree ? Shop.free : Shop.coin);
        }
        else if (isX10 == isDoubleGacha)
        {
            FlurryEvent.SendFlurryEvent(Shop.EventName, Shop.Name.Gacha_Char_Small_Once.ToString(), isFree ? Shop.free : Shop.coin);
            ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(Shop.EventName, Shop.Name.Gacha_Char_Small_Once.ToString(), isFree ? Shop.free : Shop.coin);
        }
    }

    /// <summary>
    /// Stores OnClickMediumPurchase as the single retry callback and sets selectedProduct back to
    /// diaGacha1, so the response handler can match it. Then it sends the packet and logs with a
    /// free or cash label.
    /// </summary>
    void PurchaseOkMedium()
    {
        ObtainItemsFullPopupController.X1Purchase = OnClickMediumPurchase;

        selectedProduct = ShopProducts.Instant.CharDisplayGachaList[diaGacha1];
        selectedProduct.SendPurchasePacket();

        FlurryEvent.SendFlurryEvent(Shop.EventName, Shop.Name.Gacha_Char_Large_Once.ToString(), isMediumFree ? Shop.free : Shop.cash);
        ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(Shop.EventName, Shop.Name.Gacha_Char_Large_Once.ToString(), isMediumFree ? Shop.free : Shop.cash);
    }

    /// <summary>
    /// Stores the multi retry callback and selects diaGacha2 so the response can be matched, then
    /// sends the packet and logs with the cash label.
    /// </summary>
    void PurchaseOkMulti()
    {
        ObtainItemsFullPopupController.X10Purchase = OnClickMediumPurchaseMulti;

        selectedProduct = ShopProducts.Instant.CharDisplayGachaList[diaGacha2];
        selectedProduct.SendPurchasePacket();

        FlurryEvent.SendFlurryEvent(Shop.EventName, Shop.Name.Gacha_char_Large_Multi.ToString(), Shop.cash);
        ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(Shop.EventName, Shop.Name.Gacha_char_Large_Multi.ToString(), Shop.cash);
    }

    /// <summary>
    /// Registered in InitData. It fires the shop alarm callback and redraws the buttons with the
    /// freshly inserted counts.
    /// </summary>
    private void On_InsertCompleteData()
    {
        LogFile.Write("OnSaleDataRefresh");   
        ShopProducts.Instant.CallShopAlarmCallback();
        SetDailyLimitBtnValue();        
    }

    /// <summary>
    /// Ignores responses while the panel is hidden. Otherwise it hides the loading screen and, only
    /// when shopIndex matches selectedProduct, stores param1 as the remaining count and now plus
    /// param2 seconds as the period end. For example, param2 = 3600 gives an end time one hour
    /// ahead. It then redraws the buttons and opens the result popup chosen by shop_TabOrder.
    /// </summary>
    private void On_rs_purchase_item(rs_purchase_item Protocol)
    {
        if (VP == null || !VP.IsActive)
            return;

        PopupManager.Instant.HideLoadingScreen();

        if (selectedProduct != null && selectedProduct.data.index == Protocol.shopIndex)
        {
            selectedProduct.remainBuyCount = Protocol.param1;
            selectedProduct.remainPeriodTime = DateTime.Now.AddSeconds(Protocol.param2);

            SetDailyLimitBtnValue();

            // Tab orders 1 and 4 also restart the matching card's timer and raise the lobby shop
            // alarm check. Orders 2 and 3 only open the popup, and any other value opens it with
            // ReceivedCharacterGachaData.
            if (selectedProduct.data.shop_TabOrder == 1)
            {
                VP.SmallUpgradeCardVP.SetTimerValue(selectedProduct.remainPeriodTime);
                UIControllerManager.Instant.GachaDirectionController.OpenGachaDirectionPopup(ReferenceManager.ReceivedGachaData, true, true);
                UIModelManager.MainLobbyModel.CheckShopAlarmSwitch = true;
                ShopProducts.Instant.CallShopAlarmCallback();
            }
            else if (selectedProduct.data.shop_TabOrder == 2)
            {
                UIControllerManager.Instant.GachaDirectionController.OpenGachaDirectionPopup(ReferenceManager.ReceivedGachaData, true, true);
            }
            else if (selectedProduct.data.shop_TabOrder == 3)
            {
                UIControllerManager.Instant.GachaDirectionController.OpenGachaDirectionPopup(ReferenceManager.ReceivedGachaData, false, true);
            }
            else if (selectedProduct.data.shop_TabOrder == 4)
            {
                VP.MediumUpgradeCardVP.SetTimerValue(selectedProduct.remainPeriodTime);
                // For tab order 4, the popup's callback collects the character gacha data and ends
                // the tutorial when tutorial mode is active.
                UIControllerManager.Instant.GachaDirectionController.OpenGachaDirectionPopup(delegate()
                {
                    ReferenceManager.ReceivedCharacterGachaData();

                    if (TutorialManager.IsTutorialMode)
                    {
                        TutorialManager.Instant.CustomTutorialEnd();
                    }
                }, true, false);

                UIModelManager.MainLobbyModel.CheckShopAlarmSwitch = true;
                ShopProducts.Instant.CallShopAlarmCallback();
            }
            else
            {
                UIControllerManager.Instant.GachaDirectionController.OpenGachaDirectionPopup(ReferenceManager.ReceivedCharacterGachaData, false, false);
            }

            LogFile.Write("Char Gacha " + Protocol.shopIndex);
        }
    }
}
