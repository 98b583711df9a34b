/// <summary>
/// Supplies an event name, a parameter name and state values, matching SendFlurryEvent's three
/// string arguments.
/// </summary>
public class TUTORIAL
{
	public static string EventName = "Tutorial";

	public static string ParamName = "Tutorial_State";

	public enum Value
	{
		Start,
		Proceeding,
		End
	}
}
