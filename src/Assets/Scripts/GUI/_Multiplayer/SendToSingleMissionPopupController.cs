/*
 * Popup with one button that hides this view and closes all active 1v1 menus. It then waits for
 * MenusAllClosed to open the single mission menu.
 */
using UnityEngine;

public class SendToSingleMissionPopupController : PopupController 
{
	private SendToSingleMissionPopupVP VP;

	#region Controller
	public SendToSingleMissionPopupController (SendToSingleMissionPopupVP popupVP) : base (popupVP) 
	{
		ReferenceManager.OpenSendToSingleMissionPopup += ShowView;
		
		VP = popupVP;
		
		VP.SendToSingleMissionButton.Clicked += OnClickSendToSingleMissionButton;
	}
	#endregion
	
	#region Unsubscribe
	public override void Unsubscribe () 
	{
		ReferenceManager.OpenSendToSingleMissionPopup -= ShowView;
		
		base.Unsubscribe ();
	}
	#endregion
	
	#region Show/Hide/InitData
	public override void ShowView () 
	{
		base.ShowView ();
	}
	
	public override void HideView () 
	{
		base.HideView ();
	}
	
	protected override void InitData () 
	{
		base.InitData ();
	}
	#endregion
	
	#region DataSet/BtnClick
	private void OnClickSendToSingleMissionButton()
	{
		HideView();
		BackButtonManager.Instant.CloseAllActive1v1();
		// OpenSingleMission removes itself on its first call, so it runs once per click.
		ReferenceManager.MenusAllClosed += OpenSingleMission;
	}
	
	private void OpenSingleMission()
	{
		ReferenceManager.MenusAllClosed -= OpenSingleMission;
		
		ReferenceManager.ShowSingleMissionMenu();
		
		// Cleared after the single mission menu opens.
		BackButtonManager.Instant.EnterFriendMatch1v1 = false;
	}
	#endregion
}
