/*
 * View for the Facebook friend tab, holding the count labels, one panel for each login state and a
 * cached array of friend cards.
 */
using UnityEngine;

public class FacebookFriendMenuVP : WrapContentVP 
{
    public UILabel SendableCountLabel;
    public UILabel SendableCountTotalLabel;
    public GameObject NoFriendLabel;


    public GameObject LoggedIn;
	public UIButtonX AddFriendButton;

    public GameObject NotLoggedIn;
	public UIButtonX FBLoginButton;

	
	FBFriendCardVP[] friendCards;
	/// <summary>
	/// Built on the first call from the wrap content's children in order and reused after that, so
	/// children added later are not included. A child without FBFriendCardVP gives a null entry.
	/// </summary>
	public FBFriendCardVP[] FriendCards()
	{
		if(friendCards != null)
		{
			return friendCards;
		}
		int count = WrapContentTransform.childCount;
		friendCards = new FBFriendCardVP[count];
		for(int i = 0; i < count; i++)
		{
			friendCards[i] = WrapContentTransform.GetChild(i).GetComponent<FBFriendCardVP>();
		}
		return friendCards;
	}
	
	public FacebookFriendMenuVP () {} 
}
