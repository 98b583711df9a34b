/// <summary>
/// Script singleton whose ShowAlertMessage receives protocol debug text from AppInstance.
/// </summary>
public class DebugAlert : ScriptSingleton<DebugAlert>
{
	private DebugAlertType alertType;

	public void ShowAlertMessage(string msg)
	{
	}
}
