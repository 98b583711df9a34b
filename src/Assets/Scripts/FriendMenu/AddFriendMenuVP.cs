/*
 * Serialized view references for the add-friend tab: the invite button, the reward row template,
 * the reward grid and the invite-count title.
 */
using UnityEngine;

public class AddFriendMenuVP : WrapContentVP 
{
	public UIButtonX FriendInviteButton;

    [Header("InviteReward")]
    public GameObject InviteRewardTemplete;
    public UIGrid InviteRewardGrid;
    public UILabel InviteRewardTitle;

	public AddFriendMenuVP () {} 
}
