/*
 * Binds the share buttons of a SocialPlatformVP. Every button click runs the callback passed to
 * the constructor. OnClickSocial opens the KakaoStory or KakaoTalk share popup depending on which
 * button raised the current click.
 */
using UnityEngine;

public class SocialPlatformController : Controller
{
    SocialPlatformVP VP;

    public SocialPlatformController(SocialPlatformVP vp, EventDelegate.Callback dele)
    {
        VP = vp;

        foreach(UIButtonX b in VP.SocialButtons())
        {
            b.Clicked += () => { dele(); };
        }
    }

    public void OnClickSocial(FacebookPlatform.PostType messageType)
    {
        // UIButton.current is the button whose handler is running; a click from any other button,
        // FacebookButton included, opens nothing.
        if (UIButton.current == VP.KakaoStoryButton)
        {
            ReferenceManager.ShowKakaoStorySharePopup(messageType);
        }
        else if (UIButton.current == VP.KakaotalkButton)
        {
            ReferenceManager.ShowKakaotalkSharePopup(messageType);
        }
    }


    #region Controller members

    public override void Unsubscribe()
    {
    }

    protected override void InitData()
    {
    }
    protected override void ResetData()
    {
    }
    #endregion
}
