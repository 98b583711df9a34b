/*
 * Bundles a player's account, money and stats with two friend lists, all created eagerly so none
 * start null.
 */
using System.Collections.Generic;

public class FriendInfo
{
}

public class Profile
{
	public ProfileAccount account = new ProfileAccount();

	public ProfileMoney money = new ProfileMoney();

	public ProfileStats stats = new ProfileStats();

	public List<FriendInfo> kakaoFriends = new List<FriendInfo>();

	public List<FriendInfo> gameFriends = new List<FriendInfo>();
}
