/*
 * Holds the cash and coin buttons that MoneyCBController links to shops.
 */
using UnityEngine;

public class MoneyCBVP : LobbyMenuVP {

	[Header("Buttons")]
    public UIButtonX CashButton;
    public UIButtonX CoinButton;


   
}
