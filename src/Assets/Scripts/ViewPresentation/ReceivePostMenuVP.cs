/*
 * Lists the wrap content's card views. They are found once from the children of
 * WrapContentTransform and cached, so cards added later are not picked up.
 */
using UnityEngine;

public class ReceivePostMenuVP : WrapContentVP
{
	public UnityEngine.GameObject NoReceievedLabel;
	public UIButtonX ReceiveAllPostsButton;
	private ReceivePostCardVP[] receivePostCards;

	public ReceivePostCardVP[] ReceivePostCards()
	{
		if (receivePostCards != null)
			return receivePostCards;

		int childCount = WrapContentTransform.childCount;
		receivePostCards = new ReceivePostCardVP[childCount];

		for (int i = 0; i < childCount; i++)
			receivePostCards [i] = WrapContentTransform.GetChild (i).GetComponent<ReceivePostCardVP> ();
		
		return receivePostCards;
	}
}
