/*
 * Exposes the three currency buttons that MoneyLobbyController wires to shop popups.
 */
using UnityEngine;

public class MoneyLobbyVP : LobbyMenuVP
{
	[Header("Buttons")]
	public UIButtonX CashButton;
	public UIButtonX CoinButton;
	public UIButtonX CrystalButton;
}
