/*
 * In-game list card for an owned cue: shows its level, fills the shared card, and shows Using when
 * the cue is the equipped one.
 */
using UnityEngine;
using LordeTec;

public class IngameMyCueCardVP : CueDataVP
{
	public UIButtonX CueInfoButton;
    public UIButtonX UseButton;
	public UILabel   LvlLabel;
	public GameObject Using;
    
    public void Set(CueData cue)
	{
		LvlLabel.text = "Lv. " + cue.CurrLvl;

		base.Set(cue);

		if (CueModel.IsMyEquippedCue(cue.Serial))
		{
			Using.SetActive(true);
		}
		else
		{
			Using.SetActive(false);
		}
	}
}
