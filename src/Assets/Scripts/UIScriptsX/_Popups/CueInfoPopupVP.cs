/*
 * Adds nothing to PopupVP; it gives the info popup its own view type.
 */
using UnityEngine;

public class CueInfoPopupVP : PopupVP
{
}
