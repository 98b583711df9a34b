/*
 * Exposes the club list's card views. ClubCards collects each ClubCardVP from the wrap content's
 * children on first call and keeps that array, so later child changes are not reflected.
 */
using UnityEngine;

public class ClubListVP : WrapContentVP
{
	public ClubListVP()
	{
	}

	public ClubCardVP[] ClubCards()
	{
		if (this.clubCards != null)
		{
			return this.clubCards;
		}
		int childCount = WrapContentTransform.childCount;
		this.clubCards = new ClubCardVP[childCount];
		for (int i = 0; i < childCount; i++)
		{
			this.clubCards[i] = WrapContentTransform.GetChild(i).GetComponent<ClubCardVP>();
		}
		return this.clubCards;
	}

	[Header("ClubListVP")]
	public ClubInfoVP ClubInfoVP;

	public UILabel NoDataLabel;

	private ClubCardVP[] clubCards;
}
