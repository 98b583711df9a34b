/*
 * Wraps the GLink shared instance. Initialize installs a static delegate that forwards SDK
 * callbacks to the listener given with the latest article post, and turns off the widget-on-unload
 * and widget video recording options. The post methods act only when a recorded video exists,
 * building a localized title and body from the account nickname and the latest shot name.
 */
using UnityEngine;

public class NCSDK_Manager : ScriptSingleton<NCSDK_Manager>
{
	public enum ListenerType
	{
		PostedArticleListener,
	}

    public delegate void GLinkListenerDelegate(ListenerType type, params object[] obj);
    /// <summary>
    /// Null until Initialize runs; after that it always points at GLinkListenerReceiver.
    /// </summary>
    public static GLinkListenerDelegate GLinkListener { get; private set; }

    /// <summary>
    /// Each post call made with a recorded video overwrites this, even with null, which stops
    /// forwarding.
    /// </summary>
    private GLinkListenerDelegate backupGLinkListener = null;

    public void Initialize()
    {
        backupGLinkListener = null;
        GLinkListener = new GLinkListenerDelegate(GLinkListenerReceiver);
        SetShowWidgetWhenUnloadSDK(false);
        SetUseWidgetVideoRecord(false);
    }

    public void SetShowWidgetWhenUnloadSDK(bool sw)
    {
        GLink.sharedInstance().setShowWidgetWhenUnloadSDK(sw);
    }

    public void SetUseWidgetVideoRecord(bool sw)
    {
        GLink.sharedInstance().setUseWidgetVideoRecord(sw);
    }

    public void StartWidget()
    {
        GLink.sharedInstance().startWidget();
    }

    public void StopWidget()
    {
        GLink.sharedInstance().stopWidget();
    }

    public void ExecuteHome()
    {
        GLink.sharedInstance().executeHome();
    }

    public void ExecuteNotice()
    {
        GLink.sharedInstance().executeNotice();
    }

    public void ExecuteArticlePostWithVideo(GLinkListenerDelegate listener = null)
    {
        // With no recorded video, nothing is posted and the previous listener stays in place.
        if(EveryplayManager.IsRecordedVideo() == true)
        {
            backupGLinkListener = listener;

            string nickname = MonoSingleton<LordeTec.NetData>.Instant.AccountProfile.account.nickName;

            string subject = MonoSingleton<LordeTec.NetData>.Instant.latestShotMetaData.shotName;

            string videoPath = EveryplayManager.GetRecordedVideoPath();
            // The title formats the nickname and the shot name, while the body formats the
            // nickname only.
            GLink.sharedInstance().executeArticlePostWithVideo(
                65,
                string.Format(Localization.Get("22010136"), nickname, subject),
                string.Format(Localization.Get("22010137"), nickname),
                videoPath
                );
        }
    }

    public void ExecuteArticlePostWithVideoLink(GLinkListenerDelegate listener = null)
    {
        if (EveryplayManager.IsRecordedVideo() == true)
        {
            backupGLinkListener = listener;

            string nickname = MonoSingleton<LordeTec.NetData>.Instant.AccountProfile.account.nickName;

            string subject = MonoSingleton<LordeTec.NetData>.Instant.latestShotMetaData.shotName;

            string videoPath = EveryplayManager.GetRecordedVideoPath();
            string videoLink = MonoSingleton<FacebookPlatform>.Instant.GetYoutubeVideoLink();
            // The body carries the nickname and the link from FacebookPlatform, in place of the
            // plain text used by the other post method.
            string content = string.Format(Localization.Get("22010138"), nickname, videoLink);

            GLink.sharedInstance().executeArticlePostWithVideo(
                65,
                string.Format(Localization.Get("22010136"), nickname, subject),
                content,
                videoPath
                );
        }
    }

    private void GLinkListenerReceiver(ListenerType type, params object[] obj)
    {
        // Callbacks that arrive when no listener is stored are dropped.
        if (backupGLinkListener != null)
        {
            backupGLinkListener.Invoke(type, obj);
        }
    }
}
