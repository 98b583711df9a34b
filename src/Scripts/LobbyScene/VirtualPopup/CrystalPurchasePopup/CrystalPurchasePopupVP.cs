/*
 * Exposes the crystal help popup's loading animation and image texture to its controller.
 */
using UnityEngine;

public class CrystalPurchasePopupVP : PopupVP
{
	public GameObject LoadingAnimation;
	public UITexture HelpInfoTexture;
}
