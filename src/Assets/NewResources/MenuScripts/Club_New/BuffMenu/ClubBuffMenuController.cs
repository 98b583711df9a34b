/*
 * Shows one club buff product on a single upgrade card and lets the player buy it. InitData loads
 * the product from ShopProducts and fills the card's texts, price and remaining-time label. The
 * purchase button first checks the remaining time and the player's money, then asks for
 * confirmation before the product sends its own purchase packet. The network purchase response
 * only closes the loading screen and shows a toast while this view is active. ShopProducts calls
 * back through InsertCompleteData to refresh the timer, and that callback is only set between
 * InitData and ResetData.
 */
using System;
using UnityEngine;
using LordeTec;

public class ClubBuffMenuController : Controller {
    private ClubBuffMenuVP VP;
    /// <summary>
    /// Null until InitData runs and also null when ShopProducts has no matching entry;
    /// VerifyClubBuffData guards the display code against that case.
    /// </summary>
    private ShopProductsData selectedProduct;

    public ClubBuffMenuController(ClubBuffMenuVP vp) {
        VP = vp;

        if (VP != null && VP.BuffCardsVP != null) {
            VP.BuffCardsVP.PurchaseButton.Clicked += OnClickClubBuffPurchase;
            // The card's info button is hidden for this menu.
            VP.BuffCardsVP.transform.Find("TopBG/InfoButton").gameObject.SetActive(false);
        }

        if (MonoSingleton<NetworkSession>.Verify()) {
            MonoSingleton<NetworkSession>.Instant.Event.rs_purchase_item_event += On_rs_purchase_item;
        }

        if (ScriptSingleton<ShopProducts>.Verify()) {
            // Passes one URL and one card as parallel one-element arrays, so the image is loaded
            // for this menu's single card.
            ScriptSingleton<ShopProducts>.Instant.LoadClubBuffBackgroundImg(new string[] { PAM.Instant.GetClubBuffImageURL() },
                                                                            new UpgradeCardVP[] { VP.BuffCardsVP });
        }
    }

    public override void Unsubscribe() {
        if (VP.BuffCardsVP != null) {
            VP.BuffCardsVP.PurchaseButton.Clicked -= OnClickClubBuffPurchase;
        }

        if (MonoSingleton<NetworkSession>.Verify()) {
            MonoSingleton<NetworkSession>.Instant.Event.rs_purchase_item_event -= On_rs_purchase_item;
        }
    }

    public override void ShowView() {
        VP.Show();
        base.ShowView();
    }

    public override void HideView() {
        base.HideView();
        VP.Hide();
    }

    protected override void InitData() {
        // The product is looked up by the first argument 7 and the shop's PointBuffIndex.
        selectedProduct = ScriptSingleton<ShopProducts>.Instant.GetData(7, ScriptSingleton<ShopProducts>.Instant.PointBuffIndex);
        // Assigned with "=", not "+=", so it replaces any earlier callback; ResetData sets it back
        // to null.
        ScriptSingleton<ShopProducts>.Instant.InsertCompleteData = On_InsertCompleteData;

        SetLocalizeKey();
        SetBtnValue();
        SetTimerValue();
    }

    protected override void ResetData() {
        ScriptSingleton<ShopProducts>.Instant.InsertCompleteData = null;
    }

    private bool VerifyClubBuffData {
        get {
            return selectedProduct != null;
        }
    }

    private void SetLocalizeKey() {
        VP.BuffCardsVP.SetTitle(Localization.Get("22000429"));
        VP.BuffCardsVP.SetRewardInfo(Localization.Get("22000430"), Localization.Get("22000431"));
        VP.BuffCardsVP.SetDailyLimit(Localization.Get("22000432"));
    }

    public void SetBtnValue() {
        if (VerifyClubBuffData) {
            VP.BuffCardsVP.SetPurchaseBtnLine1(Localization.Get("22000145"));
            // The cost comes straight from the product data and is shown without formatting.
            VP.BuffCardsVP.SetPurchaseBtnLine2(selectedProduct.data.shop_PaymentCost.ToString());
            VP.BuffCardsVP.HidePurchaseBtnPayment(false);
        }
    }

    private TimeSpan GetTimeSpan() {
        // Starts as a zero span, so a missing product reads as no remaining time.
        TimeSpan time = new TimeSpan();

        if (VerifyClubBuffData) {
            time = selectedProduct.remainUpdateTime - DateTime.Now;
        }

        return time;
    }

    private void SetTimerValue() {
        TimeSpan time = GetTimeSpan();
        if (time.TotalSeconds > 0) {
            // Adds one to the whole days so a partial day counts as a full one: 2 days 5 hours
            // shows 3, and 4 hours shows 1.
            VP.BuffCardsVP.PurchaseTimerLabel.text = string.Format(Localization.Get("22000433"), time.Days + 1);
        }
        else {
            // A zero or negative remaining time clears the label.
            VP.BuffCardsVP.PurchaseTimerLabel.text = string.Empty;
        }
    }
    // --------- 이벤트 함수 --------------

    private void OnClickClubBuffPurchase() {
        // Refuses the purchase when the remaining whole days plus 7 reach 30. For example, 23 days
        // left gives 30 and is refused, while 22 days gives 29 and goes on to the money check.
        if (GetTimeSpan().Days + 7 >= 30) {
            PopupMenu.Instant.OpenPurchaseConfirmPopup(Localization.Get("22000434"), Localization.Get("22000208"), true, null);
            return;
        }

        // Stops here without opening the confirmation popup when the player cannot pay.
        if (GeneralUtils.IsNotEnoughMoney(selectedProduct.data))
            return;

        // PurchaseOkBuff only runs if the player accepts the popup.
        PopupMenu.Instant.OpenPurchaseConfirmPopup( string.Format(Localization.Get("22000152"), selectedProduct.data.shop_PaymentCost), PurchaseOkBuff);
    }

    private void PurchaseOkBuff() {
        selectedProduct.SendPurchasePacket();
    }

    private void On_InsertCompleteData() {
        LogFile.Write("OnReceiveClubStatus");
        SetTimerValue();
    }

    private void On_rs_purchase_item(rs_purchase_item Protocol) {
        // Responses that arrive while the menu is hidden are ignored, so the loading screen is
        // left for whichever screen is showing.
        if (VP == null || !VP.IsActive)
            return;

        MonoSingleton<PopupManager>.Instant.HideLoadingScreen();

        // The toast only appears when the response's shop index matches the product on this card.
        if (selectedProduct != null && selectedProduct.data.index == Protocol.shopIndex) {
            MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000131"));
        }
    }
}
