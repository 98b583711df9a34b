/*
 * Runs the friend popup, which opens when ReferenceManager raises OpenFriendMenu and switches
 * between the game-friend and Facebook-friend tabs. Category buttons, their active markers and the
 * child controllers are parallel arrays: index 0 is game friends and index 1 is Facebook. A tab
 * switch shows the chosen controller and hides the others. Leaving the popup hides both
 * controllers, and Unsubscribe passes through to each of them.
 */
using UnityEngine;
using LordeTec;

public class FriendMenuController : MenuController
{
    FriendMenuVP VP;
    FacebookFriendMenuController FBFriendController;
    GameFriendMenuController GameFriendController;

    WrapContentController[] controllers;
    
    UIButtonX[] categoryButtons;
    GameObject[] categoryActives;
    public FriendMenuController(FriendMenuVP popupVP) : base(popupVP)
    {
        ReferenceManager.OpenFriendMenu += ShowView;
        
        VP = popupVP;

		// This order must match categoryActives and controllers below, because
		// OnClickCategoryButton pairs them by index.
		categoryButtons = new UIButtonX[]{ VP.GameFriendButton, VP.FBFriendButton };
		foreach(UIButtonX button in categoryButtons)
		{
			button.Clicked += OnClickCategoryButton;
		}
		
		categoryActives = new GameObject[]{ VP.GameFriendGO, VP.FBFriendGO };
		
		// The invite button is shown only when the link-friend feature is enabled.
		VP.InviteFriendButton.gameObject.SetActive(LordeTec.PAM.Instant.isEnableLinkFriend());
		VP.InviteFriendButton.Clicked += OnClickInviteFriend;
        VP.FacebookFriendMenuVP.AddFriendButton.Clicked += OnClickAddFriend;
        // Returning from the add-friend view reselects the Facebook tab through InitData.
        VP.ReturnToFBFriendButton.Clicked += InitData;
        FBFriendController = new FacebookFriendMenuController(VP.FacebookFriendMenuVP);
        GameFriendController = new GameFriendMenuController(VP.GameFriendMenuVP);

		controllers = new WrapContentController[]{ GameFriendController, FBFriendController };
    }

    public override void Unsubscribe()
    {
        base.Unsubscribe();
		ReferenceManager.OpenFriendMenu -= ShowView;

		foreach(WrapContentController con in controllers)
		{
			con.Unsubscribe();
		}
    }

    #region Show/hide popup
    public override void ShowView()
    {
        base.ShowView();


        VP.Show();

        if (LordeTec.PAM.Instant.isEnableLinkFriend())
        {
            ReferenceManager.ShowShareLinkPopup();
        }

        // Opening is reported to both Flurry and Firebase with the same event name, label and
        // action.
        FlurryEvent.SendFlurryEvent(LOBBY.Friend.EventName, LOBBY.Friend.Name.Friend.ToString(), "Click");
        ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.Friend.EventName, LOBBY.Friend.Name.Friend.ToString(), "Click");
    }

    protected override void AfterMoveIn()
    {
        base.AfterMoveIn();
    }

    public override void HideView()
    {
        base.HideView();

    }
    protected override void AfterMoveOut()
    {
        base.AfterMoveOut();
		
		// Both child controllers are hidden once the move-out finishes.
		foreach(WrapContentController con in controllers)
		{
			con.HideView();
		}
    }
    #endregion

    // transition popup to another
    #region Direct to another popup

    protected override void InitData()
    {
        // UIButton.current is set to fake a click on the Facebook tab, then cleared so later
        // handlers do not see it.
        UIButton.current = VP.FBFriendButton;
        OnClickCategoryButton();
        UIButton.current = null;
    }

    protected override void ResetData()
    {
    }

    void OnClickCategoryButton()
	{
		for(int i = 0; i < categoryButtons.Length; i++)
		{
			// The clicked tab's button is hidden and its panel and controller shown; every other
			// tab has its button enabled and its controller hidden.
			if(categoryButtons[i] == UIButton.current)
			{
				if(i < categoryActives.Length)
				{
					categoryActives[i].SetActive(true);
				}
				categoryButtons[i].Hide();
				controllers[i].ShowView();
			}
			else
			{
				if(i < categoryActives.Length)
				{
					categoryActives[i].SetActive(false);
				}
				categoryButtons[i].Enable();
				controllers[i].HideView();
			}
		}
	}
	
	void OnClickAddFriend()
	{
		// Opens the Facebook invitable-friends dialog.
		FacebookPlatform.Instant.DialogInvitableFriends();
	}
	
	void OnClickInviteFriend()
	{
        ReferenceManager.ShowShareLinkPopup();
    }
    #endregion
}
