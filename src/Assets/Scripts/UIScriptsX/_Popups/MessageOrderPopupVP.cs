/*
 * Holds the popup's list view, which the controller requires to be a MessageOrderVP.
 */
using UnityEngine;

public class MessageOrderPopupVP : PopupVP
{
    public WrapContentVP MessageOrderVP;
}
