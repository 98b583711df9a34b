/*
 * Shows the club being created and holds the auto-join choice. Set stores the ClubData reference
 * and copies its fields into the labels and inputs. UpdateEmblem and UpdateClubName later read
 * from that same object, so callers must change the model before calling them. The auto-join
 * toggle and the name change button are wired up in UnityAwake.
 */
using UnityEngine;
using LordeTec;

public class CreationInfoVP : ViewPresentation
{
	[Header("Sprites")]
	public UISprite ClubSprite;
	public UISprite ClubLvlSprite;

	[Header("Labels")]
	public UILabel ClubLvl;
	public UILabel ClubName;

	[Header("Input")]
	public UIInput ClubDescriptionInput;
	public UILabel ClubDescriptionLabel;
	public UIInput ClubNoticeInput;
	public UILabel ClubNoticeLabel;

	[Header("AutoJoinToggle")]
	public UIButtonX AutoJoinButton;
	public GameObject AutoJoinCheckMark;

	[Header("Button")]
	public UIButtonX ClubNameChangeButton;

	ClubData clubData;

	[HideInInspector]
	public bool IsAutoJoin = false;

	protected override void UnityAwake()
	{
		AutoJoinButton.Clicked += ToggleAutoJoin;
		ClubNameChangeButton.Clicked += OnClickClubNameChange;

		base.UnityAwake();
	}

	public void Set(ClubData data)
	{
		clubData = data;

		ClubLvl.text = data.Level.ToString();
		ClubSprite.spriteName = data.EmblemSprite;
		ClubName.text = data.Name;
		ClubDescriptionLabel.text = data.Description;
		ClubDescriptionInput.value = data.Description;
		ClubDescriptionInput.isSelected = false;
		ClubNoticeLabel.text = data.Notice;
		ClubNoticeInput.value = data.Notice;
		ClubNoticeInput.isSelected = false;
		IsAutoJoin = data.IsAutoJoin;
		// The check mark is active only while auto-join is off, and ToggleAutoJoin keeps the same
		// rule.
		AutoJoinCheckMark.SetActive(!IsAutoJoin);
	}

	public void UpdateEmblem()
	{
		ClubSprite.spriteName = clubData.EmblemSprite;
	}

	public void UpdateClubName()
	{
		ClubName.text = clubData.Name;
	}

	private void ToggleAutoJoin()
	{
		IsAutoJoin = !IsAutoJoin;
		AutoJoinCheckMark.SetActive(!IsAutoJoin);
	}

	private void OnClickClubNameChange()
	{
		// Passes true here, where the management panel passes false to the same popup.
		ReferenceManager.ShowClubNameRegisterPopup(true);
	}
}
