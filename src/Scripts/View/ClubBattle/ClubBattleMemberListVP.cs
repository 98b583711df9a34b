/*
 * Returns the BattleMemberCardVP components of GridTransform's children, built on the first call
 * and cached afterwards. SetMemberData uses the length of this array as the number of member
 * slots.
 */
using UnityEngine;

public class ClubBattleMemberListVP : ListVP
{
    [Header("Objects")]
    public GameObject NoDataLabel;

    private BattleMemberCardVP[] battleMemberCards = null;

    public BattleMemberCardVP[] BattleMemberCards()
    {
        if (battleMemberCards != null) return battleMemberCards;

        int count = GridTransform.childCount;
        battleMemberCards = new BattleMemberCardVP[count];

        for (int i = 0; i < count; i++)
        {
            battleMemberCards[i] = GridTransform.GetChild(i)
                .GetComponent<BattleMemberCardVP>();
        }

        return battleMemberCards;
    }
}
