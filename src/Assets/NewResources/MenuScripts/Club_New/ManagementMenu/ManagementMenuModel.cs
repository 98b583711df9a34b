/// <summary>
/// Two pending-edit flags shared by the management and club menu controllers.
/// </summary>
public class ManagementMenuModel {
	public bool IsDataEdited;
    public bool IsEmblemEdited;
}
