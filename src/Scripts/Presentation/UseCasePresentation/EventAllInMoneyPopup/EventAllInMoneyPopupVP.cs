/*
 * Holds the all-in money popup's ad button, purchase button and coin-amount label.
 */
using UnityEngine;

public class EventAllInMoneyPopupVP : PopupVP
{
    public UIButtonX AdvertisementCoinButton;
    public UIButtonX PurchaseCoinButton;
    public UILabel AdvertisementCoinAmountLabel;
}
