/// <summary>
/// Holds the IN_GAME event name and its enum of in-game entries.
/// </summary>
public class IN_GAME
{
	public static string EventName = "IN_GAME";

	public enum Name
	{
		MyEquipment,
		MyEquipment_ChangeQue,
		Option,
		Option_Chatting
	}
}
