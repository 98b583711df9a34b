/*
 * Scene references for the purchase popup's picture, button and loader.
 */
using UnityEngine;

public class EventPurchaseFullPopupVP : FSPopupVP
{
    public UITexture EventPageTexture;
	public UIButtonX PurchaseButton;
	public GameObject LoadingAnimation;
}
