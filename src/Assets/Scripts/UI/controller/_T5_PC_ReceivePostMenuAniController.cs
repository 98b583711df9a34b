/*
 * Runs the receive-post popup and forwards its lifecycle to a ReceivePostMenuController it
 * creates: data setup, focus after the entry animation and reset after the exit animation. Hiding
 * the popup also asks the data controller to update the post count.
 */
using UnityEngine;

public class ReceivePostMenuAniController : MenuController
{
    public static ReceivePostMenuController DataController;
    static ReceivePostMenuAniVP VP;

    public ReceivePostMenuAniController(ReceivePostMenuAniVP popupVP) : base(popupVP)
    {
        ReferenceManager.OpenReceivePostMenu += ShowView;

        VP = popupVP;
        DataController = new ReceivePostMenuController(VP.ReceivePostMenuVP);
    }

    public override void Unsubscribe()
    {
        base.Unsubscribe();

        ReferenceManager.OpenReceivePostMenu -= ShowView;
        DataController.Unsubscribe();
    }

    protected override void InitData()
    {
        DataController.InitData();
    }

    public override void ShowView() // This is called from ViewPresentation
    {
        base.ShowView();
    }

    public override void HideView()
    {
        base.HideView();
        // Runs after the base hide has been started.
        DataController.UpdatePostCount(); 
    }

    protected override void AfterMoveIn()
    {
        base.AfterMoveIn();
        DataController.InFocus();
    }

    protected override void AfterMoveOut()
    {
        base.AfterMoveOut();
        DataController.ResetData();
    }
}
