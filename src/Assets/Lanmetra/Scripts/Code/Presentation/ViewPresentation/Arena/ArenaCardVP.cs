/*
 * Fills one arena ranking card from the row at a given index of the parallel lists in
 * Avp.rankList, and wires its profile button to ReferenceManager.ShowProfilePopup when the card
 * wakes.
 */
using UnityEngine;
using LordeTec;

public class ArenaCardVP : ViewPresentation
{
	[HideInInspector]public int ID;
	
	[Header("ArenaBattleVP")]
	public ArenaBattleMenuVP Avp;
	
	[Header("Player Info")]
	public Transform myrankBG;
	public UILabel	playerRanking;		//Player's ranking
	public UITexture playerImg;			//Player's image
	public UISprite profileBorder;
	public UILabel 	playerLv;			//Player's Level number
	public UISprite playerLvImg;		//Player's Level image
	public UILabel 	playerRank;			//Player's Skill rank ex)BeginerI
	public UILabel 	playerLocation;		//Player's Location
	public UILabel 	playerName;			//Player's name
	public UILabel 	playerScore;		//Player's arena score
	
	[Header("Button")]
	public UIButtonX	ProfileButton;
	
	static UIButtonX._Clicked pf;
	
	protected override void UnityAwake()
	{
		base.UnityAwake();
		
		if(ProfileButton != null)
		{
			ProfileButton.Clicked += ReferenceManager.ShowProfilePopup;
		}
	}
	
	/// <summary>
	/// Reads every field at r_Idx, so each list in Avp.rankList must hold more than r_Idx entries.
	/// The shown ranking is r_Idx + 1, so the row at index 0 reads as rank 1. The row's serial is
	/// also copied to ProfileButton.ID.
	/// </summary>
	public void SetCard(int r_Idx)
	{
		ID = (int)Avp.rankList.userSerial[r_Idx];
		ProfileButton.ID = ID;   
		
		playerRanking.text = string.Format(Localization.Get("22000572"),(r_Idx + 1));
		// The player's own row uses the locally held main picture, while other rows load theirs
		// from the row's avatar and profile entries.
		if(MonoSingleton<NetData>.Instant.isMySerialID(Avp.rankList.userSerial[r_Idx]))//내 카드
		{
			MonoSingleton<NetData>.Instant.GetMyMainPicture(playerImg);
		} 
		else
		{
			MonoSingleton<NetData>.Instant.GetOtherPricture(playerImg,Avp.rankList.avatar[r_Idx],Avp.rankList.profile[r_Idx]);
		}
		
		GeneralUtils.BorderSetting(true, profileBorder, Avp.rankList.profileBorder[r_Idx]);
		playerLv.text = Avp.rankList.level[r_Idx].ToString();
		playerLvImg.spriteName = GeneralUtils.GradeSprite(Avp.rankList.grade[r_Idx]); //Grade 1~6
		playerRank.text = TableUtil.lvlTable(Avp.rankList.level[r_Idx]).lvl_Title;
		playerLocation.text = GeneralUtils.ProcessLocation(Avp.rankList.location[r_Idx]);
		playerName.text = Avp.rankList.nickname[r_Idx];
		playerScore.text = Avp.rankList.arenaScroe[r_Idx].ToString();
	}
}
