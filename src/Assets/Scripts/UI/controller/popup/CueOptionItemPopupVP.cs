/*
 * Lists the player's option materials for one card-mode slot of a cue, filters them by grade tab,
 * and sends equip or unequip requests. Show rebuilds the list from the inventory: each material of
 * type 500 or more gets a row whose buttons depend on whether the cue already holds it, and in
 * which slot. The tabs then reset to All. Toggle_SortTap hides rows of other grades and shows a
 * notice when none remain. TargetCueSerial and TargetSlotNum must be set before Show. The click
 * handlers read the material index back from the row name.
 */
using System.Collections.Generic;
using UnityEngine;
using LordeTec;

public class CueOptionItemPopupVP : PopupVP
{
	[Header("CueOptionItemPopupVP")]
	public UILabel				Title;
	public UIScrollView			OptionItemScrollView;
	public UIGrid				OptionItemGrid;
	public Transform			EmptyNotice;
	public UILabel				EmptyNoticeLabel;

	[Header("Template")]
	public GameObject			OptionItemTemplate;

	[HideInInspector]
	public int					TargetCueSerial;
	[HideInInspector]
	public int					TargetSlotNum;

	[Header("Tap Buttons")]
	public UIToggle[]			TapButton = new UIToggle[5];					//- 0: All / 1: C / 2: B / 3: A / 4: S

	[Header("Data")]
	public List<CueOptionItemInfo>	cueOptionItemInfo = new List<CueOptionItemInfo>();

	#region InnerClass
	public class CueOptionItemInfo
	{
		public Transform		OptionItemTemplate;
		public UISprite			ItemImage;
		public UISprite			ItemGrade;
		public UILabel			ItemName;
		public UILabel			ItemNotice;
		public UILabel			ItemRetain;
		public UISprite			ItemEquip;
		public UIButton			EquipButton;
		public UIButton			UnEquipButton;

		/// <summary>
		/// Holds the material grade cast to the enum, so grade 1 is C and grade 4 is S. Grade 0
		/// reads as ALL and matches no single-grade tab.
		/// </summary>
		public sortType			SortType;
	}

	public enum sortType
	{
		ALL = 0,
		C,
		B,
		A,
		S
	}
	#endregion

	public override void Show ()
	{
		base.Show ();
		CreateOptionItem();

		// The list always opens on the All tab, with every other tab switched off.
		TapButton[0].value = true;
		for (int i = 1; i < TapButton.Length;i++)
		{
			TapButton[i].value = false;
		}
	}

	public override void Hide ()
	{
		base.Hide ();
	}

	public void Toggle_SortTap (UIToggle val)
	{
		// A null toggle shows every row and returns before the regrid below.
		if (val == null)
		{
			this.SortData(sortType.ALL);
			return;
		}

		// Only the toggle being switched on acts, so the tab being switched off does not filter a
		// second time.
		if (!val.value)
		{
			return;
		}

		// The toggle's object name selects the filter. An unknown name changes no rows but still
		// regrids.
		switch (val.name)
		{
			case "Sort_All":	//C, B, A, S 
				SortData(sortType.ALL);
				break;
			case "Sort_C":
				SortData(sortType.C);
				break;
			case "Sort_B":
				SortData(sortType.B);
				break;
			case "Sort_A":
				SortData(sortType.A);
				break;
			case "Sort_S":
				SortData(sortType.S);
				break;
		}

		OptionItemGrid.Reposition();
		OptionItemScrollView.ResetPosition();
	}

	private void SortData (sortType type)
	{
		// With no rows at all, the empty-inventory notice shows and no filter runs.
		if (OptionItemGrid.transform.childCount == 0)
		{
			EmptyNotice.gameObject.SetActive(true);
			EmptyNoticeLabel.text = Localization.Get("22090015");
			return;
		}
		EmptyNotice.gameObject.SetActive(false);

		int CheckCount = 0;
		switch (type)
		{
			case sortType.ALL:	//C, B, A, S 
			// ALL, and any other unmatched value, shows every row without counting. The check
			// below excludes ALL for this reason.
			default:
				for (int i = 0; i < cueOptionItemInfo.Count; i++)
				{
					cueOptionItemInfo[i].OptionItemTemplate.gameObject.SetActive(true);
				}
				break;
			case sortType.C:
				for (int i = 0; i < cueOptionItemInfo.Count; i++)
				{
					if (cueOptionItemInfo[i].SortType == sortType.C)
					{
						cueOptionItemInfo[i].OptionItemTemplate.gameObject.SetActive(true);
						CheckCount++;
					}
					else
					{
						cueOptionItemInfo[i].OptionItemTemplate.gameObject.SetActive(false);
					}
				}
				break;
			case sortType.B:
				for (int i = 0; i < cueOptionItemInfo.Count; i++)
				{
					if (cueOptionItemInfo[i].SortType == sortType.B)
					{
						cueOptionItemInfo[i].OptionItemTemplate.gameObject.SetActive(true);
						CheckCount++;
					}
					else
					{
						cueOptionItemInfo[i].OptionItemTemplate.gameObject.SetActive(false);
					}
				}
				break;
			case sortType.A:
				for (int i = 0; i < cueOptionItemInfo.Count; i++)
				{
					if (cueOptionItemInfo[i].SortType == sortType.A)
					{
						cueOptionItemInfo[i].OptionItemTemplate.gameObject.SetActive(true);
						CheckCount++;
					}
					else
					{
						cueOptionItemInfo[i].OptionItemTemplate.gameObject.SetActive(false);
					}
				}
				break;
			case sortType.S:
				for (int i = 0; i < cueOptionItemInfo.Count; i++)
				{
					if (cueOptionItemInfo[i].SortType == sortType.S)
					{
						cueOptionItemInfo[i].OptionItemTemplate.gameObject.SetActive(true);
						CheckCount++;
					}
					else
					{
						cueOptionItemInfo[i].OptionItemTemplate.gameObject.SetActive(false);
					}
				}
				break;
		}

		// A grade tab that matched no row shows a second notice, for example the S tab when only C
		// and B items exist.
		if (type != sortType.ALL && CheckCount <= 0)
		{
			EmptyNotice.gameObject.SetActive(true);
			EmptyNoticeLabel.text = Localization.Get("22090016");
		}
		else
		{
			EmptyNotice.gameObject.SetActive(false);
		}
	}

	private void CreateOptionItem ()
	{
		// Rows and their info entries are cleared together, so no entry refers to a destroyed row.
		NGUITools.DestroyChildren(OptionItemGrid.transform);
		this.cueOptionItemInfo.Clear();

		BS_MATERIAL t_material;
		bool hasValue = false;
		bool isTarget = false;
		foreach (KeyValuePair<int, MaterialData> materialdata in InventoryModel.MyMaterialsIndex)
		{
			hasValue = false;
			isTarget = false;
			t_material = TableUtil.materialTable(InventoryModel.MyMaterialsIndex[materialdata.Key].Index);
			// Materials missing from the table, or with a type below 500, get no row.
			if (t_material == null || t_material.Material_Type < 500)
			{
				continue;
			}

			// Checks whether the cue holds this material in any slot. The first match sets
			// hasValue, and also sets isTarget if that slot is TargetSlotNum. For example, slots
			// {1300, 1205, 1410} with material 1205 and TargetSlotNum 1 set both flags.
			for (int i = 0; i < CueModel.MyCueData[TargetCueSerial].CardmodeSlot.Length; i++)
			{
				if (CueModel.MyCueData[TargetCueSerial].CardmodeSlot[i] == InventoryModel.MyMaterialsIndex[materialdata.Key].Index)
				{
					hasValue = true;
					if (i == TargetSlotNum)
					{
						isTarget = true;
					}
					break;
				}
			}
			this.CreateItemTemplate(t_material, InventoryModel.MyMaterialsIndex[materialdata.Key].Count,hasValue, isTarget);
		}
		OptionItemGrid.Reposition();
		OptionItemScrollView.ResetPosition();

		// Uses the same notice key as SortData uses for an empty grid.
		if (OptionItemGrid.transform.childCount == 0)
		{
			EmptyNotice.gameObject.SetActive(true);
			EmptyNoticeLabel.text = Localization.Get("22090015");
		}
		else
		{
			EmptyNotice.gameObject.SetActive(false);
		}
	}

	private void CreateItemTemplate (BS_MATERIAL table, int retain, bool isEquip, bool isTargetSlot)
	{
		bool i_true = true;
		bool i_false = false;

		Transform tr = Instantiate (OptionItemTemplate).transform;
		CueOptionItemInfo temp = new CueOptionItemInfo();

		tr.gameObject.SetActive(true);
		tr.parent = OptionItemGrid.transform;
		tr.localScale = Vector3.one;
		// The name joins the equip flag, 4 minus grade, and the material index with underscores.
		// An unequipped grade 3 material 1205 becomes "1_1_1205", and the click handlers take
		// field [2], 1205.
		tr.name = (isEquip ? "0_" : "1_") + (4 - table.Grade).ToString() + "_" + table.index.ToString();
		temp.OptionItemTemplate = tr.transform;
		temp.ItemImage = tr.FindChild("ItemImage").GetComponent<UISprite>();
		temp.ItemImage.spriteName = table.Icon_Name;
		temp.ItemGrade = tr.FindChild("ItemGrade").GetComponent<UISprite>();
		temp.ItemGrade.spriteName = GeneralUtils.OptionItemBorderSetting(table.Grade);
		temp.ItemName = tr.FindChild("ItemName").GetComponent<UILabel>();
		temp.ItemName.text = Localization.Get(table.Material_Name.ToString());
		temp.ItemNotice = tr.FindChild("ItemNotice").GetComponent<UILabel>();
		// Param1 picks the description format, whose key is Material_Name plus 100. For 2, Param3
		// is scaled by integer division, so 250 gives 10 * 250 / 1000 = 2, with Param2 as a second
		// value. For 4, Param2 is scaled the same way. Otherwise Param2 is shown as is.
		if (table.Param1 == 2)
		{
			temp.ItemNotice.text = string.Format(Localization.Get((table.Material_Name + 100).ToString()), (10 * table.Param3 / 1000), table.Param2);
		}
		else if (table.Param1 == 4)
		{
			temp.ItemNotice.text = string.Format(Localization.Get((table.Material_Name + 100).ToString()), (10 * table.Param2 / 1000));
		}
		else
		{
			temp.ItemNotice.text = string.Format(Localization.Get((table.Material_Name + 100).ToString()), table.Param2);
		}
		temp.ItemRetain = tr.FindChild("ItemRetain").GetComponent<UILabel>();
		temp.ItemRetain.text = string.Format(Localization.Get("22080003"), InventoryModel.MyMaterialsIndex[table.index].Count);
		temp.EquipButton = tr.FindChild("EquipButton").GetComponent<UIButton>();
		// The equip button shows only when the cue holds this material in no slot.
		temp.EquipButton.gameObject.SetActive(!isEquip);
		temp.UnEquipButton = tr.FindChild("UnEquipButton").GetComponent<UIButton>();
		// The unequip button shows only for the target slot's own material. A material held by
		// another slot gets the ItemEquip marker instead, with neither button.
		temp.UnEquipButton.gameObject.SetActive(isEquip && isTargetSlot == i_true);	
		temp.ItemEquip = tr.FindChild("ItemEquip").GetComponent<UISprite>();
		temp.ItemEquip.gameObject.SetActive(isEquip && isTargetSlot == i_false);
		temp.SortType = (sortType)table.Grade;

		cueOptionItemInfo.Add(temp);
	}

	public void OnClick_Goto_DailyShop_Button ()
	{
		// Both branches can run on one click, and each sets the menu switch to EQUIP_TO_DAILY.
		// This branch hides the prepare popup if it is open, hides this popup, then leaves room
		// selection for the main lobby.
		if (MonoSingleton<BackButtonManager>.Instant.ActiveRoomSelectionMenu)
		{
			MonoSingleton<BackButtonManager>.Instant.ActiveRoomSelectionMenu = false;
			MonoSingleton<BackButtonManager>.Instant.CardModeMenuSwitch = BackButtonManager.CardModeMenu.EQUIP_TO_DAILY;

			if (UIControllerManager.Instant.PrepareCardmodeController.IsActive)
			{
				UIControllerManager.Instant.PrepareCardmodeController.HideView();
			}
			UIControllerManager.Instant.CueOptionItemController.HideView();
			ReferenceManager.HideRoomSelectionMenu(ExitType.MainLobby);
		}

		if (UIControllerManager.Instant.MyEquipmentMenuComponent.IsActive)
		{
			MonoSingleton<BackButtonManager>.Instant.CardModeMenuSwitch = BackButtonManager.CardModeMenu.EQUIP_TO_DAILY;
			// Called twice, closing the two most recent UI layers.
			MonoSingleton<BackButtonManager>.Instant.CloseLatestUI();
			MonoSingleton<BackButtonManager>.Instant.CloseLatestUI();
		}
	}

	public void OnClick_Equip_OptionItem (Transform target)
	{
		// Reads the material index from the third underscore field of the row name set in
		// CreateItemTemplate.
		int index = int.Parse(target.name.Split('_')[2]);

		if (CueModel.MyCueData.ContainsKey((long)TargetCueSerial))
		{
			CueData d = CueModel.MyCueData[TargetCueSerial];
			// Equipping needs the entry's own serial to match, rareness of 6 or more, and a target
			// slot value of 2 or more. Otherwise the click does nothing.
			if (d.Serial == TargetCueSerial && d.Rareness >= 6 && d.CardmodeSlot[TargetSlotNum] >= 2)
			{
				//- 중복 장착 체크
				for (int i = 0; i < CueModel.MyCueData[TargetCueSerial].CardmodeSlot.Length; i++)
				{
					if (CueModel.MyCueData[TargetCueSerial].CardmodeSlot[i] == index)
					{
						MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22090019"));
						return;
					}
				}
				//- 서버 요청
				NetworkSession.Instant.On_rq_cue_slot_set(TargetCueSerial, TargetSlotNum, index);
			}
		}
	}

	public void OnClick_UnEquip_OptionItem (Transform target)
	{
		int index = int.Parse(target.name.Split('_')[2]);

		if (CueModel.MyCueData.ContainsKey((long)TargetCueSerial))
		{
			CueData d = CueModel.MyCueData[TargetCueSerial];
			// Unequipping needs a slot value above 2. It writes 2 into the slot through the same
			// slot-set request that equip uses.
			if (d.Serial == TargetCueSerial && d.Rareness >= 6 && d.CardmodeSlot[TargetSlotNum] > 2)
			{
				NetworkSession.Instant.On_rq_cue_slot_set(TargetCueSerial, TargetSlotNum, 2);
			}
		}
	}

	private void RenewItemTemplate (Transform target, long index)
	{
		
	}

	public void NET_RS_CUE_SLOT_SET (rs_cue_slot_set Protocol)
	{
		// A slot-set response while the popup is closed is ignored. Otherwise the popup hides
		// rather than rebuilding its rows.
		if (!IsActive)
		{
			return;
		}
		
		UIControllerManager.Instant.CueOptionItemController.HideView();
	}
}
