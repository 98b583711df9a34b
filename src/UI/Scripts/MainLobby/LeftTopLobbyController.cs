/*
 * Positions and wires the lobby's top-left menu. The constructor hooks the option button to the
 * game options popup and the cafe button to a handler that opens a notice and logs the click to
 * Flurry and Firebase. It also shows the upgrade alert from the server flag and places the cafe
 * button.
 */
using UnityEngine;

public class LeftTopLobbyController : LobbyMenuController {

	#region Fields
	public LeftTopLobbyVP VP;

	private readonly Vector3 topLeftButtonPos_iOS = new Vector3(150f, -30f, 0);
	private readonly Vector3 topLeftButtonPos_Android = new Vector3(230f, -30f, 0);
	#endregion

	#region Life-cycle Methods
	/// <summary>
	/// Runs once per view instance; UpgradeAlert is set only here, so later changes to
	/// recommendUpgrade are not reflected until a new controller is built.
	/// </summary>
	public LeftTopLobbyController(LeftTopLobbyVP lobbyMenuVP) : base(lobbyMenuVP){
		VP = lobbyMenuVP;

		// VP References 
		VP.OptionButton.Clicked += ReferenceManager.ShowGameOptionPopup;
		VP.GotoPublicCafe.GetComponent<UIButtonX>().Clicked += GotoPublicCafe;

		//upgrade
		VP.UpgradeAlert.SetActive(LordeTec.NetData.Instant.recommendUpgrade);

		OSSpecifics();
	}

	public override void Unsubscribe(){
		base.Unsubscribe();
	}
	#endregion

	private void OSSpecifics() {
		// Places the cafe button at the fixed local offset (230, -30, 0).
		VP.GotoPublicCafe.localPosition = topLeftButtonPos_Android;
	}

	private void GotoPublicCafe() {
		// Opens the notice first, then sends the same event name, label and "Click" action to both
		// analytics services.
		ScriptSingleton<NCSDK_Manager>.Instant.ExecuteNotice();
	     FlurryEvent.SendFlurryEvent(LOBBY.Cafe.EventName, LOBBY.Cafe.Name.Cafe.ToString(), "Click");
		ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.Cafe.EventName, LOBBY.Cafe.Name.Cafe.ToString(), "Click");
    }
}
