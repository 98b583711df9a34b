/*
 * Holds the player's characters for the UI. CharacterModel keeps a reference to the network
 * layer's dictionary of owned characters, keyed by serial. It also keeps a flat list of that
 * dictionary's values, which list views index into. The list is rebuilt on construction, in
 * SetcurrDatatoList, and in RenewcharData when ReferenceManager.CharListLoad fires, so dictionary
 * changes reach the list only after one of these runs. The static helpers build display-only
 * CharacterData from the character table, fill the grade-based level fields and ask
 * IsOwnedCharacter whether any grade of that character is owned.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LordeTec;

// MyChar_Table
public sealed class MyCharData
{
	public int CharTableIndex;
	// MyCharListIndex = CharTableIndex + (grade * 10000)
	public int MyCharListIndex;
}

// MyChar Client Data
public sealed class CharacterData
{
	public long charSerial;
	public int charIndex;	// Character Number
	public int charGrade;	// Character Grade
	public int charLevel;	// Character Level
	public long charExp;	// Character Exp
	public long createDate;	// Create Date
	public string charSpriteName;	// Sprite Name (UI Element)
	public int charType;	// Character Type

	public CharacterType CharacterType;
	public string Name;
	public string Introduction;
	public CharSkill ActiveSkill;
	public CharSkill PassiveSkill;
	public int Rareness;
	public int MaxLvl;
	public int MaxExp;
	public bool Owned;
	public bool isFocusStatus;
	public bool isMaterialStatus;
	public bool isEquip;

	public BS_CHAR tableChar;
	public BS_CHAR_EVOLUTION tableEvolution;
	public BS_CHAR_LVLUP tableLvlUp;
	public BS_CHAR_SKILL tableActiveSkill;
	public BS_CHAR_SKILL tablePassiveSkill;
}

public class CharSkill
{
	public string Name;
	public string Info;
	public string Desc;
	public int Index;
	public int Rate;
	public int Value;
	public float GaugeValue;	// 게이지 표시에 사용하는 값
}

// MyChar_Item_Table
public sealed class CharacterItemData
{
	public int CharSerial;	// 캐릭터 테이블 인덱스
	public int CharIndex;
	public int currAmount;	// 현재 개수
	public int CompleatAmount;	// 달성 개수
	public int MaxLvl;	// 완료 갯수
}

#region Character Model
public class CharacterModel
{
	public ProfileAccount ProfileAccount;
	// 나의 캐릭터 리스트 딕셔너리
	public Dictionary<long, CharacterData> myCharacterData = new Dictionary<long, CharacterData>();

	/// <summary>
	/// Snapshot of the dictionary values in enumeration order. Other views search it by serial or
	/// read it by position, so it is stale until one of the refresh methods runs.
	/// </summary>
	public List<CharacterData> currMyCharacterData = new List<CharacterData>();

	public CharacterModel()
	{
		ReferenceManager.CharListLoad += RenewcharData;
		
		this.ProfileAccount = NetData.Instant.AccountProfile.account;
		myCharacterData = NetData.Instant.MyCharacterData;
		currMyCharacterData.Clear();
		foreach (CharacterData tcarr in myCharacterData.Values)
		{
			currMyCharacterData.Add(tcarr);
		}
	}

	public void SetcurrDatatoList()
	{
		currMyCharacterData.Clear();
		foreach (CharacterData tcarr in myCharacterData.Values)
		{
			currMyCharacterData.Add(tcarr);
		}
	}

	public static CharacterData CreateLibraryCharacterData(int index, int grade)
	{
		// Looks up the table row by index, then builds the card with the table overload.
		return CreateLibraryCharacterData(TableUtil.CharTable(index), grade);
	}

	public static CharacterData CreateLibraryCharacterData(BS_CHAR charTable, int grade)
	{
		CharacterData data = new CharacterData();
		
		data.charIndex = charTable.index;
		data.charGrade = grade;
		data.Rareness = charTable.Rareness;
		// Level and cap are both grade * 10, so grade 3 gives level 30 of 30 and the library card
		// shows a fully levelled character. charIndex and charGrade are set first because the
		// CharacterUtils and TableUtil calls below read them from data.
		data.charLevel = data.charGrade * 10;
		data.MaxLvl = data.charGrade * 10;	
		data.charSpriteName = CharacterUtils.CharCardBGSpriteByGrade(data);
		data.CharacterType = (CharacterType)charTable.Speciality_ID;
		data.Name = CharacterUtils.CharacterName(data);
		data.Introduction = TableUtil.CharEvolutionTable(data).Desc_Name;
		data.ActiveSkill = CharacterUtils.GetCharActiveSkill(data);
		data.PassiveSkill = CharacterUtils.GetCharPassiveSkill(data);
		data.Owned = IsOwnedCharacter(data);

		return data;
	}

	/// <summary>
	/// Owned if the set of owned index-grade keys holds charIndex + grade * 10000 for any grade 1
	/// to 6; for charIndex 1234 the keys tried are 11234 through 61234. The result is also written
	/// into charData.Owned, which ends false when no grade matches.
	/// </summary>
	public static bool IsOwnedCharacter(CharacterData charData)
	{
		for (int grade = 1; grade <= 6; ++grade)
		{
			charData.Owned = NetData.Instant.MyCharIndexGradeSet.Contains(charData.charIndex + grade * 10000);
			if (charData.Owned)
			{
				return true;
			}
		}

		return false;
	}

	public void RenewcharData()
	{
		this.ProfileAccount = NetData.Instant.AccountProfile.account;
		myCharacterData = NetData.Instant.MyCharacterData;
		currMyCharacterData.Clear();
		foreach (CharacterData tcarr in myCharacterData.Values)
		{
			currMyCharacterData.Add(tcarr);
		}
	}
}
#endregion
