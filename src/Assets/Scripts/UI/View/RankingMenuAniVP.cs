/*
 * Links the ranking popup to the view holding its ranking list.
 */
using UnityEngine;

public class RankingMenuAniVP : PopupVP
{
    [Header("ViewPresentation")]
    public RankingMenuVP RankingMenuVP;
}
