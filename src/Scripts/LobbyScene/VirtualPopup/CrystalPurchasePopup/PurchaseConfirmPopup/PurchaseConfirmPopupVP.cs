/*
 * Gives the confirmation popup's controller its label, accept button and a way to remove the popup
 * object.
 */
using UnityEngine;

public class PurchaseConfirmPopupVP : PopupVP
{
    public UILabel PriceLabel;

    public UIButtonX AcceptButton;

    public void DestroyPopup()
    {
        Destroy(gameObject);
    }
}
