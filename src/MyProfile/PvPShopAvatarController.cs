/*
 * Connects the avatar shop view to the network session: avatar set and avatar create responses go
 * straight to the view's handlers. Showing or hiding the controller runs the base step and then
 * shows or hides the view. InitData and ResetData do no setup.
 */
using UnityEngine;
using LordeTec;

public class PvPShopAvatarController : Controller
{
    PvPShopAvatarVP VP;

    public PvPShopAvatarController(PvPShopAvatarVP vp)
    {
        VP = vp;
        if (MonoSingleton<NetworkSession>.Verify()) {
            MonoSingleton<NetworkSession>.Instant.Event.rs_avatar_set_event += VP.NET_RS_AVATAR_SET;
            MonoSingleton<NetworkSession>.Instant.Event.rs_avatar_create_event += VP.NET_RS_AVATAR_CREATE;
        }
    }

    public override void Unsubscribe()
    {
        if (MonoSingleton<NetworkSession>.Verify()) {
            MonoSingleton<NetworkSession>.Instant.Event.rs_avatar_set_event -= VP.NET_RS_AVATAR_SET;
            MonoSingleton<NetworkSession>.Instant.Event.rs_avatar_create_event -= VP.NET_RS_AVATAR_CREATE;
        }
    }

    public override void ShowView()
    {
        base.ShowView();
        VP.Show();
    }

    public override void HideView()
    {
        base.HideView();
        VP.Hide();
    }

    protected override void InitData()
    {
    }

    protected override void ResetData()
    {
    }
}
