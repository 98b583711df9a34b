/*
 * Wraps the send-mail menu in an animated popup that opens on ReferenceManager.OpenSendPostMenu
 * and creates the shared SendPostMenuController holding the data. On init it resets and requests
 * data, after move-in it calls InFocus, and after move-out it calls ResetData.
 */
using UnityEngine;
using LordeTec;

public class SendPostMenuAniController : MenuController 
{
	public static SendPostMenuController DataController;
	
	private static SendPostMenuAniVP VP;
	
	public SendPostMenuAniController (SendPostMenuAniVP popupVP) : base(popupVP)
	{
		ReferenceManager.OpenSendPostMenu += ShowView;
		
		VP = popupVP;
		
		DataController = new SendPostMenuController (VP.SendPostMenuVP);
	}
	
	public override void Unsubscribe()
	{
		base.Unsubscribe ();
		ReferenceManager.OpenSendPostMenu -= ShowView;

		DataController.Unsubscribe ();
	}
	
	protected override void InitData ()
	{
		DataController.InitData ();
		DataController.RequestData ();
	}
	
	protected override void AfterMoveIn ()
	{
		base.AfterMoveIn ();
		
		DataController.InFocus ();
	}
	
	protected override void AfterMoveOut ()
	{
		base.AfterMoveOut();
		
		DataController.ResetData ();
	}
}
