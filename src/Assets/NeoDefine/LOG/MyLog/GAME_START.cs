/// <summary>
/// Holds the Game_Start event name and its start-up and shutdown entries.
/// </summary>
public class GAME_START
{
	public static string EventName = "Game_Start";

	public enum Name
	{
		Version,
		GOBLogin_Show,
		Account,
		Game_End_Popup_OK,
		Game_End_NetworkError,
		Game_Reboot_NetworkError
	}
}
