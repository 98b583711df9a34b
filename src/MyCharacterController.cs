/*
 * Opens the character menu on ReferenceManager.OpenMyCharacterMenu and forwards character-load-end
 * and character-upgrade responses to the view. Those handlers are attached only when a network
 * session exists, and Unsubscribe removes the same handlers under the same check.
 */
using UnityEngine;
using LordeTec;

public class MyCharacterController : ComponentMenuController
{
	private MyCharacterVP VP;

	public MyCharacterController(MyCharacterVP vp) : base(vp)
	{
		this.VP = vp;

		ReferenceManager.OpenMyCharacterMenu += this.ShowView;

		if (NetworkSession.Verify())
		{
			NetworkSession.Instant.Event.rs_char_load_end_event += VP.NET_RS_CHAR_LOAD_END;
			NetworkSession.Instant.Event.rs_char_upgrade_event += VP.NET_RS_CHAR_UPGRADE;
		}
	}
	
	override public void Unsubscribe ()
	{
		ReferenceManager.OpenMyCharacterMenu -= this.ShowView;

		if (NetworkSession.Verify())
		{
			NetworkSession.Instant.Event.rs_char_load_end_event -= VP.NET_RS_CHAR_LOAD_END;
			NetworkSession.Instant.Event.rs_char_upgrade_event -= VP.NET_RS_CHAR_UPGRADE;
		}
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
