/*
 * View for the cue popup, holding the grid view that MyCuesPopupController fills with cue cards.
 */
using UnityEngine;

public class MyCuesPopupVP : PopupVP
{
  public MyCuesVP GridVP;
}
