/// <summary>
/// Holds no state; its constructor does nothing.
/// </summary>
public class ShareLinkPopupModel
{
	public ShareLinkPopupModel()
	{
	}
}
