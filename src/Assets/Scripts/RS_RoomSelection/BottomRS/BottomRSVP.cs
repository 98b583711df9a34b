/*
 * Holds the tip label and the four buttons wired by BottomRSController.
 */
using UnityEngine;

public class BottomRSVP : LobbyMenuVP
{
	public UILabel TipLabel;

    [Header("Buttons")]
    public UIButtonX ProfileMenuButton;
	public UIButtonX PostMenuButton;
    public UIButtonX FriendMenuButton;
    public UIButtonX RankingButton;
}
