/*
 * Returns the ClubBattleCardVP components of WrapContentTransform's children, built on the first
 * call and cached afterwards. Children added later are not picked up, and a child without the
 * component leaves a null entry.
 */
using UnityEngine;

public class ClubBattleListVP : WrapContentVP
{
    public UILabel NoDataLabel;

    private ClubBattleCardVP[] clubBattleCards = null;

    public ClubBattleCardVP[] ClubBattleCards()
    {
        if (clubBattleCards != null) return clubBattleCards;

        int count = WrapContentTransform.childCount;
        clubBattleCards = new ClubBattleCardVP[count];

        for (int i = 0; i < count; i++)
        {
            clubBattleCards[i] = WrapContentTransform.GetChild(i)
                .GetComponent<ClubBattleCardVP>();
        }

        return clubBattleCards;
    }
}
