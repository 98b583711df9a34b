/*
 * Links its view's cash and coin buttons to the matching shop popups and uses a 0.3-second
 * animation duration.
 */
using UnityEngine;

public class MoneyCBController : LobbyMenuController
{
    public MoneyCBVP VP;
    public MoneyCBController(MoneyCBVP lobbyMenuVP) : base(lobbyMenuVP)
    {
        VP = lobbyMenuVP;
        VP.CashButton.Clicked += ReferenceManager.ShowCashShopPopup;
        VP.CoinButton.Clicked += ReferenceManager.ShowCoinShopPopup;

        AnimationDuration = 0.3f;
    }

    public override void ShowView()
    {
        base.ShowView();
    }
}
