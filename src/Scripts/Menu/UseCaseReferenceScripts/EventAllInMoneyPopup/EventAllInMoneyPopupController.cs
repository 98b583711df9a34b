/*
 * Runs a coin-recharge popup that only appears when the account is low on coins. The constructor
 * hooks the open event and both buttons. ShowView opens the popup only if the coin count is at or
 * below RechargeGold, and InitData writes that amount into the ad label. The ad button sends a
 * recharge-gold request and the purchase button opens the coin shop; both then hide the popup.
 */
using UnityEngine;
using LordeTec;

public class EventAllInMoneyPopupController : PopupController
{
    private EventAllInMoneyPopupVP VP;
    
    public EventAllInMoneyPopupController(EventAllInMoneyPopupVP popupVP) : base(popupVP)
    {
        ReferenceManager.OpenEventAllInMoneyPopup += ShowView;
        
        VP = popupVP;
        VP.AdvertisementCoinButton.Clicked += OnClickAdButton;
        VP.PurchaseCoinButton.Clicked += OnClickPurchaseButton;
    }

    public override void Unsubscribe()
    {
        ReferenceManager.OpenEventAllInMoneyPopup -= ShowView;
        base.Unsubscribe();
    }

    public override void ShowView()
    {
        // The test is strictly greater, so with RechargeGold 1000 a balance of exactly 1000 still
        // opens the popup and 1001 does not.
        if (NetData.Instant.AccountProfile.money.Coin > UIModelManager.EventAllInPopup.RechargeGold)
            return;

        base.ShowView();
    }

    public override void HideView()
    {
        base.HideView();
    }

    protected override void InitData()
    {
        VP.AdvertisementCoinAmountLabel.text = UIModelManager.EventAllInPopup.RechargeGold.ToString();
        base.InitData();
    }

    private void OnClickAdButton()
    {
		NetworkSession.Instant.On_rq_recharge_gold();
        HideView();
    }
    
    private void OnClickPurchaseButton()
    {
        ReferenceManager.ShowCoinShopPopup();
        HideView();
    }
}
