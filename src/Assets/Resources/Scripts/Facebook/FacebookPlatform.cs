using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using LordeTec;

/// <summary>
/// Name : FacebookPlatform<br/>
/// Description : Facebook 관련 모든 API 들을 이곳에서 호출<br/>
/// </summary>

public class FacebookPlatform : MonoSingleton<FacebookPlatform>
{
    public struct FacebookUserInfo
    {
        public string accessToken;
        public string userId;

        public string nickName { get { return PlayerPrefsX.GetString("FacebookName", string.Empty); } }
        public string profileURL
        {
            get 
            {
                return PlayerPrefsX.GetString("FacebookProfile", string.Empty);
            }
        }

        public void ClearData()
        {
            accessToken = string.Empty;
            userId = string.Empty;
            PlayerPrefsX.DeleteKey("FacebookName");
            PlayerPrefsX.DeleteKey("FacebookProfile");
            PlayerPrefsX.DeleteKey("FacebookEmail");
        }
    }

    private FacebookUserInfo myInfo = new FacebookUserInfo();
    private int requestOffset = 0;
    private FacebookDelegate<IResult> mediateCallback;
    private bool onceRegister = true;
    private readonly int limitSize = 100;

    public bool IsInitialized { get { return FB.IsInitialized; } }
    public bool IsLoggedIn { get { return FB.IsLoggedIn; } }
    public FacebookUserInfo MyInfo { get { return myInfo; } }

    public int FacebookInviteCount { get; set; }


    public void Initialize()
    {
        if (!FB.IsInitialized)
        {
            try
            {
                FB.Init(InitCallback, OnHideUnity);
                ShereEventRegister();
            }
            catch (Exception ex)
            {
                Debug.LogWarning("Facebook Init Error: " + ex.Message);
                LogFile.Write("Facebook Init Error: " + ex.Message);
#if UNITY_EDITOR
                UnityEditor.EditorApplication.isPlaying = false;
#elif UNITY_ANDROID
                UnityEngine.Application.Quit();
#endif
            }
        }
        else
        {
            InitCallback();
        }
    }

    public enum PostType 
    { 
        None,
        MiniGame,               // 미니게임시
        LevelUP,                // 레벨업
        Winner,                 // 금메달 획득
        Ranking,                // 리그 랭킹상승
        ReverseRanking,         // 리그 역전
        BuyGoods,               // 상품 구매
        WithVideo,              // 동영상 포스팅 (Step3 : 영상업로드후 콜백 body에 추가)
        WithVideoLink,           // 리플레이 링크공유
    }

    public void Login(FacebookDelegate<IResult> callback)
    {
        mediateCallback = callback;

        var permission = new List<string>() { "email", "public_profile", "user_friends" };
        FB.LogInWithReadPermissions(permission, LoginCallback);
    }

    public void Logout()
    {
        if (FB.IsLoggedIn)
        {
            FB.LogOut();
        }

        myInfo.ClearData();
    }

    public void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }

    public bool IsPublish()
    {
        bool retVal = false;

        if (AccessToken.CurrentAccessToken != null)
        {
            foreach (string permission in AccessToken.CurrentAccessToken.Permissions)
            {
                if (permission.Equals("publish_actions"))
                {
                    retVal = true;
                    break;
                }
            }
        }

        return retVal;
    }

    /// <summary>
    ///  Share Message 만들기
    /// </summary>
    /// <param name="type">What has happened?</param>
    /// <returns>Final Message</returns>
    public string GetPostMessage(PostType type)
    {
        string finalMessage = string.Empty;

        switch (type)
        {
            case PostType.Winner:
                {
                    finalMessage = string.Format(Localization.Get("12500027"), UIModelManager.ShareInfo.CurrGameMode, UIModelManager.ShareInfo.CurrentRoomName, UIModelManager.ShareInfo.WonAmount.ToString() + Localization.Get("12500001"));
                    break;
                }
            case PostType.Ranking:
                {
                    finalMessage = string.Format(Localization.Get("12500028"), UIModelManager.ShareInfo.MyLeagueName, UIModelManager.ShareInfo.MyLeagueRank.ToString());
                    break;
                }
            case PostType.ReverseRanking:
                {
                    finalMessage = string.Format(Localization.Get("12500029"), UIModelManager.ShareInfo.MyRank.ToString());
                    break;
                }
            case PostType.MiniGame:
                {
                    finalMessage = string.Format(Localization.Get("12500025"), UIModelManager.ShareInfo.CurrMoneySource, UIModelManager.ShareInfo.EarnedAmount.ToString() + " " + UIModelManager.ShareInfo.MinigamePrizeType);
                    break;
                }
            case PostType.LevelUP:
                {
                    finalMessage = string.Format(Localization.Get("12500026"), UIModelManager.ShareInfo.Level.ToString());
                    break;
                }
            case PostType.BuyGoods:
                {
                    //테스트 코드
                    finalMessage = string.Format(Localization.Get("12500030"), "테스트 상품");
                    break;
                }
        }

        return finalMessage;
    }

    public void InviteByAppRequest(string inviteID, string message, FacebookDelegate<IAppRequestResult> callBack)
    {
        //기본으로 하기로함
        string title = message;

        var userIds = new List<string>() { inviteID };

        FB.AppRequest(
                      message: title,
                      to: userIds,
                      filters: null,
                      excludeIds: null,
                      maxRecipients: 0,
                      data: string.Empty,
                      title: string.Empty,
                      callback: callBack
                     );
    }

    public void SendAppRequest(string receiverID, string message, FacebookDelegate<IAppRequestResult> callBack)
    {
        var title = message;
        var userIds = new List<string>() { receiverID };

        FB.AppRequest(message: title
                     , to: userIds
                     , filters: null
                     , excludeIds: null
                     , maxRecipients: 0
                     , data: string.Empty
                     , title: string.Empty
                     , callback: callBack);
    }

    public void InviteByMobile(string url, FacebookDelegate<IAppInviteResult> callBack)
    {
        FB.Mobile.AppInvite(new Uri(url), callback: callBack);
    }

    /// <summary>
    /// Game Play Facebook 친구 초대 Dialog
    /// </summary>
    public void DialogInvitableFriends()
    {
        FB.AppRequest(message: "당구의신 같이 즐겨요~"
                    , to: null
                    , filters: null
                    , excludeIds: null
                    , maxRecipients: null
                    , data: null
                    , title: "당구의신 같이 즐겨요~"
                    , callback: DialogInvitableFriendsCallBack);
    }

    /// <summary>
    /// Game Play Facebook 친구 초대 Dialog Callback
    /// </summary>
    /// <param name="callBack"></param>
    public void DialogInvitableFriendsCallBack(IAppRequestResult callBack)
    {
    }

    /// <summary>
    /// Facebook에 게임을 설치하지 않은 유저를 가져옴
    /// </summary>
    /// <param name="callBack"></param>
    public void GetInvitableFriends(FacebookDelegate<IResult> callBack)
    {
        mediateCallback = callBack;

        NetData.Instant.KNoAppFriends.Clear();
        ProcessInvitableFriend();
    }


    /// <summary>
    /// Facebook에 게임을 설치한 유저를 가져옴
    /// </summary>
    /// <param name="callBack"></param>
    public void GetAppFriends(FacebookDelegate<IResult> callBack)
    {
        mediateCallback = callBack;

        requestOffset = 0;

        NetData.Instant.KAppFriendsRawData.userid.Clear();
        NetData.Instant.KAppFriendsRawData.messageBlocked.Clear();
        
        ProcessAppFriends();
    }

    /// <summary>
    /// 별도의 중계용 콜백을 설정할때 사용
    /// </summary>
    /// <param name="callBack"></param>
    public void SetMediateCallback(FacebookDelegate<IResult> callBack)
    {
        mediateCallback = callBack;
    }

    public static object FindObjectValue(IDictionary<string, object> dict, params string[] key)
    {
        object retVal = null;

        if (dict != null && key.Length > 0)
        {
            object value;
            dict.TryGetValue(key[0], out value);
            retVal = value;

            for (int i = 1; i < key.Length; i++)
            {
                if (value != null)
                {
                    try
                    {
                        Dictionary<string, object> objDict = (Dictionary<string, object>)value;
                        objDict.TryGetValue(key[i], out value);
                        retVal = value;
                    }
                    catch
                    {
                        break;
                    }
                }
                else
                {
                    break;
                }
            }
        }

        return retVal;
    }

    /// <summary>
    /// Share something with my friend in Facebook
    /// </summary>
    /// <param name="facebookID">Facebook ID</param>
    /// <param name="callBack">Share Callback</param>
    public void FeedShare(string facebookID, FacebookDelegate<IShareResult> callBack)
    {
        FB.FeedShare(toId: facebookID
                    , link: new Uri(Localization.Get("22000343"))
                    , linkName: Localization.Get("22000340")
                    , linkCaption: Localization.Get("22000342")
                    , linkDescription: Localization.Get("22000341")
                    , picture: null
                    , mediaSource: string.Empty
                    , callback: callBack);
    }

    public void FeedShareVideoLink(FacebookDelegate<IResult> callback = null)
    {
        mediateCallback = callback;
        backupType = FacebookPlatform.PostType.WithVideoLink;

        FB.FeedShare(toId: myInfo.userId
                    , link: new Uri(GetYoutubeVideoLink())
                    , linkName: youtubeTitle
                    , linkCaption: "Youtube"
                    , linkDescription: youtubeDesc
                    , picture: null
                    , mediaSource: string.Empty
                    , callback: FeedShareReceive);
    }

    public void PostVideo(FacebookDelegate<IResult> callback = null)
    {
        mediateCallback = callback;
        backupType = FacebookPlatform.PostType.WithVideo;

        if (IsPublish())
        {
            PopupManager.Instant.AddMsgBoxOkCancel(PostVideo_Step1, null, Localization.Get("22010139"), Localization.Get("22010140"), Localization.Get("22010141"));
        }
        else
        {
            Publish();
        }
    }

    public void PostVideoWithLink(FacebookDelegate<IResult> callback = null)
    {
        mediateCallback = callback;
        backupType = FacebookPlatform.PostType.WithVideoLink;

        if (IsPublish())
        {
            WritePost(string.Empty, GetYoutubeVideoLink(), OnReceiveTimelinePostSilentCallback);
        }
        else
        {
            Publish();
        }
    }

    #region Private Methods

    private void ShereEventRegister()
    {
        if (onceRegister)
        {
            onceRegister = false;
            
            ReferenceManager.OpenKakaoStorySharePopup +=  OnReceiveTimelinePost;
        }
    }

    private void GetMyProfile()
    {
        FB.API("me?fields=name,email,picture.width(200).height(200)", HttpMethod.GET, MyProfileCallback);

    }

    private IEnumerator FB_API_Get(string param, FacebookDelegate<IGraphResult> callback = null)
    {
        string baseUrl = "https://graph.facebook.com/v2.5/";
        string accessTocken = AccessToken.CurrentAccessToken != null ? "&access_token=" + AccessToken.CurrentAccessToken.TokenString : string.Empty;

        WWW www = new WWW(baseUrl + param + accessTocken);
        yield return www;

        callback(new GraphResult(www));
    }

    private IEnumerator FB_API_Video(string param, WWWForm wwwForm, FacebookDelegate<IGraphResult> callback = null)
    {
        string baseUrl = "https://graph-video.facebook.com/v2.5/";
        string fullUrl = string.Format("{0}{1}", baseUrl, param);
        wwwForm.AddField("access_token", AccessToken.CurrentAccessToken != null ? AccessToken.CurrentAccessToken.TokenString : string.Empty);

        WWW www = new WWW(fullUrl, wwwForm);
        yield return www;

        callback(new GraphResult(www));
    }

    private void ProcessInvitableFriend()
    {
        string graphPath = string.Empty;

        graphPath = "me?fields=invitable_friends.limit(" + limitSize.ToString() + "){id,name,picture.width(100).height(100){url}}";
        FB.API(graphPath, HttpMethod.GET, InvitableFriendsCallBack);
    }
    private void ProcessAppFriends()
    {
        string graphPath = string.Empty;

        graphPath = "me?fields=friends.offset(" + requestOffset.ToString() + ").limit(" + limitSize.ToString() + "){id,name,picture.width(100).height(100){url}}";
        FB.API(graphPath, HttpMethod.GET, AppFriendsCallBack);
    }

    private void Publish()
    {
        var permission = new List<string>() { "publish_actions" };
        FB.LogInWithPublishPermissions(permission, PublishCallBack);
    }

    private void WritePost(string postMessage, string link, FacebookDelegate<IGraphResult> callBack)
    {
        PopupManager.Instant.AddLoadingScreen();

        WWWForm wwwForm = new WWWForm();
        wwwForm.AddField("message", postMessage);
        wwwForm.AddField("link", link);

        FB.API("me/feed", HttpMethod.POST, callBack, wwwForm);
    }
    #endregion Private Methods

    #region Video Post System with Facebook

    FacebookUploadVideoPack fbVideoPack;
    FacebookPlatform.PostType backupType;

    public struct FacebookUploadVideoPack
    {
        public string upload_video_id;
        public string upload_video_session_id;
        public int upload_video_start_offset;
        public int upload_video_end_offset;

        FileInfo fi;
        BinaryReader br;
        int chunkNo;
        byte[] buffer;
        bool isRetry;

        public FacebookUploadVideoPack(FileInfo fileinfo)
        {
            chunkNo = 0;
            upload_video_id = string.Empty;
            upload_video_session_id = string.Empty;
            upload_video_start_offset = 0;
            upload_video_end_offset = 0;

            fi = fileinfo;

            if (fi.Exists)
            {
                br = new BinaryReader(fi.OpenRead());
            }
            else
            {
                br = null;
            }

            buffer = null;
            isRetry = false;
        }

        public void SetFlagRetry()
        {
            isRetry = true;
        }

        public byte[] ReadBytesVideo()
        {
            if (isRetry)
            {
                isRetry = false;
                return buffer;
            }

            if (br != null)
            {
                int nextByteCount = upload_video_end_offset - upload_video_start_offset;
                buffer = br.ReadBytes(nextByteCount);

                return buffer;
            }

            return null;
        }
        public void IncChunkNo()
        {
            ++chunkNo;
        }

        public string GetChunkName()
        {
            string chunkName = string.Empty;

            if (fi.Exists)
            {
                chunkName = string.Format("{0}{1}", fi.Name, chunkNo);
            }

            return chunkName;
        }

        public void CloseVideoFile()
        {
            if (br != null)
            {
                br.Close();
            }
        }

        public bool IsUploadFinish()
        {
            return upload_video_start_offset == upload_video_end_offset;
        }
    }

    private void PostVideo_Step1()
    {
        string recordedVideoPath = EveryplayManager.GetRecordedVideoPath();

        if (string.IsNullOrEmpty(recordedVideoPath))
        {
            PopupManager.Instant.AddToastMsg(null, Localization.Get("22010142"));
            return;
        }

        FileInfo newFile = new FileInfo(recordedVideoPath);
        if (!newFile.Exists)
        {
            PopupManager.Instant.AddToastMsg(null, Localization.Get("22010143"));
            return;
        }

        fbVideoPack = new FacebookUploadVideoPack(newFile);

        WWWForm wwwForm = new WWWForm();
        wwwForm.AddField("upload_phase", "start");
        wwwForm.AddField("file_size", (int)newFile.Length);

        StartCoroutine(FB_API_Video("me/videos", wwwForm, OnReceive_PostVideo_Step1));
    }

    private void PostVideo_Step2()
    {
        WWWForm wwwForm2 = new WWWForm();
        wwwForm2.AddField("upload_phase", "transfer");
        wwwForm2.AddField("start_offset", fbVideoPack.upload_video_start_offset);
        wwwForm2.AddField("upload_session_id", fbVideoPack.upload_video_session_id);
        wwwForm2.AddBinaryData("video_file_chunk", fbVideoPack.ReadBytesVideo(), fbVideoPack.GetChunkName());

        StartCoroutine(FB_API_Video("me/videos", wwwForm2, OnReceive_PostVideo_Step2));
    }

    private void PostVideo_Step3()
    {
        fbVideoPack.CloseVideoFile();

        WWWForm wwwForm3 = new WWWForm();
        wwwForm3.AddField("upload_phase", "finish");
        wwwForm3.AddField("upload_session_id", fbVideoPack.upload_video_session_id);

        StartCoroutine(FB_API_Video("me/videos", wwwForm3, OnReceive_PostVideo_Step3));
    }
    #endregion

    #region CallBack
    private void InitCallback()
    {
        if (FB.IsInitialized)
        {
            if (AccessToken.CurrentAccessToken != null)
            {
                myInfo.accessToken = AccessToken.CurrentAccessToken.TokenString;
                myInfo.userId = AccessToken.CurrentAccessToken.UserId;

                var profile = NetData.Instant.AccountProfile.account;
                profile.profileURL = myInfo.profileURL;

                LogFile.Write(string.Format("FB Initialize Setting : \n{0}\n{1}\n{2}", MyInfo.userId, MyInfo.nickName, MyInfo.profileURL));
            }
            
            if (FB.IsLoggedIn)
            {
                //Load My Profile
                GetMyProfile();
            }

            //Facebook AppLink
            FB.ActivateApp();
        }
        else
        {
#if UNITY_EDITOR
            UnityEditor.EditorApplication.isPlaying = false;
#elif UNITY_ANDROID
            UnityEngine.Application.Quit();
#endif
        }
    }

    private void LoginCallback(ILoginResult result)
    {
        if (result != null && !result.Cancelled && string.IsNullOrEmpty(result.Error))
        {
            GetMyProfile();
        } 
        else if (result.Cancelled)
        {
            if (mediateCallback != null)
            {
                mediateCallback(result);
            }
        }
        else
        {
#if UNITY_EDITOR
            UnityEditor.EditorApplication.isPlaying = false;
#elif UNITY_ANDROID
            UnityEngine.Application.Quit();
#endif
        }
    }

    private void MyProfileCallback(IResult result)
    {
        if (result != null && string.IsNullOrEmpty(result.Error))
        {
            if (result.ResultDictionary != null)
            {
                myInfo.accessToken = AccessToken.CurrentAccessToken.TokenString;
                myInfo.userId = AccessToken.CurrentAccessToken.UserId;

                if (result.ResultDictionary.ContainsKey("name"))
                {
                    PlayerPrefsX.SetString("FacebookName", (string)result.ResultDictionary["name"]);
                }
                PlayerPrefsX.SetString("FacebookProfile", (string)FindObjectValue(result.ResultDictionary, "picture", "data", "url"));

                if (result.ResultDictionary.ContainsKey("email"))
                {
                    PlayerPrefsX.SetString("FacebookEmail", (string)result.ResultDictionary["email"]);
                }

                var profile = NetData.Instant.AccountProfile.account;
                profile.profileURL = myInfo.profileURL;

                LogFile.Write(string.Format("FB Login Data Setting : \n{0}\n{1}\n{2}", MyInfo.userId, MyInfo.nickName, MyInfo.profileURL));
            }
        }
        else
        {
            if (IsLoggedIn)
            {
                Logout();
            }

            LogFile.Write("FB Load Profile Error!" + ((result != null) ? " : " + result.Error : string.Empty));
        }

        if (mediateCallback != null)
        {
            mediateCallback(result);
        }
    }

    private void PublishCallBack(IResult result)
    {
        if (result != null && !result.Cancelled && string.IsNullOrEmpty(result.Error))
        {
            if (backupType == FacebookPlatform.PostType.WithVideo)
            {
                PostVideo(mediateCallback);
            }
            else if (backupType == FacebookPlatform.PostType.WithVideoLink)
            { 
                PostVideoWithLink(mediateCallback);
            }
            else
            { 
                OnReceiveTimelinePost(backupType);
                backupType = FacebookPlatform.PostType.None;
            }
        }
    }

    private void FeedShareReceive(IShareResult result)
    {
        if (mediateCallback != null)
        {
            mediateCallback(result);
        }
    }

    private void InvitableFriendsCallBack(IGraphResult result)
    {
        if (result != null && string.IsNullOrEmpty(result.Error) && result.ResultDictionary != null && result.ResultDictionary.ContainsKey("invitable_friends"))
        {
            Dictionary<string, object> nonAppFriends_member, dict;
            List<object> friendMemberData;

            dict = result.ResultDictionary["invitable_friends"] as Dictionary<string, object>;
            friendMemberData = dict["data"] as List<object>;

            for (int loopCount = 0; loopCount < friendMemberData.Count; ++loopCount)
            {
                nonAppFriends_member = friendMemberData[loopCount] as Dictionary<string, object>;

                //Non App
                NetData.Instant.KNoAppFriends.userid.Add((string)FindObjectValue(nonAppFriends_member, "id"));
                NetData.Instant.KNoAppFriends.nickname.Add((string)FindObjectValue(nonAppFriends_member, "name"));
                NetData.Instant.KNoAppFriends.profileImageUrl.Add((string)FindObjectValue(nonAppFriends_member, "picture", "data", "url"));
            }
        }

        if (mediateCallback != null)
        {
            mediateCallback(result);
        }
    }

    private void AppFriendsCallBack(IGraphResult result)
    {
        if (result != null && string.IsNullOrEmpty(result.Error) && result.ResultDictionary != null && result.ResultDictionary.ContainsKey("friends"))
        {
            Dictionary<string, object> friendsMember, dict;
            List<object> friendMemberData;

            dict = result.ResultDictionary["friends"] as Dictionary<string, object>;
            friendMemberData = dict["data"] as List<object>;

            for (int loopCount = 0; loopCount < friendMemberData.Count; ++loopCount)
            {
                friendsMember = friendMemberData[loopCount] as Dictionary<string, object>;

                NetData.Instant.KAppFriendsRawData.userid.Add((string)FindObjectValue(friendsMember, "id"));
                NetData.Instant.KAppFriendsRawData.messageBlocked.Add(true);
            }

            //페이징
            object count = FindObjectValue(dict, "summary", "total_count");
            if (count != null && requestOffset < Int64.Parse(count.ToString()))
            {
                requestOffset += limitSize;
                ProcessAppFriends();
                return;
            }
        }

        RankingMenuModel.RequestRankData(RankType.FRIEND);
        //여기서 콜백 처리
        if (mediateCallback != null)
        {
            mediateCallback(result);
        }
    }

    /// <summary>
    /// FB 타임라인에 글 포스팅
    /// </summary>
    /// <param name="type"></param>
    private void OnReceiveTimelinePost(FacebookPlatform.PostType type)
    {
        backupType = type;

        if (IsPublish())
        {
            PopupManager.Instant.AddMsgBoxOkCancel(OnReceiveTimelinePostDlg, null, GetPostMessage(type), Localization.Get("10200006"), Localization.Get("22000118"));
        }
        else
        {
            Publish();
        }
    }

    private void OnReceiveTimelinePostDlg()
    {
        WritePost(GetPostMessage(backupType), string.Empty, OnReceiveTimelinePostCallback);  
    }

    private void OnReceiveTimelinePostCallback(IResult result)
    {
        PopupManager.Instant.HideLoadingScreen();

        if (result != null && string.IsNullOrEmpty(result.Error))
        {
            PopupManager.Instant.AddToastMsg(null, Localization.Get("22010119"));
        }
        else
        {
            PopupManager.Instant.AddToastMsg(null, Localization.Get("22010120"));
        }

        if (mediateCallback != null)
        {
            mediateCallback(result);
        }
    }

    private void OnReceiveTimelinePostSilentCallback(IResult result)
    {
        PopupManager.Instant.HideLoadingScreen();

        if (mediateCallback != null)
        {
            mediateCallback(result);
        }
    }

    private void OnReceive_PostVideo_Step1(IResult result)
    {
        LogFile.Write(result.RawResult);

        if (string.IsNullOrEmpty(result.Error) && !result.Cancelled)
        {
            fbVideoPack.upload_video_id = (string)FindObjectValue(result.ResultDictionary, "video_id");
            fbVideoPack.upload_video_start_offset = Int32.Parse((string)FindObjectValue(result.ResultDictionary, "start_offset"));
            fbVideoPack.upload_video_end_offset = Int32.Parse((string)FindObjectValue(result.ResultDictionary, "end_offset"));
            fbVideoPack.upload_video_session_id = (string)FindObjectValue(result.ResultDictionary, "upload_session_id");

            PostVideo_Step2();
            PopupManager.Instant.AddLoadingScreen();
        }
        else
        {
            fbVideoPack.CloseVideoFile();
            PopupManager.Instant.AddMsgBoxOk(null, result.Error, Localization.Get("10200006"));
        }
    }
      
    private void OnReceive_PostVideo_Step2(IResult result)
    {
        LogFile.Write(result.RawResult);

        if (string.IsNullOrEmpty(result.Error) && !result.Cancelled)
        {
            fbVideoPack.upload_video_start_offset = Int32.Parse((string)FindObjectValue(result.ResultDictionary, "start_offset"));
            fbVideoPack.upload_video_end_offset = Int32.Parse((string)FindObjectValue(result.ResultDictionary, "end_offset"));

            if (fbVideoPack.IsUploadFinish())
            {
                PostVideo_Step3();
            }
            else
            {
                fbVideoPack.IncChunkNo();
                PostVideo_Step2();
            }
        }
        else
        {
            PopupManager.Instant.AddMsgBoxOkCancel(
                () =>
                {
                    fbVideoPack.SetFlagRetry();
                    PostVideo_Step2();
                }
                , () =>
                {
                    fbVideoPack.CloseVideoFile();
                    PopupManager.Instant.HideLoadingScreen();
                }
                , Localization.Get("22010121"), Localization.Get("10200006"), Localization.Get("22000118"));
        }
    }

    private void OnReceive_PostVideo_Step3(IResult result)
    {
        LogFile.Write(result.RawResult);

        PopupManager.Instant.HideLoadingScreen();

        if (string.IsNullOrEmpty(result.Error) && !result.Cancelled)
        {
            if (mediateCallback != null)
            {
                mediateCallback(result);
            }

            mediateCallback = null;
        }
        else
        {
            PopupManager.Instant.AddMsgBoxOk(null, result.Error, Localization.Get("10200006"));
        }
    }
    #endregion
    #region Youtube Upload System

    public string youtubeVideoID { get; private set; }
    FacebookDelegate<IResult> youtubeVideoCallback;
    public int selectedMetaIndex { get; set; }

    string youtubeTitle
    {
        get 
        {
            string userName = NetData.Instant.AccountProfile.account.nickName;
            string shotName = NetData.Instant.latestShotMetaData.shotName;

            return userName + ":" + shotName;
        }
    }

    string youtubeDesc
    {
        get
        {
            string userName = NetData.Instant.AccountProfile.account.nickName;
            return string.Format(Localization.Get("22010137"), userName);
        }
    }

    public void SetYoutubeVideoID(string vid)
    {
        ShotRecordManager.Instant.SetRecordVID(selectedMetaIndex, vid);

        youtubeVideoID = vid;
        LogFile.Write("SetYoutubeVideoID : " + selectedMetaIndex + " " + vid);
    }

    public string GetYoutubeVideoLink()
    {
        return string.Format("https://www.youtube.com/watch?v={0}", youtubeVideoID);
    }

    AndroidJavaObject unityActivity;

    public void GoogleOauth(FacebookDelegate<IResult> youtubeVideoCallback)
    {
        if (unityActivity == null)
        {
            AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            if (UnityPlayer != null)
            {
                unityActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            }
        }

        if (unityActivity != null)
        {
            this.youtubeVideoCallback = youtubeVideoCallback;
            unityActivity.Call("GetGoogleOauthOrToken");    //Refresh Token을 받던가 OAuth를 받아옴. 이건 Java에 요청하는거임
        }
    }

    public void UploadYoutube()
    {
        StartCoroutine("UploadYoutube_Step");
    }

    IEnumerator UploadYoutube_Step()
    {
        FileStream fs = File.OpenRead(EveryplayManager.GetRecordedVideoPath());

        if (string.IsNullOrEmpty(NORDEVEXAndroidManager.GoogleOauthToken))
        {
            fs.Close();
            PopupManager.Instant.AddToastMsg(null, Localization.Get("22010144"));
            yield break;
        }

        byte[] fileData = new byte[fs.Length];
        yield return fs.Read(fileData, 0, fileData.Length);
        fs.Close();

        var jsonMain = new Dictionary<string, object>();
        jsonMain.Add("snippet", new Dictionary<string, object>());
        jsonMain.Add("status", new Dictionary<string, object>());

        var child_snippet = ((Dictionary<string, object>)jsonMain["snippet"]);
        child_snippet.Add("title", youtubeTitle);
        child_snippet.Add("description", youtubeDesc);
        child_snippet.Add("tags", PAM.Instant.GetYoutubeHashTag());
        child_snippet.Add("categoryId", "20");

        var child_status = ((Dictionary<string, object>)jsonMain["status"]);
        child_status.Add("privacyStatus", "public");
        child_status.Add("embeddable", "True");
        child_status.Add("license", "youtube");

        string jsonString = EveryplayMiniJSON.Json.Serialize(jsonMain);
        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers.Add("Host", "www.googleapis.com");
        headers.Add("Authorization", string.Format("Bearer {0}", NORDEVEXAndroidManager.GoogleOauthToken));
        headers.Add("Content-Length", jsonString.Length.ToString());
        headers.Add("Content-Type", "application/json; charset=UTF-8");
        headers.Add("X-Upload-Content-Length", fileData.Length.ToString());
        headers.Add("X-Upload-Content-Type", "video/*");

        WWW www = new WWW("https://www.googleapis.com/upload/youtube/v3/videos?uploadType=resumable&part=snippet,status,contentDetails", Encoding.UTF8.GetBytes(jsonString), headers);
        yield return www;

        string readyStatus;
        www.responseHeaders.TryGetValue("STATUS", out readyStatus);
        LogFile.Write(string.Format("Youtube Video Upload Ready : {0}", readyStatus));
        if (readyStatus != null && readyStatus.Contains("200 OK"))
        {
            string address = www.responseHeaders["LOCATION"];

            headers = new Dictionary<string, string>();
            headers.Add("Authorization", string.Format("Bearer {0}", NORDEVEXAndroidManager.GoogleOauthToken));
            headers.Add("Content-Length", fileData.Length.ToString());
            headers.Add("Content-Type", "video/*");

            WWW uploadWWW = new WWW(address, fileData, headers);
            PopupManager.Instant.AddLoadingScreen(true);
            yield return uploadWWW;

            string uploadStatus;
            uploadWWW.responseHeaders.TryGetValue("STATUS", out uploadStatus);
            LogFile.Write(string.Format("Youtube Video Uploaded : {0}", uploadStatus));

            if (uploadWWW.isDone)
            {
                PopupManager.Instant.HideLoadingScreen();
            }

            if (uploadStatus != null && uploadStatus.Contains("200 OK"))
            {
                SetYoutubeVideoID(uploadWWW.responseHeaders["X-GOOG-CORRELATION-ID"]);
                CallYoutubeDelegate(true);
            }
            else
            {
                CallYoutubeDelegate(false);
            }
        }
        else if (www.text.Contains("youtubeSignupRequired"))
        {
            //구글아이디 유저중에 계정에 유튜브 채널이 없는 경우
            CallYoutubeDelegate("NeedCreateChannel");
        }
        else
        {
            CallYoutubeDelegate(false);
        }

        yield return null;
    }

    private void CallYoutubeDelegate(bool isSuccess)
    {
        CallYoutubeDelegate(isSuccess.ToString());
    }

    private void CallYoutubeDelegate(string message)
    {
        if (youtubeVideoCallback != null)
        {
            var resultContainer = new ResultContainer(message);
            youtubeVideoCallback(new AppRequestResult(resultContainer)); //String으로 응답값을 전달하기 위해서 IAppRequestResult 임을 속여서 사용
        }
    }

    public void CancelUploadYoutube()
    {
        CallYoutubeDelegate("Cancel");
    }
    #endregion
}
