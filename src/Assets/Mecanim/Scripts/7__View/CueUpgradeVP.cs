/*
 * Upgrade card showing current and maximum level, such as Lv. 12 and 30, with the effect on and
 * the upgrade background.
 */
using UnityEngine;
using LordeTec;

public class CueUpgradeVP : CueDataVP
{
	public UILabel CurrentLevelLabel;
	public UILabel MaxLevelLabel;

	public void Set(CueData cue)
	{
		CurrentLevelLabel.text = "Lv. " + cue.CurrLvl;
		MaxLevelLabel.text = cue.MaxLvl.ToString();

		AddEffect = true;
		ShowUpgradeGradeSprite = true;

		base.Set(cue);
	}
}
