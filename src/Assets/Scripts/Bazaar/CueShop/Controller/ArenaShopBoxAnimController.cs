/*
 * Popup controller for the arena shop box animation that adds no behaviour of its own: it stores
 * the view, and every override only forwards to PopupController.
 */
using UnityEngine;

public class ArenaShopBoxAnimController : PopupController
{
	private ArenaShopBoxAnimVP VP;

    public ArenaShopBoxAnimController(ArenaShopBoxAnimVP popupVP) : base(popupVP)
    {
		VP = popupVP;
	}
	public override void Unsubscribe()
    {
		base.Unsubscribe ();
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
