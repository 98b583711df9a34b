/*
 * Shows a cue for disassembly with its level and the upgrade-style grade background, then fills
 * the shared card.
 */
using UnityEngine;
using LordeTec;

public class CueDisassembleVP : CueDataVP
{
    public UILabel CurrentLvlLabel;

    public void Set(CueData cue)
    {
        CurrentLvlLabel.text = "Lv. " + cue.CurrLvl;

        ShowUpgradeGradeSprite = true;

        base.Set(cue);
    }
}
