/*
 * Opens a popup when OpenCueInfoPopup fires. All display is left to PopupController, and
 * Unsubscribe removes the handler.
 */
using UnityEngine;

public class CueInfoPopupController : PopupController
{
    public CueInfoPopupController(PopupVP popupVP) : base(popupVP)
    {
        ReferenceManager.OpenCueInfoPopup += ShowView;
    }

    public override void Unsubscribe()
    {
        ReferenceManager.OpenCueInfoPopup -= ShowView;

        base.Unsubscribe();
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
