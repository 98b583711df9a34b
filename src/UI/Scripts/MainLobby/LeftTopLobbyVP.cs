/*
 * Inspector-assigned references for the top-left lobby menu's buttons and upgrade alert.
 */
using UnityEngine;

public class LeftTopLobbyVP : LobbyMenuVP {

    [Header("Buttons")]
	public UIButtonX OptionButton;
	public GameObject UpgradeAlert;
	public Transform GotoPublicCafe;
}
