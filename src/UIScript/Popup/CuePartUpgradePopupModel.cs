/*
 * Holds the selected part index and the cue that the part popup shows.
 */
using UnityEngine;
using LordeTec;

public class CuePartUpgradePopupModel
{
    public int ClickedPartIndex;
    public CueData CurrentCueData;
}
