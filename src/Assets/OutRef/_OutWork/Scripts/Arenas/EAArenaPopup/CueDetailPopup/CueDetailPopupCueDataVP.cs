/*
 * Fills the cue detail panel for one cue: owned and info labels, and legend detail rows for
 * rareness 5 and up. It also sets an arena badge whose visibility, sprite, colour and text follow
 * the cue table's Arena_Type and the cue's rareness. It then re-lays out the grid and hands the
 * cue to the base spec view.
 */
using UnityEngine;
using LordeTec;

public class CueDetailPopupCueDataVP : CueSpecDataVP {
	public UILabel OwnedLabel;
	public UILabel InfoLabel;

	public UIGrid DetailGrid;

	[Header("Arena Detail")]
	public GameObject ArenaDetail_1;

	[Header("Legend Detail")]
	public GameObject LegendDetail_1;
	public GameObject LegendDetail_2;

	public void Set(CueData cue, bool showCurrentStats) {
		showCurrStats = showCurrentStats;

		OwnedLabel.text = GeneralUtils.ItemOwned(cue.Owned);
		InfoLabel.text = CueUtils.CueInfoText(cue);

		var cueTable = TableUtil.cueTable(cue.Index);

		//Legend Detail
		if(LegendDetail_1 != null && LegendDetail_2 != null) {
			LegendDetail_1.SetActive(cue.Rareness >= 5);
			LegendDetail_2.SetActive(cue.Rareness >= 5);
		}

		//ArenaDetail
		if(cueTable.Arena_Type != 0) {
			ArenaDetail_1.SetActive(true);

			//Cue가 Legend Skin일 때
			if(cue.Rareness >= 6) {
				ArenaDetail_1.SetActive(false);
			} else {
				//Legend Skin을 나타내는 Sprite Setting
				if(cue.Rareness == 5) {
					ArenaDetail_1.GetComponent<UISprite>().spriteName = "legend_arena_cue_icon";
					ArenaDetail_1.transform.FindChild("ArenaInfoLabel_1").GetComponent<UILabel>().color = new Color32(220, 36, 194, 255);
				} else {
					ArenaDetail_1.GetComponent<UISprite>().spriteName = "arena_cue_icon";
					ArenaDetail_1.transform.FindChild("ArenaInfoLabel_1").GetComponent<UILabel>().color = new Color32(255, 217, 102, 255);
				}
			}

			//레전드 스킨은 색이 다르다.
			switch(cue.Rareness) {
				case 5 :
					ArenaDetail_1.transform.FindChild("ArenaInfoLabel_1").GetComponent<UILabel>().text = Localization.Get("22030531");
					break;
				case 4 :
					ArenaDetail_1.transform.FindChild("ArenaInfoLabel_1").GetComponent<UILabel>().text = Localization.Get("22030530");		
					break;
				case 3 :
					ArenaDetail_1.transform.FindChild("ArenaInfoLabel_1").GetComponent<UILabel>().text = Localization.Get("22030529");				
					break;
				// Rareness 3 and every value other than 4 or 5 share the same text.
				default :
					ArenaDetail_1.transform.FindChild("ArenaInfoLabel_1").GetComponent<UILabel>().text = Localization.Get("22030529");			
					break;
			}
		} else {
			ArenaDetail_1.SetActive(false);
		}

		// Runs after the children are toggled, so the grid lays out the new set.
		DetailGrid.Reposition();

		base.Set(cue);
	}
}
