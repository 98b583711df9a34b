/*
 * Transcendence card that fills the shared card, then stores the cue in a property only this class
 * can set and shows its level.
 */
using UnityEngine;
using LordeTec;

public class CueTranscendenceVP : CueDataVP
{
	public UILabel LvlLabel;

	private CueData _cueData;
	public CueData cueData
	{
		get
		{
			return _cueData;
		}
		private set
		{
			_cueData = value;
		}
	}

    public void Set(CueData cue)
	{
		base.Set(cue);

		cueData = cue;
		LvlLabel.text = "Lv. " + cue.CurrLvl;
	}
}
