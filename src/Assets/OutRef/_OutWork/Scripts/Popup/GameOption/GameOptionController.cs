/*
 * Opens the game option popup on ReferenceManager.OpenGameOptionPopup and, each time it is shown,
 * sends a click event for the current scene to both Flurry and Firebase.
 */
using UnityEngine;
using LordeTec;
public class GameOptionController : PopupController {
	private GameOptionVP VP;

    public GameOptionController(GameOptionVP popupVP) : base(popupVP) {
		VP = popupVP;

		ReferenceManager.OpenGameOptionPopup += ShowView;
    }

    public override void Unsubscribe() {
        base.Unsubscribe();

		ReferenceManager.OpenGameOptionPopup -= ShowView;
    }

    public override void ShowView() {
        base.ShowView();
		// Only the lobby and game scenes log an event; any other scene shows the popup without
		// one.
		if(AGSceneManager.Instant.CurrScene == AGSceneManager.SceneType.LobbyScene)
		{
			FlurryEvent.SendFlurryEvent(LOBBY.Setting.EventName, LOBBY.Setting.Name.Setting.ToString(), "Click");
			ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.Setting.EventName, LOBBY.Setting.Name.Setting.ToString(), "Click");
		}
		else if(AGSceneManager.Instant.CurrScene == AGSceneManager.SceneType.GameScene)
		{
			FlurryEvent.SendFlurryEvent(IN_GAME.EventName, IN_GAME.Name.Option.ToString(), "Click");
			ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(IN_GAME.EventName, IN_GAME.Name.Option.ToString(), "Click");
		}
    }

    public override void HideView() {
        base.HideView();
    }
}
