/*
 * Wires the character sales popup: ReferenceManager.OpenCharacterSalesPopup opens it, and
 * deconstruct and character-load-end responses go to the view. Network handlers are attached and
 * removed only when NetworkSession.Verify() passes, and Unsubscribe runs the base unsubscribe
 * first.
 */
using UnityEngine;
using LordeTec;

public class MyCharacterSalesPopupController : PopupController
{
	private MyCharacterSalesPopupVP VP;

	public MyCharacterSalesPopupController(MyCharacterSalesPopupVP popupVP) : base(popupVP)
	{
		VP = popupVP;

		ReferenceManager.OpenCharacterSalesPopup += ShowView;

		if (NetworkSession.Verify())
		{
			NetworkSession.Instant.Event.rs_char_deconstruct_event += VP.NET_RS_CHAR_DECONSTRUCT;
			NetworkSession.Instant.Event.rs_char_load_end_event += VP.NET_RS_CHAR_LOAD_END;
		}
	}

	public override void Unsubscribe()
	{
		base.Unsubscribe();

		ReferenceManager.OpenCharacterSalesPopup -= ShowView;

		if (NetworkSession.Verify())
		{
			NetworkSession.Instant.Event.rs_char_deconstruct_event -= VP.NET_RS_CHAR_DECONSTRUCT;
			NetworkSession.Instant.Event.rs_char_load_end_event -= VP.NET_RS_CHAR_LOAD_END;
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
