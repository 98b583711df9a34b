/*
 * Holds the cash and coin buttons used by MoneyRSController.
 */
using UnityEngine;

public class MoneyRSVP : LobbyMenuVP
{
	[Header("Buttons")]
	public UIButtonX CashButton;
	public UIButtonX CoinButton;
}
