/*
 * Displays the player's club on the management screen and offers name and emblem changes. Set
 * copies a ClubData into the labels, inputs and border. It also records the emblem and auto-join
 * state in public fields that the controller reads and changes. UpdateClubName and
 * UpdateClubEmblem later change only the name label, or the sprite together with Emblem. Auto-join
 * toggling is left to ManagementInfoController.
 */
using UnityEngine;
using LordeTec;

public class ManagementInfoVP : ViewPresentation
{
	[Header("Sprites")]
	public UISprite ClubSprite;
	public UISprite ClubLvlSprite;
	public UISprite ClubBorder;

	[Header("Labels")]
	public UILabel ClubName;
	public UILabel ClubLvl;
	public UILabel ClubMemberCount;

	[Header("Input")]
	public UIInput ClubDescriptionInput;
	public UILabel ClubDescriptionLabel;
	public UIInput ClubNoticeInput;
	public UILabel ClubNoticeLabel;

	[Header("AttendanceLabels")]
	public UILabel NewAttendanceLabel;
	public UILabel OldAttendanceLabel;

	[Header("AutoJoinToggle")]
	public UIButtonX AutoJoinButton;
	public GameObject AutoJoinCheckMark;

	[Header("Button")]
	public UIButtonX ClubNameChangeButton;
	public UIButtonX ClubEmblemChangeButton;
	public UIButtonX AppointAgentButton;

	ClubData clubData;

	[HideInInspector]
	public bool IsAutoJoin = false;
	[HideInInspector]
	public int Emblem;

	protected override void UnityAwake()
	{
		ClubNameChangeButton.Clicked += OnClickClubNameChange;
		ClubEmblemChangeButton.Clicked += OnClickClubEmblemChange;
		
		base.UnityAwake();
	}
	
	public void Set(ClubData data)
	{
		clubData = data;

		ClubName.text = data.Name;
		ClubLvl.text = data.Level.ToString();
		Emblem = data.Emblem;
		ClubSprite.spriteName = data.EmblemSprite;
		GeneralUtils.BorderSetting(false, ClubBorder, data.EmblemBorder);
		// The localized format takes the member count, then the maximum, as its two arguments.
		ClubMemberCount.text = string.Format(Localization.Get("22000629"), data.MemberCount, data.MaxMemberCount);
		ClubDescriptionLabel.text = data.Description;
		ClubDescriptionInput.value = data.Description;
		ClubDescriptionInput.isSelected = false;
		ClubNoticeLabel.text = data.Notice;
		ClubNoticeInput.value = data.Notice;
		ClubNoticeInput.isSelected = false;
		// Both attendance labels use the same format key, filled with different counts.
		NewAttendanceLabel.text = string.Format(Localization.Get("22000492"), data.NewAttendanceCount);
		OldAttendanceLabel.text = string.Format(Localization.Get("22000492"), data.OldAttendanceCount);
		IsAutoJoin = data.IsAutoJoin;
		AutoJoinCheckMark.SetActive(!IsAutoJoin);
	}

	public void UpdateClubName(string name)
	{
		ClubName.text = name;
	}

	public void UpdateClubEmblem(int emblem)
	{
		// The sprite name is derived from the index here, while Set uses the sprite name already
		// stored on ClubData.
		ClubSprite.spriteName = GeneralUtils.ClubEmblemSprite(emblem);
		Emblem = emblem;
	}

	private void OnClickClubNameChange()
	{
		ReferenceManager.ShowClubNameRegisterPopup(false);
	}

	private void OnClickClubEmblemChange()
	{
		// Does nothing when PAM reports that emblem change is disabled.
		if (PAM.Instant.isClubEmblemChangeEnable() == false) { return; }
		ReferenceManager.ShowClubEmblemRegisterPopup();
	}
}
