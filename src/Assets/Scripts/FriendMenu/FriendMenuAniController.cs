/// <summary>
/// Menu controller that casts its popup view to FriendMenuAniVP and keeps it.
/// </summary>
public class FriendMenuAniController : MenuController 
{
	private static FriendMenuAniVP VP;

	
	public FriendMenuAniController (PopupVP popupVP) : base (popupVP)
	{
		VP = (FriendMenuAniVP)popupVP;
	}	
}
