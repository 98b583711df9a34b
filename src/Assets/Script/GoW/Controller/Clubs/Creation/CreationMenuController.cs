/*
 * Drives the club creation screen: it owns the emblem list and club info child controllers, tracks
 * the chosen emblem, sends the create request and reports the server's answer. The emblem choice
 * travels from the list through ChangeEmblemButton's ID into selectedEmblem and the shared model's
 * sprite. Pressing create reads the info panel's fields and calls On_rq_create_guild. The reply
 * arrives later through ReferenceManager.CreateGuildData. Unsubscribe also releases both children.
 */
using System;
using UnityEngine;
using LordeTec;

public class CreationMenuController : Controller {

	CreationMenuVP VP;
	CreationMenuModel Data;

	CreationListController CreationListController;
	CreationInfoController CreationInfoController;

	/// <summary>
	/// This is the emblem index sent with the create request. A value of 0 means none was chosen,
	/// and it becomes 1001 on create.
	/// </summary>
	int selectedEmblem = 1001;

	public CreationMenuController(CreationMenuVP vp)
	{
		ReferenceManager.CreateGuildData += CreateClubResult;

		Data = UIModelManager.CreationMenu;
		VP = vp;

		VP.CreateClubButton.Clicked += OnClickCreateClubButton;
		VP.CreationListVP.ChangeEmblemButton.Clicked += OnClickChangeEmblemButton; 

		CreationListController = new CreationListController(VP.CreationListVP);
		CreationInfoController = new CreationInfoController(VP.CreationInfoVP);
	}

	public override void Unsubscribe()
	{
		ReferenceManager.CreateGuildData -= CreateClubResult;

		CreationListController.Unsubscribe();
		CreationInfoController.Unsubscribe();
	}

	public override void ShowView()
	{
		VP.Show();
		base.ShowView();
	}

	protected override void InitData()
	{
		// Defaults are reset before the children are shown because the info child displays this
		// same model's default club.
		Data.ResetDefaultData();
		selectedEmblem = UIDefine.ClubDefaultEmblem;
		CreationInfoController.ShowView();
		CreationListController.ShowView();
	}

	public override void HideView()
	{
		base.HideView();
		VP.Hide();
	}

	protected override void ResetData()
	{
		CreationListController.HideView();
		CreationInfoController.HideView();
	}

	private void OnClickChangeEmblemButton()
	{
		// The ID is whatever the list last stored there. After the toast, selectedEmblem stays 0,
		// so a later create falls back to 1001.
		selectedEmblem = (int)UIButtonX.current.ID;
		if(selectedEmblem == 0)
		{
			PopupManager.Instant.AddToastMsg(null, Localization.Get("22000450"));
			return;
		}
		Data.DefaultClubData.EmblemSprite = GeneralUtils.ClubEmblemSprite(selectedEmblem);
		VP.CreationInfoVP.UpdateEmblem();
	}

	private void OnClickCreateClubButton()
	{
		string clubName = VP.CreationInfoVP.ClubName.text.Trim();

		// The check runs after trimming, so the default name with surrounding spaces is refused
		// too.
		if(clubName == UIDefine.DefaultClubName)
		{
			PopupManager.Instant.AddToastMsg(null, Localization.Get("22000590"));
			return;
		}

		if(selectedEmblem == 0) {
			selectedEmblem = 1001;
		}

		NetworkSession.Instant.On_rq_create_guild(
			clubName, 
			VP.CreationInfoVP.ClubDescriptionLabel.text.Trim(), 
			VP.CreationInfoVP.ClubNoticeLabel.text.Trim(), 
			selectedEmblem, 
			(byte)GeneralUtils.BoolToInt(VP.CreationInfoVP.IsAutoJoin));
	}

	/// <summary>
	/// Inside this method the parameter named Data hides the model field of the same name. Replies
	/// that arrive while the screen is inactive are ignored, and result codes outside 0 to 8 show
	/// nothing.
	/// </summary>
	private void CreateClubResult(rs_create_guild Data)
	{
		if(IsActive == false) { return; }

		switch(Data.result)
		{
			case 0: // Success
			
				NetworkSession.Instant.On_rq_item_sale_data();
				// On success the new guild serial is stored on the local account before the screen
				// switches to the club menu.
				NetData.Instant.AccountProfile.account.guildSerial = Data.guildSerial;
				PopupManager.Instant.AddToastMsg(null, Localization.Get("22000451"));
				ReferenceManager.ShowMyClubMenuFromCreation();
				break;
			case 1: // Not Enough Gold
				PopupManager.Instant.AddToastMsg(null, Localization.Get("22000452"));
				break;
			case 2: // Player Already Has Club
				PopupManager.Instant.AddToastMsg(null, Localization.Get("22000453"));
				break;
			case 3: // Name Is Empty
				PopupManager.Instant.AddToastMsg(null, Localization.Get("22000454"));
				break;
			case 4: // Name Has Special Character
				PopupManager.Instant.AddToastMsg(null, Localization.Get("22000455"));
				break;
			case 5: // Name Is Too Long
				PopupManager.Instant.AddToastMsg(null, Localization.Get("22000456"));
				break;
			case 6: // Name Must Be Unique
				PopupManager.Instant.AddToastMsg(null, Localization.Get("22000457"));
				break;
			case 7: // Name Contains Inappropriate Word
				PopupManager.Instant.AddToastMsg(null, Localization.Get("22000458"));
				break;
			case 8:	// Notice Has A Special Character
				PopupManager.Instant.AddToastMsg(null, Localization.Get("22000459"));
				break;
		}
	}
}
