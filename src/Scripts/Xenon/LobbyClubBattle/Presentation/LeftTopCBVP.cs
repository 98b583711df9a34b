/*
 * Holds the back button for the left-top club battle view.
 */
using UnityEngine;

public class LeftTopCBVP : LobbyMenuVP
{
    [Header("Buttons")]
    public UIButtonX BackButton;
}
