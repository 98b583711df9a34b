/*
 * Fills an in-game popup with the current mission's cards, split into three grids by bonus combo.
 * Start runs InitData once: it clears the grids, builds one entry for each card id that has a card
 * table row, then lays the grids out. TwPos_EndEvent hides the popup once its slide tween is back
 * at its start.
 */
using System.Collections.Generic;
using UnityEngine;

public class IngameCardInfoPopup : MonoBehaviour
{
	[Header("CardInfo Prefab")]
	public GameObject			CardInfoPrefab;

	[Header("Combo Grid Group")]
	public UIGrid				CardGroup;

	public UIGrid				Combo1_Grid;
	public UIGrid				Combo2_Grid;
	public UIGrid				Combo3_Grid;

	[Header("Tweens")]
	public TweenAlpha			BlackBG;
	public TweenPosition		TwPos;

	void Start ()
	{
		this.InitData ();
	}

	private void InitData ()
	{
		// Earlier entries are removed first, so only the cards of the current list remain.
		NGUITools.DestroyChildren(Combo1_Grid.transform);
		NGUITools.DestroyChildren(Combo2_Grid.transform);
		NGUITools.DestroyChildren(Combo3_Grid.transform);

		System.Collections.Generic.List<int> selectedCardList = LordeTec.PAM.Instant.GetShowMissionCardList ();

		for (int i = 0; i < selectedCardList.Count; i++)
		{
			LordeTec.BS_CARDTABLE t = LordeTec.TableUtil.CardTable(selectedCardList[i]);
			// Ids with no card table row are skipped without any message.
			if (t != null)
			{
				Transform tr = Instantiate (CardInfoPrefab).transform;
				tr.gameObject.SetActive (true);
				UISprite image = tr.Find ("Image").GetComponent<UISprite>();
				image.spriteName = t.CardFile;
				UILabel title = tr.Find ("Title").GetComponent<UILabel> ();
				title.text = Localization.Get(t.CardDesc.ToString());
				UILabel combo = tr.Find ("Combo").GetComponent<UILabel> ();
				combo.text = string.Format(Localization.Get("22092007"), t.BonusCombo);
				// The name joins card order and table index, so order 3 with index 1107 gives
				// "3_1107".
				tr.name = string.Format("{0}_{1}", t.CardOrder, t.index);

				int comboCount = t.BonusCombo;
				// BonusCombo picks both the text colour and the grid. For example, 2 gives green
				// text in Combo2_Grid. A value outside 1 to 3 leaves the entry unparented at the
				// scene root.
				switch (comboCount)
				{
					case 1:
						combo.color = new Color32(255, 255, 255, 255);
						tr.parent = Combo1_Grid.transform;
						break;
					case 2:
						combo.color = new Color32(84, 251, 97, 255);
						tr.parent = Combo2_Grid.transform;
						break;
					case 3:
						combo.color = new Color32(248, 239, 107, 255);
						tr.parent = Combo3_Grid.transform;
						break;
				}
				// Setting a parent keeps world scale, so local scale is reset to one afterwards.
				tr.localScale = Vector3.one;
			}
		}

		this.CardGroup.Reposition ();
		Combo1_Grid.Reposition ();
		Combo2_Grid.Reposition ();
		Combo3_Grid.Reposition ();
	}

	public void TwPos_EndEvent ()
	{
		// Sitting at the tween's from position means it ran back to the start, so the popup is
		// hidden. Stopping at the other end leaves it shown.
		if (this.transform.localPosition == TwPos.from)
		{
			this.gameObject.SetActive(false);
		}
	}
}
