/*
 * Holds the button that sends the player to the single mission menu.
 */
using UnityEngine;

public class SendToSingleMissionPopupVP : PopupVP
{
	public UIButtonX SendToSingleMissionButton;
}
