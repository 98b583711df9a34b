/*
 * Serialized references for the friend popup: the three tab views, the two category buttons and
 * their active markers, and the invite and return buttons.
 */
using UnityEngine;

public class FriendMenuVP : PopupVP 
{
	#region Popup UI view presentation
	[Header("View Presentations")]
	public GameFriendMenuVP GameFriendMenuVP;
    public FacebookFriendMenuVP FacebookFriendMenuVP;
    public AddFriendMenuVP AddFriendMenuVP;
	#endregion
	#region Activating icon
	
	[Header("Category Buttons")]
	public UIButtonX GameFriendButton;
	public UIButtonX FBFriendButton;
	
	
	[Header("Category Actives")]
	public GameObject GameFriendGO;
	public GameObject FBFriendGO;
	#endregion
	
	[Header("Other")]
	public UIButtonX InviteFriendButton;
    public UIButtonX ReturnToFBFriendButton;    
}
