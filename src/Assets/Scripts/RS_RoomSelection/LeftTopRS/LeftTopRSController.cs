/// <summary>
/// Stores the top-left room-selection view and sets a 0.3 second animation duration.
/// </summary>
public class LeftTopRSController : LobbyMenuController
{
	public LeftTopRSVP VP;

	#region Button Events
	public LeftTopRSController(LeftTopRSVP lobbyMenuVP) :
	base(lobbyMenuVP)
	{
		VP = lobbyMenuVP;

		AnimationDuration = 0.3f;
	}
	#endregion
}
