/*
 * Runs the info panel of the club management screen. It fills the panel from MyClubMenuModel and
 * records in ManagementMenuModel whether anything was edited. Text input changes, the auto-join
 * toggle and club name changes set IsDataEdited, while emblem changes set IsEmblemEdited. Only the
 * club leader gets the editing controls.
 */
using System.Collections.Generic;
using UnityEngine;
using LordeTec;

public class ManagementInfoController : Controller {

	ManagementInfoVP VP;
	ManagementMenuModel Data;
	MyClubMenuModel MyClubData;

	public ManagementInfoController(ManagementInfoVP vp)
	{
		ReferenceManager.ChangedClubName += ChangedClubName;
		ReferenceManager.ChangedClubEmblem += ChangedClubEmblem;

		Data = UIModelManager.ManagementMenu;
		MyClubData = UIModelManager.MyClub;
		VP = vp;

		VP.AutoJoinButton.Clicked += ToggleAutoJoin;
		EventDelegate.Add(VP.ClubDescriptionInput.onChange, SetEdited);
		EventDelegate.Add(VP.ClubNoticeInput.onChange, SetEdited);
	}

	public override void Unsubscribe()
	{
		ReferenceManager.ChangedClubName -= ChangedClubName;
		ReferenceManager.ChangedClubEmblem -= ChangedClubEmblem;

		EventDelegate.Remove(VP.ClubDescriptionInput.onChange, SetEdited);
		EventDelegate.Remove(VP.ClubNoticeInput.onChange, SetEdited);
	}

	public override void ShowView()
	{
		VP.Show();
		base.ShowView();
	}

	protected override void InitData()
	{
		VP.Set(MyClubData.MyClubData);
		// Both flags are cleared after VP.Set, so filling the inputs never leaves the panel marked
		// as edited, even if it raises their change events.
		Data.IsDataEdited = false;
		Data.IsEmblemEdited = false;

		bool isLeader = MyClubData.MyClubData.LeaderSerial == NetData.Instant.GetMySerialID();

		VP.AutoJoinButton.gameObject.SetActive(isLeader);
		VP.ClubNameChangeButton.gameObject.SetActive(isLeader);
		VP.AppointAgentButton.gameObject.SetActive(isLeader);
		// Disabling the colliders stops non-leaders from tapping into the description and notice
		// inputs.
		VP.ClubNoticeInput.GetComponent<BoxCollider2D>().enabled = isLeader;
		VP.ClubDescriptionInput.GetComponent<BoxCollider2D>().enabled = isLeader;
    }

	public override void HideView()
	{
		base.HideView();
		VP.Hide();
	}

	protected override void ResetData()
	{

	}

	private void SetEdited()
	{
		Data.IsDataEdited = true;
	}

	private void ToggleAutoJoin()
	{
		VP.IsAutoJoin = !VP.IsAutoJoin;
		// The check mark is active only while auto-join is off, the same rule ManagementInfoVP.Set
		// uses.
		VP.AutoJoinCheckMark.SetActive(!VP.IsAutoJoin);
		Data.IsDataEdited = true;
	}

	private void ChangedClubName(string newClubName)
	{
		if (IsActive == false) { return; }

		Data.IsDataEdited = true;
		VP.UpdateClubName(newClubName);
	}

	private void ChangedClubEmblem(int newClubEmblem)
	{
		if(IsActive == false) { return; }

		Data.IsEmblemEdited = true;
		VP.UpdateClubEmblem(newClubEmblem);
	}
}
