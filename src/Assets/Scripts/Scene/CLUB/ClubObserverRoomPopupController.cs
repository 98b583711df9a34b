/*
 * Controller for the observer room popup, opened by ReferenceManager.OpenObserverRoom. Show copies
 * the flag and the result protocol onto the view, then displays the popup.
 */
using UnityEngine;

public class ClubObserverRoomPopupController : PopupController
{

    private ClubObserverRoomPopupVP VP;

    public ClubObserverRoomPopupController(ClubObserverRoomPopupVP popupVP) : base(popupVP)
    {
        VP = popupVP;

        ReferenceManager.OpenObserverRoom += Show;
    }
	
    public override void Unsubscribe()
    {
        base.Unsubscribe();

        ReferenceManager.OpenObserverRoom -= Show;
    }

    public void Show(bool isNomal, rs_clubmtr_unearned_result protocol)
    {
        // Both values are set on the view before ShowView, so they are in place when the popup is
        // displayed.
        VP.isNomal = isNomal;
        VP.result = protocol;

        ShowView();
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
