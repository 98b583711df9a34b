/*
 * Holds the nested emblem list view that the register popup drives.
 */
using UnityEngine;

public class ClubEmblemRegisterPopupVP : PopupVP
{
    [Header("ViewPresentations")]
    public ClubEmblemPopupListVP ClubEmblemPopupListVP;
}
