/*
 * Exposes the management action buttons and the pooled member cards under WrapContentTransform.
 * ManagementMemberCards builds the card array on its first call and returns that cached array on
 * later calls.
 */
using UnityEngine;
using LordeTec;

public class ManagementListVP : WrapContentVP
{
	[Header("ManagementListVP")]
	public UIButtonX MakeLeaderButton;
	public UIButtonX AppointAgentButton;
	public UIButtonX KickMemberButton;
	public GameObject SaveButton;

	ManagementMemberCardVP[] managementMemberCards;

	public ManagementMemberCardVP[] ManagementMemberCards()
	{
		if(managementMemberCards != null) { return managementMemberCards;  }

		int ChildrenCount = WrapContentTransform.childCount;
		managementMemberCards = new ManagementMemberCardVP[ChildrenCount];
		for (int i = 0; i < ChildrenCount; i++)
		{
			// An entry is null if that child has no ManagementMemberCardVP, but callers use every
			// entry directly.
			managementMemberCards[i] = WrapContentTransform.GetChild(i).GetComponent<ManagementMemberCardVP>();
		}
		return managementMemberCards;
	}
}
