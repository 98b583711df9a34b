/*
 * Equipment card for an owned cue: shows its level, in-use marker and temporary-time label, and
 * decides which action buttons show. Upgradable is hidden on every Set and only Upgrade shows it,
 * so Upgrade must come after Set.
 */
using UnityEngine;
using LordeTec;

public sealed class CueMyEquipmentCardVP : CueDataVP
{
	public UIGrid      ButtonGrid;
	public UIButtonX   UseButton;
	public GameObject  LevelupButton;
	public UIButtonX   DisassembleButton;
	public UILabel     LvlLabel;
	public GameObject  Using;
	public GameObject  Upgradable;
	public GameObject  Temporary;
	public UILabel     TemporaryTimeLabel;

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

		Upgradable.SetActive(false);

		Temporary.SetActive(false);
		if (!cue.Permanent)
		{
			Temporary.SetActive(true);
			TemporaryTimeLabel.text = Localization.Get("22000247") + GeneralUtils.ParseRemainingCueTime(cue.RemainingTime);
		}

		// Level-up stays available below max level; at max it depends on grade, arena type,
		// rareness and transcend rank. For example, a non-arena grade 6 cue of rareness 5 at rank
		// 0 can level, while an arena grade 6 rareness 4 cue at rank 1 cannot.
		bool levelupAvailable = true;

		if (cue.CurrLvl < cue.MaxLvl)
		{
			levelupAvailable = true;
		}
		else if (TableUtil.CueTable(cue).Arena_Type == 0)
		{
			if (cue.Grade < 6)
			{
				levelupAvailable = true;
			}
			else if (cue.TranscendRank > 0)
			{
				levelupAvailable = false;
			}
			else if (cue.Rareness == 5)
			{
				levelupAvailable = true;
			}
			else
			{
				levelupAvailable = false;
			}
		}
		else
		{
			if (cue.Grade < 6)
			{
				levelupAvailable = true;
			}
			else
			{
				switch (cue.Rareness)
				{
				case 5:
					if (cue.TranscendRank >= 2)
					{
						levelupAvailable = false;
					}
					else
					{
						levelupAvailable = true;
					}
					break;
				case 4:
					if (cue.TranscendRank >= 1)
					{
						levelupAvailable = false;
					}
					else
					{
						levelupAvailable = true;
					}
					break;
				default:
					levelupAvailable = false;
					break;
				}
			}
		}

		// The use button hides for the cue whose serial matches the account's equipped serial.
		UseButton.gameObject.SetActive(NetData.Instant.AccountProfile.account.equippedCueSerial != cue.Serial);

		LevelupButton.SetActive(levelupAvailable);

		ButtonGrid.Reposition();
	}

	public void Upgrade()
	{
		if (Upgradable != null)
			Upgradable.SetActive(true);
	}
}
