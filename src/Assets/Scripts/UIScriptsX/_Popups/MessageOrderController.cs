/*
 * Reorder list whose HideView only saves the order and clears isActive, leaving the view shown and
 * skipping the shop menu.
 */
using UnityEngine;

public class MessageOrderController : ChatPackOrderController
{
    private MessageOrderVP VP;

    public MessageOrderController(WrapContentVP wrapContentVP) : base(wrapContentVP)
    {
        VP = (MessageOrderVP)wrapContentVP;
    }

    public override void HideView()
    {
        SaveOrder();
        isActive = false;
    }
}
