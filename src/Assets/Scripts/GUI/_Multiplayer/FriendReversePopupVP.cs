/*
 * Card transforms for the player and the passed friend, filled by FriendReversePopupController.
 */
using UnityEngine;

public class FriendReversePopupVP : PopupVP
{
	public Transform MyRankCard;
	public Transform FriendRankCard;
}
