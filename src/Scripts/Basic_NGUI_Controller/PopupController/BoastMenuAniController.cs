/*
 * Opens and closes the boast menu popup and forwards its lifecycle to a BoastMenuController built
 * over the wrap view. VP, wrapVP and DataController are static, so each construction replaces
 * those of the one before.
 */
using UnityEngine;

public class BoastMenuAniController : PopupController
{
    public static BoastMenuController DataController;
    private static SendPostMenuAniVP VP;
    private static BoastMenuVP wrapVP;

    public BoastMenuAniController(PopupVP popupVP, WrapContentVP wrapContentVP) : base(popupVP) {
        VP = (SendPostMenuAniVP)popupVP;
        wrapVP = (BoastMenuVP)wrapContentVP;

        DataController = new BoastMenuController(wrapVP);
    }

    public void ShowView(bool isWinnerPopup) {
        UIModelManager.BoastMenu.IsWinnerPopup = isWinnerPopup;
        base.ShowView();  
    }
    
    public override void HideView() {
        // A visible back button means SwitchMode has flipped the mode, so closing first switches
        // back instead of hiding.
        if (wrapVP.BackButton.gameObject.activeSelf) {
            DataController.SwitchMode();
        } else {
            base.HideView();  
        }     
    }

    protected override void InitData() 
    {
        DataController.InitData();
        DataController.RequestData();
    }
    
    public override void Unsubscribe()
    {
        base.Unsubscribe();
        DataController.Unsubscribe();
    }
    
    protected override void AfterMoveIn()
    {
        base.AfterMoveIn();
        DataController.InFocus();
    }
}
