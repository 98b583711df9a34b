/*
 * Holds the views for the prematch ranking screen: the ClubPreMatchData list that the controller
 * pages through, the local user's club panel, and the notice labels. ClubPrematchCards builds its
 * array of row cards on first use and returns the same array after that.
 */
using UnityEngine;
using System.Collections.Generic;
using LordeTec;

public class ClubPrematchRankingVP : WrapContentVP
{
	[Header("MyInfo")]
	public Transform HaveClub;
	public Transform NoClub;
	public UILabel PrematchTimer;
	public UISprite MyClubImg;
	public UILabel MyClubLevel;
	public UILabel MyClubName;
	public UISprite MyClubBorder;
	
	[Header("Notice")]
	public UILabel NoticeTitle;
	public UILabel PreMatchNotice;
	
	[Header("Ranking List")]
	public GameObject MyRankingCard;
	
	[Header("Other VP")]
	public ClubTournamentMenuVP ClubTournamentVP;
	
	
	private ClubPrematchCardVP[] clubPrematchCards;
	
	/// <summary>
	/// The controller reads from this list; whatever fills it must do so before ShowView populates
	/// the list.
	/// </summary>
	public List<ClubPrematchData> ClubPreMatchData = new List<ClubPrematchData>();
	
	public ClubPrematchCardVP[] ClubPrematchCards()
	{
		// Built once from the children that exist at that moment; children added later are not
		// included, and a child without a ClubPrematchCardVP leaves a null entry.
		if(clubPrematchCards != null)
			return clubPrematchCards;
		
		int childCount = WrapContentTransform.childCount;
		clubPrematchCards = new ClubPrematchCardVP[childCount];
		
		for(int i=0; i < childCount; ++i)
		{
			clubPrematchCards[i] = WrapContentTransform.GetChild(i).GetComponent<ClubPrematchCardVP>();
		}
		return clubPrematchCards;
	}
	
	public void SetTopRightMyInfo()
	{
		// A nonzero guildSerial means the user belongs to a club, so its emblem, level, name and
		// border are shown; otherwise the no-club panel is shown.
		if(MonoSingleton<NetData>.Instant.AccountProfile.account.guildSerial != 0)
		{
			HaveClub.gameObject.SetActive(true);
			NoClub.gameObject.SetActive(false);
			
			MyClubImg.spriteName = GeneralUtils.ClubEmblemSprite(UIModelManager.MyClub.MyClubData.Emblem);
			MyClubLevel.text = UIModelManager.MyClub.MyClubData.Level.ToString();
			MyClubName.text = UIModelManager.MyClub.MyClubData.Name;
			
			GeneralUtils.BorderSetting(false, MyClubBorder, UIModelManager.MyClub.MyClubData.EmblemBorder);
		}
		else
		{
			HaveClub.gameObject.SetActive(false);
			NoClub.gameObject.SetActive(true);
		}
	}
}
