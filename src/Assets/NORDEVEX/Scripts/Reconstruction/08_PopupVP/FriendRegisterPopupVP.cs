/*
 * Exposes the button, label and input widgets that the friend-register controller reads and sets.
 */
using UnityEngine;

public class FriendRegisterPopupVP : PopupVP
{
	public UIButtonX FriendRegisterButton;
	public UILabel FriendLabel;
	public UIInput FriendInput;
}
