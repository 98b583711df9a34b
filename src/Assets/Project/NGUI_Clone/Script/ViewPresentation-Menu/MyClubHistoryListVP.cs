/*
 * Holds the club history list view and lazily collects its card components.
 */
using UnityEngine;

public class MyClubHistoryListVP : WrapContentVP
{
    [Header("MyClubHistoryListVP")]
    private ClubHistoryCardVP[] clubHistoryCards;

    public ClubHistoryCardVP[] ClubHistoryCards()
    {
        // Built once from the wrap-content children on the first call; an entry is null for a
        // child without a ClubHistoryCardVP.
        if (clubHistoryCards != null) return clubHistoryCards;

        int childCount = WrapContentTransform.childCount;
        clubHistoryCards = new ClubHistoryCardVP[childCount];

        for (int i = 0; i < childCount; i++)
        {
            clubHistoryCards[i] = WrapContentTransform.GetChild(i).GetComponent<ClubHistoryCardVP>();
        }

        return clubHistoryCards;
    }
}
