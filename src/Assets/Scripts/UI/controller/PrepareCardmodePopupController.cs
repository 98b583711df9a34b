/*
 * Opens the card-mode preparation popup from a ReferenceManager event. While the network session
 * verifies, it passes cue slot open and slot set responses to its view. Unsubscribe removes each
 * subscription the constructor made.
 */
using UnityEngine;

public class PrepareCardmodePopupController : PopupController
{
	private PrepareCardmodePopupVP VP;

	public PrepareCardmodePopupController (PrepareCardmodePopupVP popupVP) : base(popupVP)
	{
		VP = popupVP;

		// This open event carries no arguments, so it is bound straight to ShowView.
		ReferenceManager.OpenPrepareCardmodePopup += ShowView;

		if (LordeTec.NetworkSession.Verify())
		{
			LordeTec.NetworkSession.Instant.Event.rs_cue_slot_open_event	+= VP.NET_RS_CUE_SLOT_OPEN;
			LordeTec.NetworkSession.Instant.Event.rs_cue_slot_set_event	+= VP.NET_RS_CUE_SLOT_SET;
		}
	}

	public override void Unsubscribe()
	{
		base.Unsubscribe();
		ReferenceManager.OpenPrepareCardmodePopup -= ShowView;
		if (LordeTec.NetworkSession.Verify())
		{
			LordeTec.NetworkSession.Instant.Event.rs_cue_slot_open_event	-= VP.NET_RS_CUE_SLOT_OPEN;
			LordeTec.NetworkSession.Instant.Event.rs_cue_slot_set_event	-= VP.NET_RS_CUE_SLOT_SET;
		}
	}

	public override void ShowView()
	{
		base.ShowView();
	}

	public override void HideView()
	{
		base.HideView();
	}

	protected override void InitData()
	{
		base.InitData();
	}
}
