/// <summary>
/// Wires the lobby's cash, coin and crystal buttons to the matching ReferenceManager shop popups
/// when constructed.
/// </summary>
public class MoneyLobbyController : LobbyMenuController
{
	public MoneyLobbyVP VP;

	public MoneyLobbyController(MoneyLobbyVP lobbyMenuVP) :
	base(lobbyMenuVP)
	{
		VP = lobbyMenuVP;

		VP.CashButton.Clicked += ReferenceManager.ShowCashShopPopup;
		VP.CoinButton.Clicked += ReferenceManager.ShowCoinShopPopup;
		VP.CrystalButton.Clicked += ReferenceManager.ShowCrystalShopPopup;
	}
}
