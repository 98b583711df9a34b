/*
 * Holds the upgrade-card panel that ClubGachaMenuController wires up.
 */
using UnityEngine;

public class ClubGachaMenuVP : ViewPresentation
{
    [Header("ViewPresentation")]
    public ShopUpgradeCardsVP ShopUpgradeCardsVP;
}
