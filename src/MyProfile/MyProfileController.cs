/*
 * Wires the profile menu: the controller shows its view when ReferenceManager raises
 * OpenMyProfileMenu and, when a NetworkSession instance exists, forwards nickname and avatar load
 * results to the view. Unsubscribe removes the same handlers.
 */
using UnityEngine;
using LordeTec;

public class MyProfileController : ComponentMenuController
{
    private MyProfileVP VP;

    public MyProfileController(MyProfileVP vp) : base (vp)
    {
        this.VP = vp;

        ReferenceManager.OpenMyProfileMenu += ShowView;

        // If no session exists at construction, the network hooks are skipped entirely.
        if (MonoSingleton<NetworkSession>.Verify()) {
            ReferenceManager.NicknameData += VP.NET_RS_CREATE_NICKNAME;
            MonoSingleton<NetworkSession>.Instant.Event.rs_avatar_load_event += VP.NET_RS_AVATAR_LOAD;
        }
    }

    public override void Unsubscribe()
    {
        ReferenceManager.OpenMyProfileMenu -= ShowView;

        if (MonoSingleton<NetworkSession>.Verify()) {
            ReferenceManager.NicknameData -= VP.NET_RS_CREATE_NICKNAME;
            MonoSingleton<NetworkSession>.Instant.Event.rs_avatar_load_event -= VP.NET_RS_AVATAR_LOAD;
        }
    }

    public override void ShowView()
    {
        base.ShowView();
    }

    public override void HideView()
    {
        base.HideView();
    }
}
