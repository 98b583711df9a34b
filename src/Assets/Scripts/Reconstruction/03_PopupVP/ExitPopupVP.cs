/*
 * Exposes the cross-promotion button, the exit button and the texture widget that the exit
 * controller fills.
 */
using UnityEngine;

public class ExitPopupVP : ScalePopupVP
{
	[Header("ViewPresentation")]
	public UIButtonX CPButton;
	public UIButtonX ExitGameButton;
	public UITexture ExitCPTexture;
}
