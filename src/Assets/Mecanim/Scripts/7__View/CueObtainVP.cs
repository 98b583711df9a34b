/*
 * Forces the effect on with the normal effect variant before filling the shared card.
 */
using UnityEngine;
using LordeTec;

public class CueObtainVP : CueDataVP
{
    public override void Set(ICueDataType cue)
    {
		AddEffect = true;
		ShowUpgradeCueFX = false;

        base.Set(cue);
    }
}
