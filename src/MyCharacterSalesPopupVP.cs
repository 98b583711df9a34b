/*
 * Runs the character sales screen. On show it lists the player's unequipped characters and clears
 * the selection. Tapping a card toggles its serial in CharSerial and adds or subtracts its sell
 * price from the displayed gold, crystal and diamond totals. Selling needs confirmation and then
 * sends the selected serials in a deconstruct request. A success reply reloads the characters, and
 * the load-end reply hides the loading screen and closes the popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LordeTec;

public class MyCharacterSalesPopupVP : PopupVP
{
#region UI Elements
	[Header("Character List")]
	[SerializeField]
	public UIScrollView CharScroll;

	[Header("Sales")]
	[SerializeField]
	public Transform Gold_Trans;
	[SerializeField]
	public UILabel Gold_Amount;
	[SerializeField]
	public Transform Crystal_Trans;
	[SerializeField]
	public UILabel Crystal_Amount;
	[SerializeField]
	public Transform Dia_Trans;
	[SerializeField]
	public UILabel Dia_Amount;
#endregion

#region Member Variable
	/// <summary>
	/// Running sell totals for the current selection. OnClick_CharCard raises and lowers them one
	/// card at a time, and they are reset to 0 on open and on cancel-all.
	/// </summary>
	int fin_Gold;
	int fin_Crystal;
	int fin_Dia;
	private CharacterModel Model;
	public CUIListView m_ListView;

	/// <summary>
	/// Serials of the selected cards; this list restores highlights in OnUpdateItem and is the
	/// payload of the deconstruct request.
	/// </summary>
	List<long> CharSerial = new List<long>(); //캐릭터 목록 리스트
	List<CharacterData> m_ItemList = new List<CharacterData>();

	// CharacterStatus
	private enum CharState
	{
		NONE,
		MAX,
		EQUIP,
		LEVELUP,
		EVOLVE,
		TRANSCEND,
	}
#endregion

	public override void Show()
	{
		base.Show();

		Init_Page();
	}

	public override void Hide()
	{
		base.Hide();
	}

	void Init_Page()
	{
		// The selection is cleared before the cards are rebuilt, so no recycled card keeps an old
		// highlight.
		CharSerial.Clear();
		fin_Gold = 0;
		fin_Crystal = 0;
		fin_Dia = 0;

		GenerateCharCard();

		Gold_Trans.gameObject.SetActive(true);
		Gold_Amount.text = fin_Dia.ToString("n0");

		Crystal_Trans.gameObject.SetActive(false);
		Dia_Trans.gameObject.SetActive(false);

		m_ListView.Reset();
	}

	void GenerateCharCard()
	{
		Model = UIModelManager.CharModel;

		m_ItemList.Clear();

		// Equipped characters are left out by comparing each serial with every equipped slot, so
		// they can never be selected for sale.
		for (int i = 0; i < Model.currMyCharacterData.Count; ++i)
		{
			var character_data = Model.currMyCharacterData[i];

			bool isEquipCharacter = false;

			for (int j = 0; j < NetData.Instant.AccountProfile.account.equippedcharSerial.Count; j++)
			{
				if (character_data.charSerial == NetData.Instant.AccountProfile.account.equippedcharSerial[j])
				{
					isEquipCharacter = true;
					break;
				}
			}

			if (isEquipCharacter) continue;

			m_ItemList.Add(Model.currMyCharacterData[i]);
		}

		m_ListView.OnUpdateItem = OnUpdateItem;
		m_ListView.OnGetItemCount = OnGetItemCount;
		m_ListView.Init();
	}

	public void OnUpdateItem(int index, GameObject go)
	{
		// Cards are reused across rows, so every update sets both the data and the highlight again
		// from CharSerial.
		CharacterCardMiniVP vp = go.GetComponent<CharacterCardMiniVP>();
		vp.SetCharacterSaleCardVP(m_ItemList[index]);
		vp.CharData = m_ItemList[index];
	
		if (CharSerial.Contains(vp.CharData.charSerial))
		{
			vp.SelectBasic(true);
		}
		else
		{
			vp.SelectBasic(false);
		}
	}

	public int OnGetItemCount()
	{
		return m_ItemList.Count;
	}

	public void OnClick_All_Cancle()
	{
		// Only cards that are currently children of the scroll view are unhighlighted here; the
		// others pick up the cleared selection on their next OnUpdateItem.
		for (int i = 0; i < CharSerial.Count; ++i)
		{
			for (int j = 0; j < CharScroll.transform.childCount; j++)
			{
				var vp = CharScroll.transform.GetChild(j).GetComponent<CharacterCardMiniVP>();
				if (vp != null && vp.CharData.charSerial == CharSerial[i])
				{
					vp.SelectBasic(false);
				}
			}
		}

		fin_Gold = 0;
		fin_Crystal = 0;
		fin_Dia = 0;

		Crystal_Trans.gameObject.SetActive(fin_Crystal > 0);
		Dia_Trans.gameObject.SetActive(fin_Dia > 0);

		Gold_Amount.text = fin_Gold.ToString("n0");
		Crystal_Amount.text = fin_Crystal.ToString("n0");
		Dia_Amount.text = fin_Dia.ToString("n0");

		CharSerial.Clear();
	}

	// 레벨이 1보다 높거나 진화/초월 대상인 캐릭터가 있으면 주의 팝업 출력
	public void OnClick_CharCard_Sale()
	{
		if (CharSerial.Count == 0)
		{
			Debug.Log("Sale CharSerial Count Zero!!!");
			return;
		}

		// passEquip is true because equipped characters never reach the list. Any selected
		// character above level 1, or one that is an evolve or transcend candidate, calls for the
		// extra warning.
		bool checkCarefulPopup = false;

		for (int i = 0; i < CharSerial.Count; ++i)
		{
			if (Model.myCharacterData[CharSerial[i]].charLevel > 1)
			{
				checkCarefulPopup = true;
				break;
			}

			CharState _state = Check_CharState(Model.myCharacterData[CharSerial[i]], true);
			if (_state == CharState.EVOLVE || _state == CharState.TRANSCEND)
			{
				checkCarefulPopup = true;
			}
		}

		if (checkCarefulPopup)
		{
			Careful_WarningPopup();
		}
		else
		{
			Normal_WarningPopup();
		}
	}

	void Careful_WarningPopup()
	{
		// Accepting the warning opens the normal confirmation, so this path takes two
		// confirmations before anything is sent.
		PopupManager.Instant.AddMsgBoxOkCancel(Normal_WarningPopup, null, Localization.Get("22220004"));
	}

	void Normal_WarningPopup()
	{
		PopupManager.Instant.AddMsgBoxOkCancel(Confime_SalesChar, null, Localization.Get("22220005"), Localization.Get("22220003"), GeneralUtils.CANCEL);
	}

	void Confime_SalesChar()
	{
		PopupManager.Instant.AddLoadingScreen(true);
		NetworkSession.Instant.On_rq_char_deconstruct(CharSerial);
	}

	public void OnClick_CharCard(Transform target)
	{
		long serial = 0;

		var charCard = target.GetComponent<CharacterCardMiniVP>();
		if (charCard != null)
		{
			serial = charCard.CharData.charSerial;
		}

		if (serial == 0) return;

		if (Model.myCharacterData[serial] == null)
		{
			Debug.Log("Model.myCharacterData[serial] == null // serial = " + serial);
			return;
		}
		CharacterData Data = Model.myCharacterData[serial];

		BS_CHAR _table = TableUtil.CharTable(Data.charIndex);

		BS_CHAR_SELL _table_Sell = TableUtil.CharSellTable(_table.Sell_Index);

		if (Data == null || _table == null || _table_Sell == null) return;

		// Sell arrays are indexed by grade - 1, so grade 1 reads element 0.
		int _table_Grade = Data.charGrade - 1;
		
		if (!CharSerial.Contains(Data.charSerial))
		{
			// Gold is base + base * level / 10 with integer division: base 100 at level 25 gives
			// 100 + 250 = 350, and at level 5 gives 100 + 50 = 150.
			fin_Gold += _table_Sell.Gold[_table_Grade] + _table_Sell.Gold[_table_Grade] * Data.charLevel / 10;
			fin_Crystal += _table_Sell.Crystal[_table_Grade];
			fin_Dia += _table_Sell.Dia[_table_Grade];
			charCard.SelectBasic(true);
			CharSerial.Add(Data.charSerial);
		}
		else
		{
			// Each total is reduced only while it is above 0, using the same amounts as when the
			// card was added.
			if (fin_Gold > 0)
			{
				fin_Gold -= _table_Sell.Gold[_table_Grade] + _table_Sell.Gold[_table_Grade] * Data.charLevel / 10;
			}
			if (fin_Crystal > 0)
			{
				fin_Crystal -= _table_Sell.Crystal[_table_Grade];
			}
			if (fin_Dia > 0)
			{
				fin_Dia -= _table_Sell.Dia[_table_Grade];
			}
			charCard.SelectBasic(false);
			CharSerial.Remove(Data.charSerial);
		}
		
		Crystal_Trans.gameObject.SetActive(fin_Crystal > 0);
		Dia_Trans.gameObject.SetActive(fin_Dia > 0);

		Gold_Amount.text = fin_Gold.ToString("n0");
		Crystal_Amount.text = fin_Crystal.ToString("n0");
		Dia_Amount.text = fin_Dia.ToString("n0");

		Debug.Log("fin_Gold = " + fin_Gold);
		Debug.Log("fin_Crystal = " + fin_Crystal);
		Debug.Log("fin_Dia = " + fin_Dia);
	}

	#region NetWork Setting
	public void NET_RS_CHAR_DECONSTRUCT(rs_char_deconstruct Protocol)
	{
		if(!IsActive) return;

		int _result_Code = Protocol.result;

		// Result 0 is success: a toast is shown and the character list is reloaded, and
		// NET_RS_CHAR_LOAD_END then closes the popup.
		if (_result_Code == 0)
		{
			PopupManager.Instant.AddToastMsg(null, Localization.Get("22220006"));
			NetworkSession.Instant.On_rq_char_load();
		}
		else
		{
			PopupManager.Instant.HideLoadingScreen(); // 캐릭터 판매 실패시 로딩창 제거
			Debug.Log("Need Error Code Fix");
			return;
		}
	}

	public void NET_RS_CHAR_LOAD_END(rs_char_load_end Protocol)
	{
		// Load-end replies are ignored while the popup is hidden, because this handler stays
		// subscribed until Unsubscribe.
		if(!IsActive) return;

		PopupManager.Instant.HideLoadingScreen();
		UIControllerManager.Instant.CharacterSalesController.HideView();
	}
	#endregion

	/// <summary>
	/// Checks run in order and the first match wins: EQUIP unless passEquip, MAX for grade 8 at
	/// level 80, LEVELUP below MaxLvl, then EVOLVE for grades below 6 at MaxLvl. At MaxLvl, grade 6
	/// gives TRANSCEND; grade 7 gives TRANSCEND only when the second transcendence is enabled,
	/// otherwise NONE.
	/// </summary>
	private CharState Check_CharState(CharacterData data, bool passEquip)
	{
		if (!passEquip)
		{
			for (int i = 0; i < NetData.Instant.AccountProfile.account.equippedcharSerial.Count; i++)
			{
				if (data.charSerial == NetData.Instant.AccountProfile.account.equippedcharSerial[i])
				{
					return CharState.EQUIP;
				}
			}
		}

		if (data.charGrade == 8 && data.charLevel == 80)
		{
			return CharState.MAX;
		}
		if (data.charLevel < data.MaxLvl) // 레벨업 대상
		{
			return CharState.LEVELUP;
		}
		if (data.charGrade < 6 && data.charLevel == data.MaxLvl) // 진화 대상
		{
			return CharState.EVOLVE;
		}
		if (data.charGrade == 7)
		{
			if (PAM.Instant.isEnableCharTrans2())
			{
				if(data.charLevel == data.MaxLvl) // 초월 대상
				{
					return CharState.TRANSCEND;
				}
			}
			else
			{
				return CharState.NONE;
			}
		}
        if (data.charGrade >= 6 && data.charGrade < 8 && data.charLevel == data.MaxLvl)
        {
	        return CharState.TRANSCEND;
        }
		
		return CharState.NONE;

	}
}
