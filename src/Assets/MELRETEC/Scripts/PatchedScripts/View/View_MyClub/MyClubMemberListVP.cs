/*
 * Gives the member list's card views, gathered once from the children of WrapContentTransform and
 * cached.
 */
using UnityEngine;

public class MyClubMemberListVP : WrapContentVP
{
    [Header("MyClubListVP")]
    ClubMemberCardVP[] clubMemberCards;

    //===========================================================
    public ClubMemberCardVP[] ClubMemberCards()
    {
        if (clubMemberCards != null)
            return clubMemberCards;

        int childCount = WrapContentTransform.childCount;
        this.clubMemberCards = new ClubMemberCardVP[childCount];
        for (int i = 0; i < childCount; ++i)
        {
            // A child without a ClubMemberCardVP leaves a null entry, and children added after the
            // first call are not picked up.
            clubMemberCards[i] = WrapContentTransform.GetChild(i).GetComponent<ClubMemberCardVP>();
        }
        return clubMemberCards;
    }
}
