/*
 * A view holder that exposes the single buff card the controller fills.
 */
using UnityEngine;

public class ClubBuffMenuVP : ViewPresentation {
    [Header ("ClubBuffMenuVP")]
    public UpgradeCardVP BuffCardsVP;
}
