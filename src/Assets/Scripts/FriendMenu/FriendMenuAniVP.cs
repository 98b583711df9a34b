/// <summary>
/// Popup view subclass with no members beyond a parameterless constructor.
/// </summary>
public class FriendMenuAniVP : PopupVP 
{
	public FriendMenuAniVP() {} 
}
