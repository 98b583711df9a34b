/*
 * Shows a pre-game popup for card mode with the player's equipped cue (grade, name, stars,
 * specialities, effects), its set-effect bonus, the equipped characters and the cue's option
 * slots. Show resets the selected slot and calls InitPopup, which rebuilds every widget from the
 * current models. Clicking a closed option slot opens a crystal purchase prompt whose OK callback
 * sends a slot-open request. The server replies in NET_RS_CUE_SLOT_OPEN or NET_RS_CUE_SLOT_SET,
 * and only a success or an unlisted result code rebuilds the popup through InitPopup.
 */
using UnityEngine;
using LordeTec;

public class PrepareCardmodePopupVP : PopupVP
{
	[Header("Cue Info")]
	public UISprite CueGradeSprite;
	public UILabel CueName;
	public UILabel CueLevel;
	public UIGrid CueGradeStarGrid;
	public UITexture CueTexture;
	public UIGrid CueSpecialGrid;

	[Header("Set Effect")]
	public UISprite SetEffectType;
	public UILabel SetEffectNotice;
	public UIGrid CharGrid;
	public Transform[] SetEnableList;
	public Transform[] SetDisableList;

	[Header("Option Item")]
	public UIGrid OptionGrid;
	public Transform[] OptionEnableList;
	public Transform[] OptionDisableList;
	public Transform[] OptionNeedPurchaseList;

	[Header("Enter Game")]
	public UIEventTrigger EnterGameButton;

	CueData currCue;
	bool destroyEffect;

	/// <summary>
	/// Index of the option slot last clicked, or -1 when none; Purchase_cue_slot_open does nothing
	/// while it is negative.
	/// </summary>
	int slotNum = -1;
	/// <summary>
	/// Crystal price read from the shop table when a closed slot is clicked, later checked against
	/// the player's crystals before the request is sent.
	/// </summary>
	int currSlotOpenPrice;

	public override void Show ()
	{
		base.Show();

		// Cleared on every open, so a purchase confirmation can't act on a slot picked during an
		// earlier showing.
		slotNum = -1;
		InitPopup();
	}

	public override void Hide ()
	{
		base.Hide();
	}

	void InitPopup()
	{
		// The cue effects are rebuilt only on the first refresh or when the equipped cue has
		// changed, so refreshes after server replies don't stack duplicate effect objects on the
		// texture.
		if (currCue == null)
		{
			currCue = CueModel.MyEquippedCueData();
			destroyEffect = true;
		}
		else if (currCue != CueModel.MyEquippedCueData())
		{
			currCue = CueModel.MyEquippedCueData();
			destroyEffect = true;
		}

		CueGradeSprite.spriteName = CueUtils.UpgradeGradeSprite(currCue.Grade);
		CueLevel.text = "Lv." + currCue.CurrLvl.ToString();

		// Transcend rank picks the name colour and star sprites; for any rank other than 0, 1 or 2
		// the name and stars keep their previous contents.
		switch (currCue.TranscendRank)
		{
			case 0:
				CueName.text = CueUtils.CueName(currCue);
				for (int i = 0; i < CueGradeStarGrid.transform.childCount; i++)
				{
					// Rank 0 lights one star per grade point: grade 3 on a five-star grid gives
					// three "on" and two "off" sprites.
					if (i < currCue.Grade)
					{
						CueGradeStarGrid.transform.GetChild(i).GetComponent<UISprite>().spriteName = "cue_grade_on";
					}
					else
					{
						CueGradeStarGrid.transform.GetChild(i).GetComponent<UISprite>().spriteName = "cue_grade_off";
					}
				}
				break;
			case 1:
				CueName.text = UIDefine.Purple + CueUtils.CueName(currCue);
				for (int i = 0; i < CueGradeStarGrid.transform.childCount; i++)
				{
					CueGradeStarGrid.transform.GetChild(i).GetComponent<UISprite>().spriteName = "cue_grade_on2";
				}
				break;
			case 2:
				CueName.text = UIDefine.DarkRed + CueUtils.CueName(currCue);
				for (int i = 0; i < CueGradeStarGrid.transform.childCount; i++)
				{
					CueGradeStarGrid.transform.GetChild(i).GetComponent<UISprite>().spriteName = "cue_grade_on3";
				}
				break;
		}

		CueTexture.mainTexture = currCue.Image;

		// Every speciality icon is hidden first, then the child whose index equals each speciality
		// value is shown; a value of -1 shows nothing.
		for (int i = 0; i < CueSpecialGrid.transform.childCount; i++)
		{
			CueSpecialGrid.transform.GetChild(i).gameObject.SetActive(false);
		}

		for (int i = 0; i < currCue.CueSpecialityType.Length; i++)
		{
			if ((int)currCue.CueSpecialityType[i] > -1)
				CueSpecialGrid.transform.GetChild((int)currCue.CueSpecialityType[i]).gameObject.SetActive(true);
		}

		CueSpecialGrid.Reposition();

		if (destroyEffect)
		{
			destroyEffect = false;
			// Old effect children are removed before the effect for the new cue's evolution row is
			// added, then the effect manager refreshes its depth.
			NGUITools.DestroyChildren(CueTexture.transform);
			BS_CUE_EVOLUTION evo = TableUtil.EvolutionTable(currCue.CueIndex, currCue.Grade);
			CueUtils.AddCueEffect(CueTexture.transform, evo);
			CueTexture.GetComponent<CueEffectMananger>().UpdateDepth();
		}

		BS_CUETABLE cueTable = TableUtil.CueTable(currCue);
		BS_SETEFFECT setEffectTable = TableUtil.SetEffect(cueTable.Set_Effect);

		switch (setEffectTable.Effect_type)
		{
			// Gold shares its branch with default, so an unlisted effect type also shows the gold
			// icon.
			case (int)CueSetID.GoldAddIncome:
			default: SetEffectType.spriteName = "gold"; break;
			case (int)CueSetID.RubyAddIncome: SetEffectType.spriteName = "rubi"; break;
			case (int)CueSetID.CrystalAddIncome: SetEffectType.spriteName = "crystal"; break;
			case (int)CueSetID.PointAddIncome: SetEffectType.spriteName = "silverTrophy"; break;
		}

		// Param1 is scaled by 100/1000 before formatting, e.g. a Param1 of 150 gives 100*150/1000
		// = 15 in the localized text.
		SetEffectNotice.text = string.Format(Localization.Get(setEffectTable.desc_Num2.ToString()), 100 * setEffectTable.Param1 / 1000);

		CharacterModel charModel = UIModelManager.CharModel;

		// One entry per equipped-character slot; a serial of 0 marks an empty slot and shows the
		// disabled variant instead of a portrait.
		for (int i = 0; i < charModel.ProfileAccount.equippedcharSerial.Count; i++)
		{
			SetEnableList[i].gameObject.SetActive(!(charModel.ProfileAccount.equippedcharSerial[i] == 0));
			SetDisableList[i].gameObject.SetActive(charModel.ProfileAccount.equippedcharSerial[i] == 0);

			if (charModel.ProfileAccount.equippedcharSerial[i] != 0)
			{
				int charIndex = charModel.myCharacterData[charModel.ProfileAccount.equippedcharSerial[i]].charIndex;
				BS_CHAR charTable = TableUtil.CharTable(charIndex);
				// A library character is built from the table row at the owned character's grade
				// so the matching evolution portrait can be loaded by path.
				CharacterData data = CharacterModel.CreateLibraryCharacterData(charTable, charModel.myCharacterData[charModel.ProfileAccount.equippedcharSerial[i]].charGrade);
				BS_CHAR_EVOLUTION evo= TableUtil.CharEvolutionTable(data);
				string address = "GUI/UI_Table/UI_Char/" + evo.Portrait_Image + ".png";
				SetEnableList[i].FindChild("CharImage").GetComponent<UITexture>().mainTexture = ScriptSingleton<AssetFiles>.Instant.LoadAsset(address) as Texture2D;

				// The highlight effect on each character portrait depends on the cue's rareness,
				// not on the character: it appears only for Epic rareness or higher.
				if (currCue.Rareness >= (int)CueGradeRareness.Epic)
				{
					SetEnableList[i].FindChild("EnableEffect").gameObject.SetActive(true);
				}
				else
				{
					SetEnableList[i].FindChild("EnableEffect").gameObject.SetActive(false);
				}
			}
		}

		// Slot value 0 shows the disabled widget, 1 the purchase widget, 2 or more the enabled
		// widget; grade and icon start hidden and are shown below only for a held material.
		for (int i = 0; i < currCue.CardmodeSlot.Length; i++)
		{
			OptionDisableList[i].gameObject.SetActive(currCue.CardmodeSlot[i] == 0);
			OptionNeedPurchaseList[i].gameObject.SetActive(currCue.CardmodeSlot[i] == 1);
			OptionEnableList[i].gameObject.SetActive(currCue.CardmodeSlot[i] >= 2);
			OptionEnableList[i].FindChild("OptionGrade").gameObject.SetActive(false);
			OptionEnableList[i].FindChild("OptionImage").gameObject.SetActive(false);

			// Slots 1 and 2 have shop prices; the alarm icon appears when the player's crystals
			// cover that price.
			if (i == 1)
			{
				BS_SHOPTABLE openPriceTable = TableUtil.shopTable(112001);
				OptionNeedPurchaseList[i].Find("PurchaseButton/PriceLabel").GetComponent<UILabel>().text = openPriceTable.shop_PaymentCost.ToString();
				OptionNeedPurchaseList[i].Find("AlarmIcon").gameObject.SetActive(MonoSingleton<NetData>.Instant.AccountProfile.money.Crystal >= openPriceTable.shop_PaymentCost);
			}

			if (i == 2)
			{
				BS_SHOPTABLE openPriceTable = TableUtil.shopTable(112002);
				OptionNeedPurchaseList[i].Find("PurchaseButton/PriceLabel").GetComponent<UILabel>().text = openPriceTable.shop_PaymentCost.ToString();
				OptionNeedPurchaseList[i].Find("AlarmIcon").gameObject.SetActive(MonoSingleton<NetData>.Instant.AccountProfile.money.Crystal >= openPriceTable.shop_PaymentCost);
			}

			// Values above 2 are treated as a material index; its border and icon appear only when
			// the inventory holds at least one of that material.
			if (currCue.CardmodeSlot[i] > 2)
			{
				if (InventoryModel.MyMaterialsIndex.ContainsKey(currCue.CardmodeSlot[i]) && InventoryModel.MyMaterialsIndex[currCue.CardmodeSlot[i]].Count > 0)
				{
					OptionEnableList[i].FindChild("OptionGrade").gameObject.SetActive(true);
					OptionEnableList[i].FindChild("OptionImage").gameObject.SetActive(true);

					BS_MATERIAL materialTable = TableUtil.materialTable(currCue.CardmodeSlot[i]);

					OptionEnableList[i].FindChild("OptionGrade").GetComponent<UISprite>().spriteName = GeneralUtils.OptionItemBorderSetting(materialTable.Grade);
					OptionEnableList[i].FindChild("OptionImage").GetComponent<UISprite>().spriteName = materialTable.Icon_Name;
				}
				else
				{
					OptionEnableList[i].FindChild("OptionGrade").gameObject.SetActive(false);
					OptionEnableList[i].FindChild("OptionImage").gameObject.SetActive(false);
				}
			}
		}
	}

	public void Enter_Game()
	{
		// Card-mode data is cleared before the popup is closed through the back-button manager.
		UIModelManager.CardModeDataModel.Clear_All_Data();
		MonoSingleton<BackButtonManager>.Instant.CloseLatestUI();
	}

	public void OnClick_Goto_MycharacterMenu()
	{
		// These flags tell the back-button manager to return to card-mode info from the character
		// menu before the prepare view and room selection are hidden.
		MonoSingleton<BackButtonManager>.Instant.ActiveRoomSelectionMenu = false;
		MonoSingleton<BackButtonManager>.Instant.CardModeMenuSwitch = BackButtonManager.CardModeMenu.INFO_TO_CHAR;
		UIControllerManager.Instant.PrepareCardmodeController.HideView();
		ReferenceManager.HideRoomSelectionMenu(ExitType.MainLobby);
	}

	public void OnClick_CueOptionButton(Transform target)
	{
		// The slot number comes from the text after the first underscore of the clicked object's
		// name, minus one: "Slot_2" gives 1; a name without an underscore or a number throws.
		slotNum = int.Parse(target.name.Split('_')[1]) - 1;

		// Blocked slots ignore the click, closed slots ask to buy, and any other state opens the
		// option item popup for this cue and slot.
		switch ((CueSlotState)currCue.CardmodeSlot[slotNum])
		{
			case CueSlotState.BLOCK: return;
			case CueSlotState.CLOSE:
				switch (slotNum)
				{
					case 1:
						currSlotOpenPrice = (int)TableUtil.shopTable(112001).shop_PaymentCost;
						// The OK callback is Purchase_cue_slot_open, which reads slotNum and
						// currSlotOpenPrice as set here.
						MonoSingleton<PopupManager>.Instant.AddMsgBoxOkCancel(Purchase_cue_slot_open, null, string.Format(Localization.Get("22090017"), currSlotOpenPrice), false, true);
						break;
					case 2:
						currSlotOpenPrice = (int)TableUtil.shopTable(112002).shop_PaymentCost;
						MonoSingleton<PopupManager>.Instant.AddMsgBoxOkCancel(Purchase_cue_slot_open, null, string.Format(Localization.Get("22090017"), currSlotOpenPrice), false, true);
						break;
					default: Debug.Log("���� ��ȣ �̻�~!!!!"); break;
				} return;
			default:
				ReferenceManager.ShowCueOptionItemPopup((int)currCue.Serial, slotNum); break;
		}
	}

	void Purchase_cue_slot_open()
	{
		if (slotNum < 0)
			return;

		// A local crystal check gives an immediate toast and skips the request; the server still
		// reports MONEY_LACK itself in NET_RS_CUE_SLOT_OPEN.
		if (MonoSingleton<NetData>.Instant.AccountProfile.money.Crystal < currSlotOpenPrice)
		{
			MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000382"));
			return;
		}

		MonoSingleton<NetworkSession>.Instant.On_rq_cue_slot_open(currCue.Serial, slotNum);
	}

	public void NET_RS_CUE_SLOT_OPEN(rs_cue_slot_open Protocol)
	{
		// Replies that arrive while the popup is inactive are dropped, so no toast or refresh
		// happens off-screen.
		if (!IsActive)
			return;

		// Each listed failure shows its own toast and returns; success and any unlisted code fall
		// through to the refresh.
		switch (Protocol.result)
		{
			case (int)HttpResult.SUCCESS:
				break;
			case (int)HttpResult.MONEY_LACK:
				MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000382"));
				return;
			case (int)HttpResult.INVALID_PARAMETER:
				MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22090031"));
				return;
			case (int)HttpResult.FAIL_NETWORK_ERROR:
				MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22090032"));
				return;
			case 111:
				MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22090033"));
				return;
			case 110:
				MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22090036"));
				return;
		}

		InitPopup();
	}

	public void NET_RS_CUE_SLOT_SET(rs_cue_slot_set Protocol)
	{
		if (!IsActive)
			return;

		// Unlike the slot-open handler, an unlisted code here goes to default and shows a generic
		// error, so only SUCCESS reaches InitPopup.
		switch (Protocol.result)
		{
			case (int)HttpResult.SUCCESS:
				break;
			case (int)HttpResult.INVALID_PARAMETER:
				MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22090031"));
				return;
			case (int)HttpResult.FAIL_NETWORK_ERROR:
				MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22090032"));
				return;
			case 111:
				MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22090033"));
				return;
			case 110:
				MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22090034"));
				return;
			case 112:
				MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22090035"));
				return;
			case 113:
				MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22090019"));
				return;
			case (int)HttpResult.INTERNAL_SERVER_ERROR:
			default:
				MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22050031"));
				return;
		}

		InitPopup();
	}
}
