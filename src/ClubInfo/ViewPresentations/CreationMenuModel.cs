/*
 * Holds the default club shown during creation. ResetDefaultData overwrites the single ClubData in
 * place, so any view holding a reference to it sees the reset values. Emblem 1001 matches the
 * first emblem card.
 */
using UnityEngine;
using LordeTec;

public class CreationMenuModel
{
	public ClubData DefaultClubData;

	public CreationMenuModel()
	{
		DefaultClubData = new ClubData();
		ResetDefaultData();
	}

	public void ResetDefaultData()
	{
		DefaultClubData.Name = UIDefine.DefaultClubName;
		DefaultClubData.Level = 1;
		DefaultClubData.Emblem = 1001;
		DefaultClubData.EmblemSprite = GeneralUtils.ClubEmblemSprite(1001);
		DefaultClubData.Description = Localization.Get("22000460");
		DefaultClubData.Notice = Localization.Get("22000461");
		DefaultClubData.IsAutoJoin = true;
	}
}
