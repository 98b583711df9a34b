/*
 * Library card for a cue: it shows how the cue is obtained, legendary and arena badges, and for
 * rareness 6 and above a set-effect notice, then fills the shared card. The badge toggles come
 * before LegendaryGrid.Reposition so the grid lays out only the visible badges.
 */
using UnityEngine;
using LordeTec;

public class CueLibraryCardVP : CueDataVP
{
	public Transform GetTypeBack;
	public UILabel   GetTypeLabel;

	public UIGrid    LegendaryGrid;
	public GameObject LegendaryCue;
	public GameObject ArenaCue;
	public GameObject LegendaryArenaCue;

    public UISprite  SetEffectType;
    public UILabel   SetEffectNotice;

	public void Set(CueData cue)
	{
		SetEffectNotice.gameObject.SetActive(false);
		int getType = TableUtil.CueTable(cue).Get_Type;

		// Get_Type 0 hides the back and label; 1 to 3 each pick a text, and any other positive
		// value shows the label with its previous text.
		if(getType > 0)
		{
			GetTypeBack.gameObject.SetActive(true);
			GetTypeLabel.gameObject.SetActive(true);
		}
		else
		{
			GetTypeBack.gameObject.SetActive(false);
			GetTypeLabel.gameObject.SetActive(false);
		}

		switch (getType)
		{
		case 0: break;
		case 1:
			GetTypeLabel.text = Localization.Get("22043000");
			break;
		case 2:
			GetTypeLabel.text = Localization.Get("22043001");
			break;
		case 3:
			GetTypeLabel.text = Localization.Get("22043002");
			break;
		}

		LegendaryCue.SetActive(cue.Rareness == 5);

		// For arena cues, rareness 5 shows the legendary arena badge, 6 or more hides all three
		// badges in favour of the set-effect notice, and anything lower shows the plain arena
		// badge.
		if (TableUtil.CueTable(cue).Arena_Type != 0)
		{
			if (cue.Rareness == 5)
			{
				ArenaCue.SetActive(false);
				LegendaryArenaCue.SetActive(true);
			}
            else if(cue.Rareness >= 6)
            {
				LegendaryCue.SetActive(false);
				ArenaCue.SetActive(false);
				LegendaryArenaCue.SetActive(false);

                SetEffectNotice.gameObject.SetActive(true);

                BS_CUETABLE cueTable = TableUtil.CueTable(cue);
                BS_SETEFFECT setEffect = TableUtil.SetEffect(cueTable.Set_Effect);

                // Effect types 30, 40 and 50 have their own icon; 20 and any other value fall back
                // to gold.
                switch(setEffect.Effect_type)
                {
                    case 20:
                    default:
                        SetEffectType.spriteName = "gold"; 
                        break;
                    case 30:
                        SetEffectType.spriteName = "rubi"; 
                        break;
                    case 40:
                        SetEffectType.spriteName = "crystal"; 
                        break;
                    case 50:
                        SetEffectType.spriteName = "silverTrophy"; 
                        break;
                }

                // Param1 is scaled by 100/1000, so 150 gives 15.
                SetEffectNotice.text = string.Format(Localization.Get(setEffect.desc_Num2.ToString())
                                , (100 * setEffect.Param1) / 1000);
            }
			else
			{
				ArenaCue.SetActive(true);
				LegendaryArenaCue.SetActive(false);
			}
		}
		else
		{
			ArenaCue.SetActive(false);
			LegendaryArenaCue.SetActive(false);
		}

		LegendaryGrid.Reposition();

		base.Set(cue);
	}
}
