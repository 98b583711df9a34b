/*
 * Lets the player send a friend invitation by nickname. Opening resets the label to a localized
 * placeholder, and the register button sends the label's trimmed text to the server. When the
 * invite response event arrives, the button is disabled, a toast is shown, the game friend list is
 * requested again and the popup hides.
 */
using UnityEngine;
using LordeTec;

public class FriendRegisterPopupController : PopupController
{
	private FriendRegisterPopupVP VP;

	public FriendRegisterPopupController(FriendRegisterPopupVP popupVP) : base(popupVP)
	{
		ReferenceManager.OpenFriendRegisterPopup += ShowView;
		ReferenceManager.FriendInvitedData += FriendRegistered;

		VP = popupVP;
		VP.FriendRegisterButton.Clicked += OnClickNicknameRegisterButton;
	}

	public override void Unsubscribe()
	{
		ReferenceManager.OpenFriendRegisterPopup -= ShowView;
        ReferenceManager.FriendInvitedData -= FriendRegistered;

        base.Unsubscribe();
	}

	public override void ShowView()
	{
		base.ShowView();
	}

	public override void HideView()
	{
		base.HideView();
	}

	protected override void InitData()
	{
		base.InitData();

		// Enabled again on every InitData because FriendRegistered disables it after a successful
		// invite.
		VP.FriendRegisterButton.enabled = true;
		VP.FriendLabel.text = Localization.Get("22000366");
	}

	#region Callbacks

	private void OnClickNicknameRegisterButton()
	{
		// An empty label, or one still holding the placeholder text, counts as no input and only
		// shows a toast.
		if (string.IsNullOrEmpty(VP.FriendLabel.text) || VP.FriendLabel.text == Localization.Get("22000366"))
		{
			MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000124"));
			return;
		}

		VP.FriendLabel.text = VP.FriendLabel.text.Trim();
		MonoSingleton<NetworkSession>.Instant.On_rq_invite_friend_nickname(VP.FriendLabel.text);
	}

    private void FriendRegistered(rs_invite_friend_nickname Protocol)
    {
		VP.FriendRegisterButton.enabled = false;
		MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000371"));

		FriendMenuModel.RequestGameFriendData();
		HideView();
    }

    #endregion
}
