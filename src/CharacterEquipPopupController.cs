/*
 * Connects the equip popup to the app. An open request carries the serial of the character to
 * equip, which is stored on the view before the view is shown. Equip responses from the server go
 * to the view, and Unsubscribe removes both handlers.
 */
using UnityEngine;
using LordeTec;

public class CharacterEquipPopupController : PopupController
{
	private CharacterEquipPopupVP VP;

	public CharacterEquipPopupController(CharacterEquipPopupVP popupVP) : base(popupVP)
	{
		this.VP = popupVP;

		ReferenceManager.OpenCharacterEquipPopup += this.showView;

		if (NetworkSession.Verify()) NetworkSession.Instant.Event.rs_char_equip_event += VP.NET_RS_CHAR_EQUIP;
	}

	public override void Unsubscribe()
	{
		base.Unsubscribe();

		ReferenceManager.OpenCharacterEquipPopup -= this.showView;

		if (NetworkSession.Verify()) NetworkSession.Instant.Event.rs_char_equip_event -= VP.NET_RS_CHAR_EQUIP;
	}

	private void showView(long serial)
	{
		VP.Set_SelectCharSerial(serial);

		this.ShowView();
	}

	override public void ShowView ()
	{
		base.ShowView ();
	}

	override public void HideView ()
	{
		base.HideView ();
	}
}
