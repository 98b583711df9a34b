/*
 * Exposes the back button for the top-left room-selection view.
 */
using UnityEngine;

public class LeftTopRSVP : LobbyMenuVP
{
	[Header("Buttons")]
	public UIButtonX BackButton;
}
