/*
 * Card-mode info popup with tabbed content and a grid of mission cards. Each Show rebuilds the
 * grid from the mission card list returned by LordeTec.PAM.Instant and then selects the first tab.
 * The tab toggle callback shows or hides the content panel whose index is encoded in the toggle's
 * name.
 */
using UnityEngine;

public class CardModeInfoPopupVP : PopupVP {
	public Transform[] ToggleTap;
	public Transform[] Content;

	public UIGrid MissionCardGrid;
	[Header("Template")]
	public GameObject MissionCardTemplate;
	public class MissionCardInfo {
		public Transform MissionCardTemplate;
		public UISprite MissionCard;
		public UILabel Combo;
		
	}

	// ** functions ********************************************************

	public override void Show() {
		base.Show();
		CreateMissionCard();
		ToggleTap[0].GetComponent<UIToggle>().value = true;
	}

	public void Toggle_TapMenu(UIToggle val) {
		if( val.value ){
			// A toggle name needs an integer after its first underscore: "tab_1" controls
			// Content[1]. A name without one makes Split indexing or int.Parse throw.
			int index = int.Parse(val.name.Split('_')[1]);
			Content[index].gameObject.SetActive(true);
		}else{
			int index = int.Parse(val.name.Split('_')[1]);
			Content[index].gameObject.SetActive(false);
		}
	}

	private void CreateMissionCard() {
		// Old cards are destroyed first, so repeated Show calls don't add duplicates to the grid.
		NGUITools.DestroyChildren(MissionCardGrid.transform);

		var list1 = LordeTec.PAM.Instant.GetShowMissionCardList();
		foreach(var c1 in list1) {
			Debug.Log("DEBUG - " + c1);
			CreateItemTemplate(c1);
		}
		MissionCardGrid.Reposition();
	}

	private void CreateItemTemplate(int index) {
		MissionCardInfo item = new MissionCardInfo();
		Transform copy = Instantiate(MissionCardTemplate).transform;
		copy.gameObject.SetActive(true);
		copy.parent = MissionCardGrid.transform;
		copy.localScale = Vector3.one;
		// The name is the card order in two-digit hex, so CardOrder 10 gives "card_0A".
		copy.name = "card_" + LordeTec.TableUtil.CardTable(index).CardOrder.ToString("X2");
		item.MissionCardTemplate = copy.transform;
		item.MissionCard = copy.FindChild("MissionCard").GetComponent<UISprite>();
		item.MissionCard.spriteName = LordeTec.TableUtil.CardTable(index).CardFile;
		item.Combo = copy.FindChild("MissionCard/Combo").GetComponent<UILabel>();
		item.Combo.text	= string.Format(Localization.Get("22091022"), LordeTec.TableUtil.CardTable(index).BonusCombo);
	}
} // CardModeInfoPopupVP
