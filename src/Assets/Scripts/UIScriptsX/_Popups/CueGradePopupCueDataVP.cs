/*
 * Family cue card that sets its display flags and owned label before base.Set runs with them.
 */
using UnityEngine;

public class CueGradePopupCueDataVP : CueSpecDataVP
{
    public UILabel OwnedLabel;

    public void Set(LordeTec.CueData cue)
    {
        AddEffect = true;
        showCurrStats = false;
        OwnedLabel.text = GeneralUtils.ItemOwned(cue.Owned);
        base.Set(cue);
    }
}
