/*
 * Wires the room-selection cash and coin buttons to their shop popups and sets a 0.3 second
 * animation duration.
 */
using UnityEngine;

public class MoneyRSController : LobbyMenuController
{
	public MoneyRSVP VP;

	public MoneyRSController(MoneyRSVP rsMenuVP) : base(rsMenuVP)
	{
		VP = rsMenuVP;

		VP.CashButton.Clicked += ReferenceManager.ShowCashShopPopup;
		VP.CoinButton.Clicked += ReferenceManager.ShowCoinShopPopup;

		AnimationDuration = 0.3f;
	}

	public override void ShowView()
	{
		base.ShowView();
	}
}
