/// <summary>
/// Holds the USER event name and its level-related enum entries.
/// </summary>
public class USER
{
	public static string EventName = "USER";

	public enum Name
	{
		User_Level,
		User_LevelUp
	}
}
