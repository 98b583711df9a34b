/*
 * Shows and hides the arena shop info popup in response to ReferenceManager's open and close
 * events. The constructor subscribes to these events and Unsubscribe detaches them again, after
 * running the base cleanup.
 */
using UnityEngine;

public class ArenaShopInfoPopupController : PopupController
{
	private ArenaShopInfoPopupVP VP;

	public ArenaShopInfoPopupController (ArenaShopInfoPopupVP popupVP) : base(popupVP)
    {
		VP = popupVP;

        // Event 연결부
        ReferenceManager.OpenArenaShopInfoPopup += ShowView;
        ReferenceManager.CloseArenaShopInfo += HideView;
	}

	public override void Unsubscribe()
    {
        base.Unsubscribe();

        ReferenceManager.OpenArenaShopInfoPopup -= ShowView;
        ReferenceManager.CloseArenaShopInfo -= HideView;
	}

    public override void ShowView()
    { 
		base.ShowView();
	}

	public override void HideView()
    {
        base.HideView();
	}
}
