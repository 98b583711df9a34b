/// <summary>
/// Holds the ETC event name and its two package entries.
/// </summary>
public class ETC
{
	public static string EventName = "ETC";

	public enum Name
	{
		Package_Allin,
		Package_Normal
	}
}
