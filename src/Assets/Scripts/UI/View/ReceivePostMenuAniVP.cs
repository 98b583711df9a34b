/*
 * Links the receive-post popup to its inner menu view.
 */
using UnityEngine;

public class ReceivePostMenuAniVP : PopupVP
{
    [Header("ViewPresentation")]
    public ReceivePostMenuVP ReceivePostMenuVP;
}
