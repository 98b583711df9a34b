/*
 * Static helpers that turn a player's CharacterData into display strings, sprite names, textures
 * and numbers read from the game tables, and that decide what a character can do next. Most
 * per-character helpers first go through IsInvalidChar, which shows a debug popup and makes the
 * caller return an empty, zero or null result. Level and skill lookups index tables first by the
 * character table's LvlUp_ID and then by level, using the shared static charTable that each of
 * those calls overwrites. Textures are cached per evolution index, and the two material-list
 * methods hand back reused static lists. Sorting goes through CallbackCharSort, whose ordering is
 * picked by the static currCharSortType.
 */
using System.Collections.Generic;
using UnityEngine;
using LordeTec;

public static class CharacterUtils
{
	/// <summary>
	/// Textures keyed by evolution table index; entries are added on first load and nothing in this
	/// class removes them.
	/// </summary>
	private static Dictionary<int, Texture2D> cachedCharTexture;

	/// <summary>
	/// Reused result list for GetCharMaterialList, cleared on every call, so a caller holding the
	/// returned list sees it replaced by the next call.
	/// </summary>
	private static List<BS_MATERIAL> tableMaterialListTemp;

	/// <summary>
	/// Reused result list for GetCharMaterialDataList, with the same sharing rule as
	/// tableMaterialListTemp.
	/// </summary>
	private static List<MaterialData> tableMaterialDataListTemp;

	/// <summary>
	/// Picks the comparer CallbackCharSort uses; set through SetCharSortType and starts at Grade.
	/// </summary>
	public static CharSortType currCharSortType;

	/// <summary>
	/// Message from the latest IsInvalidChar run; an empty string means the character passed every
	/// check.
	/// </summary>
	private static string debugMessage;
	/// <summary>
	/// Scratch slot for the character table; the level and skill helpers assign it on each call, so
	/// its value only holds until the next such call.
	/// </summary>
	private static BS_CHAR charTable;

	/// <summary>
	/// Sort keys for CallbackCharSort; New orders by creation date, newest first.
	/// </summary>
	public enum CharSortType
	{
		Grade,
		Character,
		Level,
		New
	}

	static CharacterUtils()
	{
		cachedCharTexture = new Dictionary<int, Texture2D>();
		tableMaterialListTemp = null;
		tableMaterialDataListTemp = null;
		currCharSortType = CharSortType.Grade;
	}

	/// <summary>
	/// Checks in order null data, index below 1000, missing evolution table and missing character
	/// table, and records only the first failure. Returns true (invalid) after showing the popup,
	/// so callers can return their fallback right away.
	/// </summary>
	private static bool IsInvalidChar(CharacterData charData)
	{
		debugMessage = string.Empty;
		if (charData == null)
		{
			debugMessage = "캐릭터 데이터 null exception";
		}
		else if (charData.charIndex < 1000)
		{
			debugMessage = "캐릭터 Index 오류";
		}
		else if (TableUtil.CharEvolutionTable(charData) == null)
		{
			debugMessage = "캐릭터 EvolutionTable 오류";
		}
		else if (TableUtil.CharTable(charData.charIndex) == null)
		{
			debugMessage = "캐릭터 CharTable 오류";
		}
		if (!string.IsNullOrEmpty(debugMessage))
		{
			GeneralUtils.DebugPopup(debugMessage);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Same as the two-argument form with the equipped check enabled.
	/// </summary>
	public static CharState Check_CharState(CharacterData data)
	{
		return Check_CharState(data, false);
	}

	/// <summary>
	/// Order matters: equipped wins over every other state, then MAX, then LEVELUP, EVOLVE and
	/// TRANSCEND. With passEquip true the equipped-serial scan is skipped entirely.
	/// </summary>
	public static CharState Check_CharState(CharacterData data, bool passEquip)
	{
		if (!passEquip)
		{
			for (int i = 0; i < MonoSingleton<NetData>.Instant.AccountProfile.account.equippedcharSerial.Count; i++)
			{
				if (data.charSerial == MonoSingleton<NetData>.Instant.AccountProfile.account.equippedcharSerial[i])
				{
					return CharState.EQUIP;
				}
			}
		}
		// When this flag is on, MAX means grade 8 at level 80 exactly; when off, MAX means grade 7
		// at its MaxLvl.
		if (PAM.Instant.isEnableCharTrans2())
		{
			if (data.charGrade == 8 && data.charLevel == 80)
			{
				return CharState.MAX;
			}
		}
		else if (data.charGrade == 7 && data.charLevel == data.MaxLvl)
		{
			return CharState.MAX;
		}
		// Any character below its MaxLvl that is not MAX gets LEVELUP regardless of grade.
		if (data.charLevel < data.MaxLvl)
		{
			return CharState.LEVELUP;
		}
		if (data.charGrade < 6 && data.charLevel == data.MaxLvl)
		{
			return CharState.EVOLVE;
		}
		// With the flag on, grades 6 and 7 at max level can transcend, e.g. grade 7 at MaxLvl
		// gives TRANSCEND; with it off only grade 6 can. A grade 8 at max level that is not level
		// 80 falls through to NONE.
		if (PAM.Instant.isEnableCharTrans2())
		{
			if (data.charGrade >= 6 && data.charGrade < 8 && data.charLevel == data.MaxLvl)
			{
				return CharState.TRANSCEND;
			}
		}
		else if (data.charGrade == 6 && data.charLevel == data.MaxLvl)
		{
			return CharState.TRANSCEND;
		}
		return CharState.NONE;
	}

	/// <summary>
	/// Char_Name is a numeric id that is turned into a string and used as the Localization key.
	/// </summary>
	public static string CharacterName(this CharacterData charData)
	{
		if (IsInvalidChar(charData))
		{
			return string.Empty;
		}
		return Localization.Get(TableUtil.CharEvolutionTable(charData).Char_Name.ToString());
	}

	/// <summary>
	/// Any type other than the three known ones, NONE included, shows a popup and returns the same
	/// text as SEXY.
	/// </summary>
	public static string CharacterTypeString(this CharacterData charData)
	{
		switch (charData.CharacterType)
		{
		case global::CharacterType.SEXY:
			return Localization.Get("22010015");
		case global::CharacterType.CUTE:
			return Localization.Get("22010016");
		case global::CharacterType.PURE:
			return Localization.Get("22010017");
		default:
			GeneralUtils.DebugPopup("Character Type 값 에러");
			return Localization.Get("22010015");
		}
	}

	/// <summary>
	/// Values 1 and 3 through 8 map straight to a sprite name; any other value shows the popup and
	/// returns the grade 2 name.
	/// </summary>
	public static string CueRarenessSprite(int rarity)
	{
		switch (rarity)
		{
		case 1:
		case 3:
		case 4:
		case 5:
		case 6:
		case 7:
		case 8:
			return "cue_grade_text_" + rarity;
		default:
			GeneralUtils.DebugPopup("캐릭터 희귀도 값 에러");
			return "cue_grade_text_" + 2;
		}
	}

	/// <summary>
	/// Extension on the grade star container; every child needs a UISprite component.
	/// </summary>
	public static void SetCharGrade(this Transform transform, int grade)
	{
		if (transform == null)
		{
			GeneralUtils.DebugPopup("캐릭터 Grade Transform null exception");
			return;
		}
		switch (grade)
		{
		// Grades 8 and 7 paint every child with one special sprite instead of counting stars.
		case 8:
			for (int j = 0; j < transform.childCount; j++)
			{
				transform.GetChild(j).GetComponent<UISprite>().spriteName = "cue_grade_on4";
			}
			break;
		case 7:
			for (int k = 0; k < transform.childCount; k++)
			{
				transform.GetChild(k).GetComponent<UISprite>().spriteName = "cue_grade_on2";
			}
			break;
		// Lower grades light the first grade children and dim the rest, e.g. grade 3 over five
		// children lights indices 0 to 2 and dims 3 and 4.
		default:
			for (int i = 0; i < transform.childCount; i++)
			{
				if (i < grade)
				{
					transform.GetChild(i).GetComponent<UISprite>().spriteName = "cue_grade_on";
				}
				else
				{
					transform.GetChild(i).GetComponent<UISprite>().spriteName = "cue_grade_off";
				}
			}
			break;
		}
	}

	public static string CharacterTypeSprite(this CharacterData charData)
	{
		switch (charData.CharacterType)
		{
		case global::CharacterType.NONE:
			GeneralUtils.DebugPopup("캐릭터 Type 값 0");
			return string.Empty;
		case global::CharacterType.SEXY:
			return "icon_sexy";
		case global::CharacterType.CUTE:
			return "icon_cute";
		case global::CharacterType.PURE:
			return "icon_pure";
		default:
			GeneralUtils.DebugPopup("캐릭터 Type 값 에러");
			return "icon_sexy";
		}
	}

	/// <summary>
	/// index picks the sprite: 0 card image, 1 speciality icon, 2 name sprite, 3 card background, 4
	/// card frame. Invalid data or any other index returns null.
	/// </summary>
	public static string SetCharSprite(this CharacterData charData, int index)
	{
		if (IsInvalidChar(charData))
		{
			return null;
		}
		switch (index)
		{
		case 0:
			return TableUtil.CharEvolutionTable(charData).CrarSpriteByEvolutionTable();
		case 1:
			return CrarTypeSpriteByEvolutionTable(TableUtil.CharEvolutionTable(charData));
		case 2:
			return TableUtil.CharEvolutionTable(charData).CharNameSpriteByIndex();
		case 3:
			return charData.CharCardBGSpriteByGrade();
		case 4:
			return charData.CharCardFrameSpriteByGrade();
		default:
			return null;
		}
	}

	/// <summary>
	/// Looks the evolution row up again by its own index and returns its Card_Image; a null row
	/// shows a popup and returns "mascot_bunny".
	/// </summary>
	public static string CrarSpriteByEvolutionTable(this BS_CHAR_EVOLUTION BS_CHAR_EVOLUTION)
	{
		if (BS_CHAR_EVOLUTION == null)
		{
			GeneralUtils.DebugPopup("캐릭터 CrarSpriteByEvolutionTable - EvolutionTable 에러");
			return "mascot_bunny";
		}
		int index = BS_CHAR_EVOLUTION.index;
		return TableUtil.CharEvolutionTable(index).Card_Image;
	}

	/// <summary>
	/// No null guard here; the evolution table lookup for this index has to succeed.
	/// </summary>
	public static string CrarTypeSpriteByEvolutionTable(int evotableIndex)
	{
		int index = evotableIndex;
		return TableUtil.CharEvolutionTable(index).Speciality_Icon;
	}

	public static string CrarTypeSpriteByEvolutionTable(BS_CHAR_EVOLUTION BS_CHAR_EVOLUTION)
	{
		if (BS_CHAR_EVOLUTION == null)
		{
			GeneralUtils.DebugPopup("캐릭터 CrarTypeSpriteByEvolutionTable - EvolutionTable 에러");
			return "icon_sexy";
		}
		int index = BS_CHAR_EVOLUTION.index;
		return CrarTypeSpriteByEvolutionTable(index);
	}

	/// <summary>
	/// Derives the name sprite from the card image by swapping the "mascot_" prefix, e.g. a null
	/// row yields "mascot_bunny" and so "cardname_bunny".
	/// </summary>
	public static string CharNameSpriteByIndex(this BS_CHAR_EVOLUTION BS_CHAR_EVOLUTION)
	{
		return BS_CHAR_EVOLUTION.CrarSpriteByEvolutionTable().Replace("mascot_", "cardname_");
	}

	/// <summary>
	/// Grades 4 and 5 share background 2, grade 6 uses 3, grades 7 and 8 share 4, and every other
	/// grade or null data uses 1.
	/// </summary>
	public static string CharCardBGSpriteByGrade(this CharacterData charData)
	{
		if (charData == null)
		{
			return "cardbg_1";
		}
		switch (charData.charGrade)
		{
		default:
			return "cardbg_1";
		case 4:
		case 5:
			return "cardbg_2";
		case 6:
			return "cardbg_3";
		case 7:
		case 8:
			return "cardbg_4";
		}
	}

	/// <summary>
	/// Same grade bands as CharCardBGSpriteByGrade, applied to frame sprites.
	/// </summary>
	public static string CharCardFrameSpriteByGrade(this CharacterData charData)
	{
		if (charData == null)
		{
			return "cardframe_1";
		}
		switch (charData.charGrade)
		{
		default:
			return "cardframe_1";
		case 4:
		case 5:
			return "cardframe_2";
		case 6:
			return "cardframe_3";
		case 7:
		case 8:
			return "cardframe_4";
		}
	}

	/// <summary>
	/// Linear scan of the whole material table for the first row matching both type and grade;
	/// "icon_flower1" is returned when none matches.
	/// </summary>
	public static string CharMaterialSpriteByType(int charType, int grade)
	{
		List<BS_MATERIAL> list = MonoSingleton<Document>.Instant.Table.FindList<BS_MATERIAL>();
		foreach (BS_MATERIAL item in list)
		{
			if (item.Material_Type == charType && item.Grade == grade)
			{
				return item.Icon_Name;
			}
		}
		return "icon_flower1";
	}

	/// <summary>
	/// Same scan as CharMaterialSpriteByType but returns the row index, or 2100 when no row
	/// matches.
	/// </summary>
	public static int CharUseMaterialIndex(CharacterType charType, int grade)
	{
		List<BS_MATERIAL> list = MonoSingleton<Document>.Instant.Table.FindList<BS_MATERIAL>();
		foreach (BS_MATERIAL item in list)
		{
			if (item.Material_Type == (int)charType && item.Grade == grade)
			{
				return item.index;
			}
		}
		return 2100;
	}

	public static string CharMaterialSpriteByType(CharacterData charData, int rareness)
	{
		if (charData == null)
		{
			GeneralUtils.DebugPopup("캐릭터 Data null - defult 값으로 출력");
			return "icon_flower1";
		}
		return CharMaterialSpriteByType(charData.charType, rareness);
	}

	/// <summary>
	/// Per-star variant: Index is the star position, and stars below CharGrade are lit for grades
	/// other than 7 and 8.
	/// </summary>
	public static string CharGradeStarSetting(int Index, int CharGrade)
	{
		switch (CharGrade)
		{
		case 8:
			return "cue_grade_on3";
		case 7:
			return "cue_grade_on2";
		default:
			return (Index < CharGrade) ? "cue_grade_on" : "cue_grade_off";
		}
	}

	/// <summary>
	/// Same painting rules as SetCharGrade but without the null check on GridTrans.
	/// </summary>
	public static void CharGradeStarSetting(Transform GridTrans, int CharGrade)
	{
		switch (CharGrade)
		{
		case 8:
			for (int j = 0; j < GridTrans.childCount; j++)
			{
				GridTrans.GetChild(j).GetComponent<UISprite>().spriteName = "cue_grade_on4";
			}
			break;
		case 7:
			for (int k = 0; k < GridTrans.childCount; k++)
			{
				GridTrans.GetChild(k).GetComponent<UISprite>().spriteName = "cue_grade_on2";
			}
			break;
		default:
			for (int i = 0; i < GridTrans.childCount; i++)
			{
				if (i < CharGrade)
				{
					GridTrans.GetChild(i).GetComponent<UISprite>().spriteName = "cue_grade_on";
				}
				else
				{
					GridTrans.GetChild(i).GetComponent<UISprite>().spriteName = "cue_grade_off";
				}
			}
			break;
		}
	}

	public static Texture2D CharTexture(this CharacterData charData)
	{
		if (IsInvalidChar(charData))
		{
			return null;
		}
		return TableUtil.CharEvolutionTable(charData).CharTextureByEvolutionTable();
	}

	/// <summary>
	/// The first call for an evolution index loads "GUI/UI_Table/UI_Cue/&lt;Card_Image&gt;.png" and
	/// stores whatever the load returns, so later calls for that index skip loading.
	/// </summary>
	public static Texture2D CharTextureByEvolutionTable(this BS_CHAR_EVOLUTION BS_CHAR_EVOLUTION)
	{
		if (BS_CHAR_EVOLUTION == null)
		{
			GeneralUtils.DebugPopup("큐 EvolutionTable 에러");
			return null;
		}
		int index = BS_CHAR_EVOLUTION.index;
		if (cachedCharTexture.ContainsKey(index))
		{
			return cachedCharTexture[index];
		}
		Texture2D texture2D = (Texture2D)(Object)ScriptSingleton<AssetFiles>.Instant.LoadAsset("GUI/UI_Table/UI_Cue/" + BS_CHAR_EVOLUTION.Card_Image + ".png");
		cachedCharTexture.Add(index, texture2D);
		return texture2D;
	}

	/// <summary>
	/// Sums every level entry with key up to targetLevel, so dictionary order does not matter; e.g.
	/// entries 1:100, 2:200, 3:300 with targetLevel 2 give 300.
	/// </summary>
	public static int GetAccLvlExp(this CharacterData charData, int targetLevel)
	{
		int num = 0;
		if (IsInvalidChar(charData))
		{
			return 0;
		}
		charTable = TableUtil.CharTable(charData.charIndex);
		foreach (KeyValuePair<int, int> item in TableUtil.charLvlExp[charTable.LvlUp_ID])
		{
			if (item.Key <= targetLevel)
			{
				num += item.Value;
			}
		}
		return num;
	}

	/// <summary>
	/// Returns the experience listed for the current level, which is what is needed to leave it; at
	/// MaxLvl it returns 0.
	/// </summary>
	public static int GetNextLvlExp(this CharacterData charData)
	{
		if (IsInvalidChar(charData))
		{
			return 0;
		}
		charTable = TableUtil.CharTable(charData.charIndex);
		if (charData.charLevel == charData.MaxLvl)
		{
			return 0;
		}
		return TableUtil.charLvlExp[charTable.LvlUp_ID][charData.charLevel];
	}

	/// <summary>
	/// Looks up the row additonalLvl levels ahead; only an exact hit on MaxLvl returns 0.
	/// </summary>
	public static int GetNextLvlExp(this CharacterData charData, int additonalLvl)
	{
		if (IsInvalidChar(charData))
		{
			return 0;
		}
		charTable = TableUtil.CharTable(charData.charIndex);
		if (charData.charLevel + additonalLvl == charData.MaxLvl)
		{
			return 0;
		}
		return TableUtil.charLvlExp[charTable.LvlUp_ID][charData.charLevel + additonalLvl];
	}

	/// <summary>
	/// Remaining exp at the current level plus every full level up to MaxLvl - 1. E.g. level 8,
	/// MaxLvl 10, table 8:100 and 9:150, charExp 40 gives (100 - 40) + 150 = 210.
	/// </summary>
	public static int GetRemainingMaxLvlExp(this CharacterData charData)
	{
		if (IsInvalidChar(charData))
		{
			return 0;
		}
		charTable = TableUtil.CharTable(charData.charIndex);
		if (charData.charLevel == charData.MaxLvl)
		{
			return 0;
		}
		int num = GetNextLvlExp(charData) - (int)charData.charExp;
		// Stops before MaxLvl because reaching MaxLvl only needs the entries of the levels below
		// it.
		for (int i = charData.charLevel + 1; i < charData.MaxLvl; i++)
		{
			num += TableUtil.charLvlExp[charTable.LvlUp_ID][i];
		}
		return num;
	}

	/// <summary>
	/// Each skill row at the current level holds [0] skill index, [1] rate, [2] value and [3] gauge
	/// in hundredths. Info formats the description by skill: 101 shows both rate and value divided
	/// by ten and rounded up, rate with "%"; above 107 only the raw value; otherwise rate with "%"
	/// plus raw value. E.g. rate 155 shows "16%", gauge 250 gives 2.5.
	/// </summary>
	public static CharSkill GetCharActiveSkill(this CharacterData charData)
	{
		if (IsInvalidChar(charData))
		{
			return null;
		}
		charTable = TableUtil.CharTable(charData.charIndex);
		return new CharSkill
		{
			Index = TableUtil.CharLvlActiveSkill[charTable.LvlUp_ID][charData.charLevel][0],
			Rate = TableUtil.CharLvlActiveSkill[charTable.LvlUp_ID][charData.charLevel][1],
			Value = TableUtil.CharLvlActiveSkill[charTable.LvlUp_ID][charData.charLevel][2],
			Name = TableUtil.CharSkillTable(TableUtil.CharLvlActiveSkill[charTable.LvlUp_ID][charData.charLevel][0]).SkillName,
			Desc = TableUtil.CharSkillTable(TableUtil.CharLvlActiveSkill[charTable.LvlUp_ID][charData.charLevel][0]).SkillDescription,
			Info = ((TableUtil.CharLvlActiveSkill[charTable.LvlUp_ID][charData.charLevel][0] == 101) ? string.Format(TableUtil.CharSkillTable(TableUtil.CharLvlActiveSkill[charTable.LvlUp_ID][charData.charLevel][0]).SkillDescription, Mathf.CeilToInt((float)TableUtil.CharLvlActiveSkill[charTable.LvlUp_ID][charData.charLevel][1] * 0.1f).ToString() + "%", Mathf.CeilToInt((float)TableUtil.CharLvlActiveSkill[charTable.LvlUp_ID][charData.charLevel][2] * 0.1f).ToString()) : ((TableUtil.CharLvlActiveSkill[charTable.LvlUp_ID][charData.charLevel][0] > 107) ? string.Format(TableUtil.CharSkillTable(TableUtil.CharLvlActiveSkill[charTable.LvlUp_ID][charData.charLevel][0]).SkillDescription, TableUtil.CharLvlActiveSkill[charTable.LvlUp_ID][charData.charLevel][2]) : string.Format(TableUtil.CharSkillTable(TableUtil.CharLvlActiveSkill[charTable.LvlUp_ID][charData.charLevel][0]).SkillDescription, Mathf.CeilToInt((float)TableUtil.CharLvlActiveSkill[charTable.LvlUp_ID][charData.charLevel][1] * 0.1f).ToString() + "%", TableUtil.CharLvlActiveSkill[charTable.LvlUp_ID][charData.charLevel][2]))),
			GaugeValue = (float)TableUtil.CharLvlActiveSkill[charTable.LvlUp_ID][charData.charLevel][3] * 0.01f
		};
	}

	/// <summary>
	/// Same row layout and Info formatting as GetCharActiveSkill, read from the passive skill
	/// table.
	/// </summary>
	public static CharSkill GetCharPassiveSkill(this CharacterData charData)
	{
		if (IsInvalidChar(charData))
		{
			return null;
		}
		charTable = TableUtil.CharTable(charData.charIndex);
		return new CharSkill
		{
			Index = TableUtil.CharLvlPassiveSkill[charTable.LvlUp_ID][charData.charLevel][0],
			Rate = TableUtil.CharLvlPassiveSkill[charTable.LvlUp_ID][charData.charLevel][1],
			Value = TableUtil.CharLvlPassiveSkill[charTable.LvlUp_ID][charData.charLevel][2],
			Name = TableUtil.CharSkillTable(TableUtil.CharLvlPassiveSkill[charTable.LvlUp_ID][charData.charLevel][0]).SkillName,
			Desc = TableUtil.CharSkillTable(TableUtil.CharLvlPassiveSkill[charTable.LvlUp_ID][charData.charLevel][0]).SkillDescription,
			Info = ((TableUtil.CharLvlPassiveSkill[charTable.LvlUp_ID][charData.charLevel][0] == 101) ? string.Format(TableUtil.CharSkillTable(TableUtil.CharLvlPassiveSkill[charTable.LvlUp_ID][charData.charLevel][0]).SkillDescription, Mathf.CeilToInt((float)TableUtil.CharLvlPassiveSkill[charTable.LvlUp_ID][charData.charLevel][1] * 0.1f).ToString() + "%", Mathf.CeilToInt((float)TableUtil.CharLvlPassiveSkill[charTable.LvlUp_ID][charData.charLevel][2] * 0.1f).ToString()) : ((TableUtil.CharLvlPassiveSkill[charTable.LvlUp_ID][charData.charLevel][0] > 107) ? string.Format(TableUtil.CharSkillTable(TableUtil.CharLvlPassiveSkill[charTable.LvlUp_ID][charData.charLevel][0]).SkillDescription, TableUtil.CharLvlPassiveSkill[charTable.LvlUp_ID][charData.charLevel][2]) : string.Format(TableUtil.CharSkillTable(TableUtil.CharLvlPassiveSkill[charTable.LvlUp_ID][charData.charLevel][0]).SkillDescription, Mathf.CeilToInt((float)TableUtil.CharLvlPassiveSkill[charTable.LvlUp_ID][charData.charLevel][1] * 0.1f).ToString() + "%", TableUtil.CharLvlPassiveSkill[charTable.LvlUp_ID][charData.charLevel][2]))),
			GaugeValue = (float)TableUtil.CharLvlPassiveSkill[charTable.LvlUp_ID][charData.charLevel][3] * 0.01f
		};
	}

	/// <summary>
	/// Builds the same description text as the Info field of the skill getters, for any level:
	/// targetLevel 0 or below means the current level.
	/// </summary>
	public static string GetCharSkillInfo(this CharacterData charData, int targetLevel, bool isActive, bool isAdd)
	{
		if (IsInvalidChar(charData))
		{
			return string.Empty;
		}
		int num = 0;
		int num2 = 0;
		int num3 = 0;
		int num4 = (targetLevel > 0) ? targetLevel : charData.charLevel;
		string desc = string.Empty;
		charTable = TableUtil.CharTable(charData.charIndex);
		if (isActive)
		{
			num = TableUtil.CharLvlActiveSkill[charTable.LvlUp_ID][num4][0];
			num2 = TableUtil.CharLvlActiveSkill[charTable.LvlUp_ID][num4][1];
			num3 = TableUtil.CharLvlActiveSkill[charTable.LvlUp_ID][num4][2];
			desc = TableUtil.CharSkillTable(num).SkillDescription;
		}
		else
		{
			num = TableUtil.CharLvlPassiveSkill[charTable.LvlUp_ID][num4][0];
			num2 = TableUtil.CharLvlPassiveSkill[charTable.LvlUp_ID][num4][1];
			num3 = TableUtil.CharLvlPassiveSkill[charTable.LvlUp_ID][num4][2];
			desc = TableUtil.CharSkillTable(num).SkillDescription;
		}
		string arg;
		string arg2;
		// isAdd wraps each number in NGUI colour tags; skill 101 scales the value down by ten,
		// rounded up, and others show it raw.
		if (isAdd)
		{
			arg = "[6CFF07FF]" + Mathf.CeilToInt((float)num2 * 0.1f) + "%[-]";
			arg2 = ((num == 101) ? ("[6CFF07FF]" + Mathf.CeilToInt((float)num3 * 0.1f) + "[-]") : ("[6CFF07FF]" + num3 + "[-]"));
		}
		else
		{
			arg = Mathf.CeilToInt((float)num2 * 0.1f) + "%";
			arg2 = ((num == 101) ? Mathf.CeilToInt((float)num3 * 0.1f).ToString() : num3.ToString());
		}
		// Skills above 107 use a one-argument description, so only the value is passed.
		string result = (num > 107) ? string.Format(desc, arg2) : string.Format(desc, arg, arg2);
		return result;
	}

	/// <summary>
	/// Returns the row's gauge column as a fraction, e.g. 150 becomes 1.5; targetLevel 0 or below
	/// means the current level.
	/// </summary>
	public static float GetCharSkillGauge(this CharacterData charData, int targetLevel, bool isActive)
	{
		if (IsInvalidChar(charData))
		{
			return 0f;
		}
		float num = 0f;
		int num2 = (targetLevel > 0) ? targetLevel : charData.charLevel;
		charTable = TableUtil.CharTable(charData.charIndex);
		num = ((!isActive) ? ((float)TableUtil.CharLvlPassiveSkill[charTable.LvlUp_ID][num2][3] * 0.01f) : ((float)TableUtil.CharLvlActiveSkill[charTable.LvlUp_ID][num2][3] * 0.01f));
		return num;
	}

	/// <summary>
	/// Collects table rows for owned materials with a count above zero that match the character's
	/// type and have grade 1 to 3.
	/// </summary>
	public static List<BS_MATERIAL> GetCharMaterialList(CharacterData charData)
	{
		if (tableMaterialListTemp == null)
		{
			tableMaterialListTemp = new List<BS_MATERIAL>();
		}
		tableMaterialListTemp.Clear();
		foreach (MaterialData value in InventoryModel.MyMaterialsSerial.Values)
		{
			// Each entry is looked up again by its Serial, so the dictionary is expected to be
			// keyed by serial.
			if (InventoryModel.MyMaterialsSerial[value.Serial].Count > 0 && TableUtil.materialTable(value.Index) != null)
			{
				BS_MATERIAL bS_MATERIAL = TableUtil.materialTable(value.Index);
				if (charData.charType == bS_MATERIAL.Material_Type && bS_MATERIAL.Grade != 0 && bS_MATERIAL.Grade <= 3)
				{
					tableMaterialListTemp.Add(bS_MATERIAL);
				}
			}
		}
		return tableMaterialListTemp;
	}

	/// <summary>
	/// Walks the same dictionary with the same filter as GetCharMaterialList, so item i here and
	/// row i there describe the same material; isCharLevelUpPossible relies on that pairing.
	/// </summary>
	public static List<MaterialData> GetCharMaterialDataList(CharacterData charData)
	{
		if (tableMaterialDataListTemp == null)
		{
			tableMaterialDataListTemp = new List<MaterialData>();
		}
		tableMaterialDataListTemp.Clear();
		foreach (MaterialData value in InventoryModel.MyMaterialsSerial.Values)
		{
			if (InventoryModel.MyMaterialsSerial[value.Serial].Count > 0 && TableUtil.materialTable(value.Index) != null)
			{
				BS_MATERIAL bS_MATERIAL = TableUtil.materialTable(value.Index);
				if (charData.charType == bS_MATERIAL.Material_Type && bS_MATERIAL.Grade != 0 && bS_MATERIAL.Grade <= 3)
				{
					tableMaterialDataListTemp.Add(value);
				}
			}
		}
		return tableMaterialDataListTemp;
	}

	/// <summary>
	/// Only slots 0 to 2 are checked. The equipped character must resolve to data and a level-up
	/// table and have type-matching materials.
	/// </summary>
	public static bool isCharLevelUpPossible(int equipSlotId)
	{
		if (equipSlotId >= 3)
		{
			return false;
		}
		ProfileAccount account = MonoSingleton<NetData>.Instant.AccountProfile.account;
		if (account.equippedcharSerial == null)
		{
			return false;
		}
		Dictionary<long, CharacterData> myCharacterData = MonoSingleton<NetData>.Instant.MyCharacterData;
		if (!myCharacterData.ContainsKey(account.equippedcharSerial[equipSlotId]))
		{
			return false;
		}
		CharacterData charData = myCharacterData[account.equippedcharSerial[equipSlotId]];
		if (charData == null)
		{
			return false;
		}
		BS_CHAR_LVLUP bS_CHAR_LVLUP = TableUtil.CharLevelUpTable(charData);
		if (bS_CHAR_LVLUP == null)
		{
			return false;
		}
		List<BS_MATERIAL> charMaterialList = GetCharMaterialList(charData);
		List<MaterialData> charMaterialDataList = GetCharMaterialDataList(charData);
		if (charMaterialList == null || charMaterialList.Count == 0)
		{
			return false;
		}
		int num = 0;
		if (charMaterialList.Count != charMaterialDataList.Count)
		{
			return false;
		}
		// Total exp on hand is Param1 times count per material, e.g. 100×3 + 500×1 = 800 against
		// MaxExp 1000 minus charExp 300 = 700 needed, which passes.
		for (int i = 0; i < charMaterialList.Count; i++)
		{
			num += charMaterialList[i].Param1 * charMaterialDataList[i].Count;
		}
		int num2 = charData.MaxExp - (int)charData.charExp;
		if (num < num2)
		{
			return false;
		}
		// Grade 6 and above is refused even when enough material exp is available.
		if (charData.charGrade >= 6)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// True only for an equipped character in slots 0 to 2 that has reached MaxLvl and is below
	/// grade 6, the same grade limit Check_CharState uses for EVOLVE.
	/// </summary>
	public static bool isCharEvolutionPossible(int equipSlotId)
	{
		if (equipSlotId >= 3)
		{
			return false;
		}
		ProfileAccount account = MonoSingleton<NetData>.Instant.AccountProfile.account;
		if (account.equippedcharSerial == null)
		{
			return false;
		}
		Dictionary<long, CharacterData> myCharacterData = MonoSingleton<NetData>.Instant.MyCharacterData;
		if (!myCharacterData.ContainsKey(account.equippedcharSerial[equipSlotId]))
		{
			return false;
		}
		CharacterData charData = myCharacterData[account.equippedcharSerial[equipSlotId]];
		if (charData == null)
		{
			return false;
		}
		if (charData.charLevel >= charData.MaxLvl && charData.charGrade < 6)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Caches the character, evolution, level-up and both skill table rows on the data; the
	/// level-up row must resolve because its two skill indices are read next.
	/// </summary>
	public static void AssignCharTable(CharacterData charData)
	{
		if (charData != null)
		{
			charData.tableChar = TableUtil.CharacterTable(charData);
			charData.tableEvolution = TableUtil.CharEvolutionTable(charData);
			charData.tableLvlUp = TableUtil.CharLevelUpTable(charData);
			charData.tableActiveSkill = TableUtil.CharSkillTable(charData.tableLvlUp.Skill_Index);
			charData.tablePassiveSkill = TableUtil.CharSkillTable(charData.tableLvlUp.Passive_Skill_Index);
		}
	}

	public static void SetCharSortType(CharSortType type)
	{
		currCharSortType = type;
	}

	/// <summary>
	/// Comparison for List.Sort: grade, level, rareness and type descending, then serial ascending.
	/// Because serials break every tie, 0 is returned only for the same serial.
	/// </summary>
	private static int CallbackCharGradeSort(CharacterData charData1, CharacterData charData2)
	{
		if (charData1.charGrade > charData2.charGrade)
		{
			return -1;
		}
		if (charData1.charGrade < charData2.charGrade)
		{
			return 1;
		}
		if (charData1.charLevel > charData2.charLevel)
		{
			return -1;
		}
		if (charData1.charLevel < charData2.charLevel)
		{
			return 1;
		}
		if (charData1.Rareness > charData2.Rareness)
		{
			return -1;
		}
		if (charData1.Rareness < charData2.Rareness)
		{
			return 1;
		}
		if (charData1.charType > charData2.charType)
		{
			return -1;
		}
		if (charData1.charType < charData2.charType)
		{
			return 1;
		}
		if (charData1.charSerial < charData2.charSerial)
		{
			return -1;
		}
		if (charData1.charSerial > charData2.charSerial)
		{
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// Character index descending first, then grade and level descending, serial ascending last.
	/// </summary>
	private static int CallbackCharIndexSort(CharacterData charData1, CharacterData charData2)
	{
		if (charData1.charIndex > charData2.charIndex)
		{
			return -1;
		}
		if (charData1.charIndex < charData2.charIndex)
		{
			return 1;
		}
		if (charData1.charGrade > charData2.charGrade)
		{
			return -1;
		}
		if (charData1.charGrade < charData2.charGrade)
		{
			return 1;
		}
		if (charData1.charLevel > charData2.charLevel)
		{
			return -1;
		}
		if (charData1.charLevel < charData2.charLevel)
		{
			return 1;
		}
		if (charData1.charSerial < charData2.charSerial)
		{
			return -1;
		}
		if (charData1.charSerial > charData2.charSerial)
		{
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// Level first, then grade, rareness and type, all descending, with serial ascending as the
	/// final tie-break.
	/// </summary>
	private static int CallbackCharLevelSort(CharacterData charData1, CharacterData charData2)
	{
		if (charData1.charLevel > charData2.charLevel)
		{
			return -1;
		}
		if (charData1.charLevel < charData2.charLevel)
		{
			return 1;
		}
		if (charData1.charGrade > charData2.charGrade)
		{
			return -1;
		}
		if (charData1.charGrade < charData2.charGrade)
		{
			return 1;
		}
		if (charData1.Rareness > charData2.Rareness)
		{
			return -1;
		}
		if (charData1.Rareness < charData2.Rareness)
		{
			return 1;
		}
		if (charData1.charType > charData2.charType)
		{
			return -1;
		}
		if (charData1.charType < charData2.charType)
		{
			return 1;
		}
		if (charData1.charSerial < charData2.charSerial)
		{
			return -1;
		}
		if (charData1.charSerial > charData2.charSerial)
		{
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// Newest createDate first, then grade, rareness, level and type descending, serial ascending
	/// last.
	/// </summary>
	private static int CallbackCharTimeSort(CharacterData charData1, CharacterData charData2)
	{
		if (charData1.createDate > charData2.createDate)
		{
			return -1;
		}
		if (charData1.createDate < charData2.createDate)
		{
			return 1;
		}
		if (charData1.charGrade > charData2.charGrade)
		{
			return -1;
		}
		if (charData1.charGrade < charData2.charGrade)
		{
			return 1;
		}
		if (charData1.Rareness > charData2.Rareness)
		{
			return -1;
		}
		if (charData1.Rareness < charData2.Rareness)
		{
			return 1;
		}
		if (charData1.charLevel > charData2.charLevel)
		{
			return -1;
		}
		if (charData1.charLevel < charData2.charLevel)
		{
			return 1;
		}
		if (charData1.charType > charData2.charType)
		{
			return -1;
		}
		if (charData1.charType < charData2.charType)
		{
			return 1;
		}
		if (charData1.charSerial < charData2.charSerial)
		{
			return -1;
		}
		if (charData1.charSerial > charData2.charSerial)
		{
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// Fills table references on either character lacking them before comparing, so sorting a list
	/// also populates those caches.
	/// </summary>
	public static int CallbackCharSort(CharacterData charData1, CharacterData charData2)
	{
		if (charData1.tableChar == null)
		{
			AssignCharTable(charData1);
		}
		if (charData2.tableChar == null)
		{
			AssignCharTable(charData2);
		}
		if (currCharSortType == CharSortType.Grade)
		{
			return CallbackCharGradeSort(charData1, charData2);
		}
		if (currCharSortType == CharSortType.Character)
		{
			return CallbackCharIndexSort(charData1, charData2);
		}
		if (currCharSortType == CharSortType.Level)
		{
			return CallbackCharLevelSort(charData1, charData2);
		}
		// Any sort type other than the three checked above, including New, falls through to the
		// creation-date order.
		return CallbackCharTimeSort(charData1, charData2);
	}

	/// <summary>
	/// Invalid source shows the popup and returns null. The table references set by AssignCharTable
	/// are not among the copied members.
	/// </summary>
	public static CharacterData Clone(this CharacterData source)
	{
		if (IsInvalidChar(source))
		{
			return null;
		}
		return new CharacterData
		{
			charSerial = source.charSerial,
			charIndex = source.charIndex,
			charGrade = source.charGrade,
			charLevel = source.charLevel,
			charExp = source.charExp,
			createDate = source.createDate,
			charType = source.charType,
			CharacterType = source.CharacterType,
			Name = source.Name,
			Introduction = source.Introduction,
			ActiveSkill = source.ActiveSkill,
			PassiveSkill = source.PassiveSkill,
			Rareness = source.Rareness,
			MaxLvl = source.MaxLvl,
			MaxExp = source.MaxExp,
			Owned = source.Owned,
			isFocusStatus = source.isFocusStatus,
			isMaterialStatus = source.isMaterialStatus,
			isEquip = source.isEquip
		};
	}
}
