/// <summary>
/// View for the lobby menu, holding the position tween its controller plays.
/// </summary>
public class LobbyMenuVP : ViewPresentation {
	public TweenPosition MoveAnimation;

	protected override void UnityAwake() {
		base.UnityAwake();
	} // UnityAwake
} // LobbyMenuVP
