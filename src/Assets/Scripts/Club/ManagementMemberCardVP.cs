/*
 * Selectable member row for club management: Set stores the ClubMemberData, fills the leader or
 * agent icon, name, level, location, login state, weekly scores and profile picture, and restores
 * the highlight from data.Selected. Select and Disselect change the highlight and write Selected
 * back to the stored data.
 */
using UnityEngine;
using LordeTec;

public class ManagementMemberCardVP : ViewPresentation
{
	[Header("GO")]
	public GameObject Selected;
	public GameObject LoggedIn;
	public GameObject LastLoggedInTime;
	
	[Header("Labels")]
	public UILabel NameLabel;
	public UILabel RankTitleLabel;
	public UILabel LvlLabel;
	public UILabel LocationLabel;
	public UILabel LastLoginTime;
	public UILabel ThisWeekPoint;
	public UILabel LastWeekPoint;
	
	[Header("Sprites")]
	public UISprite LvlSprite;
	public UITexture ProfileImage;
	public UISprite ClubLeaderIcon;
	
	[Header("Buttons")]
	public UIButtonX ProfileButton;
	public UIButtonX CardButton;

	public ClubMemberData ClubMemberData;

	protected override void UnityAwake()
	{
		base.UnityAwake();

		ProfileButton.Clicked += ReferenceManager.ShowProfilePopup;
		CardButton.Clicked += ReferenceManager.ShowProfilePopup;
		// CardButton gets two handlers, so one click both opens the profile popup and selects this
		// card; Select clears no other card, which takes a Disselect call on each.
		CardButton.Clicked += Select;
	}

	public void Set(ClubMemberData data)
	{
		ClubMemberData = data;

		// Leaders and agents show the icon; the switch sets guild_leader01 or guild_leader02, and
		// other grades keep it hidden with its sprite unchanged.
		ClubLeaderIcon.gameObject.SetActive(data.MemberGrade == ClubMemberGrade.Leader || data.MemberGrade == ClubMemberGrade.Agent);
		
		switch(data.MemberGrade)
		{
		case ClubMemberGrade.Leader:
			ClubLeaderIcon.spriteName = "guild_leader01";
			break;
		case ClubMemberGrade.Agent:
			ClubLeaderIcon.spriteName = "guild_leader02";
			break;
		}
		
		NameLabel.text = data.Name;
		RankTitleLabel.text = TableUtil.lvlTable(data.Lvl).lvl_Title;
		LvlLabel.text = data.Lvl.ToString();
		LocationLabel.text = data.Location;
		LoggedIn.SetActive(data.IsLoggedIn);
		LastLoggedInTime.SetActive(!data.IsLoggedIn);
		LastLoginTime.text = data.LastLoginTime;
		ThisWeekPoint.text = string.Format(Localization.Get("22000498"), data.ThisWeekScore);
		LastWeekPoint.text = string.Format(Localization.Get("22000498"), data.LastWeekScore);
		LvlSprite.spriteName = GeneralUtils.GradeSprite(data.Grade);
		MonoSingleton<NetData>.Instant.DownloadPicture(data.ProfileImgURL, ProfileImage);
		ProfileButton.ID = data.UserSerial;
		CardButton.ID = data.UserSerial;
		Selected.SetActive(data.Selected);
	}

	public void Disselect()
	{
		ClubMemberData.Selected = false;
		Selected.SetActive(false);
	}

	public void Select()
	{
		ClubMemberData.Selected = true;
		Selected.SetActive(true);
	}
}
