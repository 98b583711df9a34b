/*
 * Controls the Facebook friend tab: it toggles the logged-in and logged-out panels, shows
 * present-send counts and fills a recycled friend list. ShowView requests friend data through
 * FriendMenuModel. When ReferenceManager raises KakaoFriendDataReady, PopulateData sizes the list
 * and SetData binds each pooled card by index. The login button runs the Facebook login and, on
 * success, asks the server to verify it.
 */
using UnityEngine;
using LordeTec;

public class FacebookFriendMenuController : WrapContentController 
{
	FacebookFriendMenuVP VP;
		
	public FacebookFriendMenuController (FacebookFriendMenuVP wrapContentVP) : base (wrapContentVP)
	{
		// These three subscriptions are removed again in Unsubscribe.
		ReferenceManager.KakaoFriendDataReady += PopulateData;
		ReferenceManager.FBFriendEndData += PresentData;
        ReferenceManager.SendPostSuccess += UpdatePresentSendCount;
		VP = wrapContentVP;
		VP.FBLoginButton.Clicked += LoginFacebook;
	}
    public override void Unsubscribe()
    {
        ReferenceManager.KakaoFriendDataReady -= PopulateData;
        ReferenceManager.FBFriendEndData -= PresentData;
        ReferenceManager.SendPostSuccess -= UpdatePresentSendCount;

    }
    public override void ShowView()
    {
        // The logged-in panel is chosen when loginType equals Login_Kakao; otherwise the login
        // panel shows and no friend data is requested.
        bool isFBLoggedIn = GlobalGameData.Instant.loginType == LoginType.Login_Kakao;
        VP.LoggedIn.SetActive(isFBLoggedIn);
        VP.NotLoggedIn.SetActive(!isFBLoggedIn);

        VP.Show();
        UpdatePresentSendCount();

        if (!isFBLoggedIn)
            return;

        // base.InitData is called directly because this class overrides InitData with an empty
        // body.
        base.InitData();
        FriendMenuModel.RequestKakaoFriendData();
    }
	
	public override void HideView()
	{
		VP.Hide();
	}
	
	public override void InitData()
	{
	}
	
	public void InFocus()
	{
	}
	
	public void ResetData()
	{
	}
	
	protected override void PopulateData()
	{
        // Data events that arrive while the tab is hidden are ignored; the next ShowView requests
        // the data again.
        if (!VP.IsActive)
            return;

		VP.ScrollView.ResetPosition();
        // The nickName count sizes the list, and a count of zero shows the no-friend label.
        dataCount = NetData.Instant.KAppFriends.nickName.Count;
        VP.NoFriendLabel.SetActive(dataCount == 0);
		base.PopulateData();
	}
	
	protected override void SetItemData(GameObject go, int wrapIndex, int realIndex)
	{
		base.SetItemData(go, wrapIndex, realIndex);
		if(!VP.WrapContent.enabled)
		{
			return;
		}		
	}
	
	protected override void SetData(Transform scrollItemTransform, int wrapIndex, int realIndex)
	{
		base.SetData(scrollItemTransform, wrapIndex, realIndex);	
		
		// wrapIndex picks the pooled card from the cached FriendCards array, and realIndex picks
		// the friend entry that card shows.
		VP.FriendCards()[wrapIndex].Set(realIndex);	
	}

	void PresentData(rs_facebook_friend_list_end data)
	{
        if (!VP.IsActive)
            return;
        else
        {
            UpdatePresentSendCount();
        }
    }

    void UpdatePresentSendCount()
    {
        // Both format strings come from Localization; with 3 presents sent out of 10 total, the
        // first label gets 3 and 10 and the second gets 10.
        VP.SendableCountLabel.text = string.Format(Localization.Get("22000312"), UIModelManager.SendPostMenu.sentPresentFBFriendCount, UIModelManager.SendPostMenu.sentTotalFBFriendCount);
        VP.SendableCountTotalLabel.text = string.Format(Localization.Get("22000313"), UIModelManager.SendPostMenu.sentTotalFBFriendCount);
    }
    void LoginFacebook()
	{
		// The loading screen stays up until OnFacebookLoginCallBack hides it, whatever the result.
		PopupManager.Instant.AddLoadingScreen(true);
        FacebookPlatform.Instant.Login(OnFacebookLoginCallBack);
	}
	
    void OnFacebookLoginCallBack(Facebook.Unity.IResult result)
    {
		PopupManager.Instant.HideLoadingScreen();
        // Success asks the server to verify the login; an error shows a toast; a null or cancelled
        // result shows nothing.
        if (result != null && !result.Cancelled && string.IsNullOrEmpty(result.Error))
        {
            LogFile.Write("FB Login Callback Lobby : " + result.RawResult);
			NetworkSession.Instant.RQ_FACEBOOK_VERIFY();
        }
        else if (result != null && !result.Cancelled)
        {
			PopupManager.Instant.AddToastMsg(null, Localization.Get("20000005"));
        }
    }
}
