/*
 * Fills a small character card with one character's portrait, state badges, remaining skill uses,
 * name, level, grade stars and a grade-coloured background. The list that owns the card calls
 * SetCharacterSaleCardVP, stores the data in CharData and toggles the two selection highlights
 * through SelectBasic and SelectLvUp.
 */
using UnityEngine;
using LordeTec;

public class CharacterCardMiniVP : MonoBehaviour
{
#region UI Elements
	[SerializeField]
	public UISprite CharImage;
	[SerializeField]
	public UISprite CharBG;
	
	// state
	[SerializeField]
	public UIGrid CharStateGrid;
	[SerializeField]
	public Transform Equip;
	[SerializeField]
	public Transform Evolve;
	[SerializeField]
	public Transform Transcend;
	[SerializeField]
	public Transform CanLevelUp;
	[SerializeField]
	public UILabel CharSkill;

	[SerializeField]
	public UILabel CharName;
	[SerializeField]
	public UILabel CharLv;
	[SerializeField]
	public UIGrid GradeGrid;

	[SerializeField]
	public UISprite BasicSelect;
	[SerializeField]
	public UISprite LvUpSelect;
#endregion

#region Member Variable
	public CharacterData CharData { get; set; }
#endregion

	/// <summary>
	/// The highlight is hidden by alpha 0 rather than by deactivation, so its GameObject stays
	/// active.
	/// </summary>
	public void SelectBasic(bool value)
	{
		var action = true;
		if (!value)
		{
			BasicSelect.alpha = 0f;
		}
		else if (value == action)
		{
			BasicSelect.alpha = 1f;
		}
	}

	public void SelectLvUp(bool value)
	{
		var action = true;
		if (!value)
		{
			LvUpSelect.alpha = 0f;
		}
		else if (value == action)
		{
			LvUpSelect.alpha = 1f;
		}
	}

	public void SetCharacterSaleCardVP(CharacterData Data)
	{
		SetCharacterSaleCardVP(Data, true);
	}

	public void SetCharacterSaleCardVP(CharacterData Data, bool showState)
	{
		BS_CHAR_EVOLUTION _evolutionTable = TableUtil.CharEvolutionTable(Data);
		// Without an evolution row the card is left as it was, and none of the fields below are
		// updated.
		if (_evolutionTable == null)
		{
			Debug.Log("'BS_CHAR_EVOLUTION' NOT FOUND!!!");
			return;
		}
		
		// CharIndex 로 타입을 구분하지 않고
		// CharTableData로 타입을 구분하여 세팅
		
		CharImage.spriteName = _evolutionTable.Portrait_Image;

		CharStateGrid.gameObject.SetActive(showState);
		// 상태표시 on/off
		Equip.gameObject.SetActive(CharacterUtils.Check_CharState(Data, false) == CharState.EQUIP);

		CharState _state = CharacterUtils.Check_CharState(Data, true);
		Evolve.gameObject.SetActive(_state == CharState.EVOLVE);
		Transcend.gameObject.SetActive(_state == CharState.TRANSCEND);

		// CanLevelUp 채크해서 세팅
		bool CanLvSet = false;
		// The level-up badge appears only for an equipped character whose state, ignoring
		// equipment, is LEVELUP. The inventory must also hold at least one of the three material
		// indices for the character's type.
		if (CharacterUtils.Check_CharState(Data, false) == CharState.EQUIP && _state == CharState.LEVELUP)
		{
			for (int i = 0; i < 3; i++)
			{
				int _count = CharacterUtils.CharUseMaterialIndex((CharacterType)Data.charType, i + 1);
				if (InventoryModel.MyMaterialsIndex.ContainsKey(_count))
				{
					CanLvSet = true;
					break;
				}
			}
		}
		CanLevelUp.gameObject.SetActive(CanLvSet);
		// Repositioning after the badges are toggled lets the grid close the gaps left by hidden
		// ones.
		CharStateGrid.Reposition();

		int maxSkillCount = NetData.Instant.GetMaxCharSkillCount(Data);

		// Shows remaining uses and the maximum; with a maximum of 5 and 2 used, the format gets 3
		// and 5.
		CharSkill.text = string.Format(Localization.Get("22010077"), maxSkillCount - NetData.Instant.GetCharSkillUseCount(Data), maxSkillCount);
		
		CharName.text = Data.Name;

		// The top grade is 7, or 8 when the second transcendence is enabled; only a top-grade
		// character at MaxLvl shows MAX.
		if (!PAM.Instant.isEnableCharTrans2())
		{ 
			if (Data.charGrade == 7 && Data.charLevel == Data.MaxLvl)
			{
				CharLv.text = string.Format("Lv.{0}", "MAX");
			}
			else
			{
				CharLv.text = string.Format("Lv.{0}", Data.charLevel);
			}
		}
		else
		{
			if (Data.charGrade == 8 && Data.charLevel == Data.MaxLvl)
			{
				CharLv.text = string.Format("Lv.{0}", "MAX");
			}
			else
			{
				CharLv.text = string.Format("Lv.{0}", Data.charLevel);
			}
		}

		// 등급 수 세팅
		CharacterUtils.CharGradeStarSetting(GradeGrid.transform, Data.charGrade);

		// Grades 1 to 3, and any value not listed, fall to bg01.
		switch (Data.charGrade)
		{
			case 7:
			case 8:
				CharBG.spriteName = "card_buffer_bg04";
				break;
			case 6:
				CharBG.spriteName = "card_buffer_bg03";
				break;
			case 4:
			case 5:
				CharBG.spriteName = "card_buffer_bg02";
				break;
			default:
				CharBG.spriteName = "card_buffer_bg01";
				break;
		}
	}
}
