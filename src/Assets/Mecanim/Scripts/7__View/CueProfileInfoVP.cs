/*
 * Profile card showing a cue's level and four stat levels, with the upgrade-style grade
 * background.
 */
using UnityEngine;
using LordeTec;

public class CueProfileInfoVP : CueDataVP
{
	public UILabel   CurrentLevelLabel;
	public Transform StatLabelsTransform;
    private UILabel[]  statLvlLabels;

	public void Set(CueData cue)
	{
		CurrentLevelLabel.text = "Lv. " + cue.CurrLvl;
		for (int i = 0; i < 4; i++)
		{
			StatLvlLabels()[i].text = ": Lv. " + cue.CurrStatLvs[i];
		}

		ShowUpgradeGradeSprite = true;

		base.Set(cue);
	}

	/// <summary>
	/// Cached on first call: each label is the first child of one of the first four children of
	/// StatLabelsTransform.
	/// </summary>
	public UILabel[] StatLvlLabels()
	{
		if (statLvlLabels != null)
			return statLvlLabels;

		statLvlLabels = new UILabel[4];
		for (int i = 0; i < 4; i++)
		{
			statLvlLabels[i] = StatLabelsTransform.GetChild(i).GetChild(0).GetComponent<UILabel>();
		}

		return statLvlLabels;
	}
}
