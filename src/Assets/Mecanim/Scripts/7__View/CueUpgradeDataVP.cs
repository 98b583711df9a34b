/*
 * Stat card for upgrading that shows current stats with the upgrade-style background and effect.
 */
using UnityEngine;
using LordeTec;

public sealed class CueUpgradeDataVP : CueSpecDataVP
{
	public void Set(CueData cue)
	{
        showCurrStats = true;
		ShowUpgradeGradeSprite = true;
		ShowUpgradeCueFX = true;

		base.Set(cue);
	}
}
