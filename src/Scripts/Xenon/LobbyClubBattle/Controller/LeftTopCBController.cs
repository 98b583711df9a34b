/*
 * Binds the left-top club battle view and sets a 0.3-second animation duration.
 */
using UnityEngine;

public class LeftTopCBController : LobbyMenuController
{
    public LeftTopCBVP VP;
    public LeftTopCBController(LeftTopCBVP lobbyMenuVP) : base(lobbyMenuVP)
    {
        VP = lobbyMenuVP;

        AnimationDuration = 0.3f;
    }
}
