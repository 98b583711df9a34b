/*
 * Club battle member row: Set shows the card and fills name, level title, level, location, this
 * week's battle score, grade sprite and a downloaded profile picture.
 */
using UnityEngine;
using LordeTec;

public class BattleMemberCardVP : ViewPresentation
{
	[Header("Labels")]
	public UILabel NameLabel;
	public UILabel RankTitleLabel;
	public UILabel LvlLabel;
	public UILabel LocationLabel;
	public UILabel ThisWeekPoint;

	[Header("Sprites")]
	public UISprite LvlSprite;
	public UITexture ProfileImage;

	[Header("Buttons")]
	public UIButtonX ProfileButton;
	public UIButtonX CardButton;
	
	protected override void UnityAwake()
	{
		base.UnityAwake();
		ProfileButton.Clicked += ReferenceManager.ShowProfilePopup;
		CardButton.Clicked += ReferenceManager.ShowProfilePopup;
	}

	public void Set(ClubMemberData data)
	{
		Show();
		NameLabel.text = data.Name;
		RankTitleLabel.text = TableUtil.lvlTable(data.Lvl).lvl_Title;
		LvlLabel.text = data.Lvl.ToString();
		LocationLabel.text = data.Location;
		ThisWeekPoint.text = string.Format(Localization.Get("22000498"), data.CurrentBattleScore);
		LvlSprite.spriteName = GeneralUtils.GradeSprite(data.Grade);
		MonoSingleton<NetData>.Instant.DownloadPicture(data.ProfileImgURL, ProfileImage);
		// Both buttons carry the member's UserSerial as ID; their clicks were subscribed to
		// ReferenceManager.ShowProfilePopup once in UnityAwake, so Set can be called repeatedly
		// without adding handlers.
		ProfileButton.ID = data.UserSerial;
		CardButton.ID = data.UserSerial;
	}
}
