/*
 * Hosts a MessageOrderController inside a popup. Opening through OpenChatPackOrderPopup shows the
 * popup and then loads the list. Hiding hides the popup and then saves the order. Unsubscribe also
 * detaches the inner controller.
 */
using UnityEngine;

public class MessageOrderPopupController : PopupController
{
    private MessageOrderPopupVP VP;
    private MessageOrderController messageOrderController;

    public MessageOrderPopupController(MessageOrderPopupVP popupVP) : base(popupVP)
    {
        VP = popupVP;
        ReferenceManager.OpenChatPackOrderPopup += ShowView;
        // The list view must really be a MessageOrderVP, because the inner controller casts it.
        messageOrderController = new MessageOrderController(VP.MessageOrderVP);
    }

    public override void Unsubscribe()
    {
        base.Unsubscribe();

        ReferenceManager.OpenChatPackOrderPopup -= ShowView;
        messageOrderController.Unsubscribe();
    }

    //== Inherited From PopupControll ==//
    public override void ShowView()
    {
        base.ShowView();
        messageOrderController.ShowView();
    }

    public override void HideView()
    {
        base.HideView();
        messageOrderController.HideView();
    }
}
