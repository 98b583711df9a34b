/*
 * Wires the cash, coin and crystal buttons to their shop popups in Start.
 */
using LordeTec;

public class MoneyVP : ViewPresentation
{
    public UIButtonX CashButton;
    public UIButtonX CoinButton;
    public UIButtonX CrystalButton;

    private void Start()
    {
        CashButton.Clicked += ReferenceManager.ShowCashShopPopup;
        CoinButton.Clicked += ReferenceManager.ShowCoinShopPopup;
        CrystalButton.Clicked += ReferenceManager.ShowCrystalShopPopup;
    }
}
