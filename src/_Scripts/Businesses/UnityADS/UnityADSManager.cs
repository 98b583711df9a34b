/*
 * Drives a rewarded-video ad button in the lobby. It asks the server for today's watch info and
 * turns the reply into one of four states that set the chest animation, badge and notice text.
 * While in CHARGE it counts down each frame until an ad is allowed again. ShowAd checks the scene
 * and state, sets a button-block flag, and picks Google AdMob or AppLovin, weighted by percentages
 * read from PAM at start. AppLovin's completion event sends a reward request; the server's reply
 * triggers a fresh info request and shows the payout or an error toast.
 */
using System;
using UnityEngine;
using LordeTec;

public class UnityADSManager : MonoBehaviour
{
    private static UnityADSManager instant = null;
    public static UnityADSManager Instant
    {
        get
        {
            // Lazy lookup: the first access searches the scene for an existing component and, if
            // none is found, creates a new GameObject named after the type and adds one. Verify
            // goes through this getter, so calling it can create the manager.
            if (instant == null)
            {
                instant = FindObjectOfType(typeof(UnityADSManager)) as UnityADSManager;
                if (instant == null)
                {
                    GameObject obj = new GameObject();
                    obj.name = typeof(UnityADSManager).ToString();
                    instant = obj.AddComponent(typeof(UnityADSManager)) as UnityADSManager;
                }
            }

            return instant;
        }
    }

    public static bool Verify() { return Instant != null; }


    //////////////////////
    // 보상형 동영상 UI 정리
    //////////////////////
    public UILabel Notice;
    public Transform AlarmIcon;
    public UILabel AlertLabel;

    public Transform ChestImage;

    private const string AndroidID = "YOUR_ANDROID_GAME_ID";
    private const string AppleID = "YOUR_IOS_GAME_ID";

    private void Start()
    {
        // AppLovin events are routed to this object by its name, which is how
        // onAppLovinEventReceived gets called. Preloading here lets IsPreloadedInterstitialVideo
        // report true by the time the player taps the button.
        AppLovin.InitializeSdk();
        AppLovin.SetUnityAdListener(this.gameObject.name);
        AppLovin.PreloadInterstitial();

        rewardScale = 0;
     
        My_Watch_Cnt = 0;
        Max_Watch_Cnt = 0;
        Remain_Cnt = 0;

        // Placeholder wait of one hour. The state stays INIT until the server reply arrives, and
        // Refresh does nothing in INIT.
        watchTime = DateTime.Now.AddSeconds(3600);
        unityState = UnityADS_State.INIT;
        GOOGLE_PER = PAM.Instant.GetGoogleAdsPer();
        APPLOVIN_PER = PAM.Instant.GetApplovinAdsPer();

        // Handlers are attached before the request is sent so the reply cannot arrive unheard.
        MonoSingleton<NetworkSession>.Instant.Event.rs_ads_event_info += NET_RS_ADS_EVENT_INFO;
        MonoSingleton<NetworkSession>.Instant.Event.rs_ads_event += NET_RS_ADS_EVENT;
        MonoSingleton<NetworkSession>.Instant.On_rq_ads_event_info();
    }

    void OnDestroy()
    {
        if(MonoSingleton<NetworkSession>.Verify())
        {
            MonoSingleton<NetworkSession>.Instant.Event.rs_ads_event_info -= NET_RS_ADS_EVENT_INFO;
            MonoSingleton<NetworkSession>.Instant.Event.rs_ads_event -= NET_RS_ADS_EVENT;
        }

        // Clearing the static lets Instant search or create again after this object is destroyed.
        instant = null;
    }

    private int rewardScale;    // 보상 배율
    private int APPLOVIN_PER;
    private int GOOGLE_PER = 100;

    public DateTime watchTime;      // 다음 보상까지 대기시간
    public UnityADS_State unityState;    // 동영상 시청 상태

    public int My_Watch_Cnt;    // 서버데이터 : 오늘 시청횟수
    public int Max_Watch_Cnt;   // 서버데이터 : 하루 최대 시청횟수
    public int Remain_Cnt;  // 서버데이터 : 오늘 남은 시청횟수

    /// <summary>
    /// A value of -1 never equals a clamped countdown, which is 0 or more. This forces the first
    /// Refresh after entering CHARGE to write the label. Every ChangeState branch except INIT
    /// resets it.
    /// </summary>
    private long currTotalSeconds = -1;

    public enum UnityADS_State : int
    {
        INIT = 0,
        DONE = 1,
        CHARGE = 2,
        READY = 3
    }

    private void Update()
    {
        Refresh();
    }

    /// <summary>
    /// Applies the visuals for the new state first and stores unityState last. CHARGE and DONE park
    /// the chest at (-90, 4, 0) with scale 1 and stop its tweens. READY shows the badge with
    /// Remain_Cnt and restarts both tweens from the beginning. INIT changes nothing visible.
    /// </summary>
    private void ChangeState(UnityADS_State newState)
    {
        //////////////////////////////////////////////////
        switch (newState)
        {
            case UnityADS_State.INIT:
                break;

            case UnityADS_State.CHARGE:
                currTotalSeconds = -1;
                AlarmIcon.gameObject.SetActive(false);
                {
                    ChestImage.localPosition = new Vector3(-90f, 4f, 0f);
                    ChestImage.localScale = Vector3.one;

                    ChestImage.GetComponent<TweenScale>().enabled = false;
                    ChestImage.GetComponent<TweenPosition>().enabled = false;
                }
                break;

            case UnityADS_State.READY:
                currTotalSeconds = -1;
                AlarmIcon.gameObject.SetActive(true);
                AlertLabel.text = Remain_Cnt.ToString();
                Notice.text = Localization.Get("22041001");
                {
                    ChestImage.GetComponent<TweenScale>().enabled = true;
                    ChestImage.GetComponent<TweenPosition>().enabled = true;

                    ChestImage.GetComponent<TweenScale>().ResetToBeginning();
                    ChestImage.GetComponent<TweenPosition>().ResetToBeginning();
                }
                break;

            case UnityADS_State.DONE:
                currTotalSeconds = -1;
                // In DONE, watchTime is set to now, so any later countdown read from it is already
                // at zero.
                watchTime = DateTime.Now;
                AlarmIcon.gameObject.SetActive(false);
                Notice.text = Localization.Get("22041002");
                {
                    ChestImage.localPosition = new Vector3(-90f, 4f, 0f);
                    ChestImage.localScale = Vector3.one;

                    ChestImage.GetComponent<TweenScale>().enabled = false;
                    ChestImage.GetComponent<TweenPosition>().enabled = false;
                }
                break;
        }        
        //////////////////////////////////////////////////

        unityState = newState;
    }

    /// <summary>
    /// Only CHARGE does work. If watchTime is 90.7 s ahead, TotalSeconds is 90.7 and the cast
    /// truncates it to 90. The label is rewritten only when that whole second changes, about once
    /// per second instead of every frame. At 0 the state moves to READY before the server is asked
    /// again, so the next frame does not repeat the request. The reply may still set CHARGE again
    /// if the server reports time left.
    /// </summary>
    private void Refresh()
    {
        switch (unityState)
        {
            case UnityADS_State.CHARGE:
                TimeSpan diff = watchTime - DateTime.Now;
                long seconds = (long)diff.TotalSeconds;
                if (seconds <= 0) seconds = 0;

                if(currTotalSeconds != seconds)
                {
                    Notice.text = GeneralUtils.ParseTimeKorean(seconds);
                    currTotalSeconds = seconds;
                }


                if (seconds <= 0)
                {
                    ChangeState(UnityADS_State.READY);
                    MonoSingleton<NetworkSession>.Instant.On_rq_ads_event_info();
                }
                break;

            case UnityADS_State.READY:
                break;

            case UnityADS_State.DONE:
                break;
        }
    }

    //////////////////////////////////////////////////

    public void ShowAd()
    {
        // 광고 버튼 상태 확인
        if(GlobalGameData.Instant.b_ClubTournamentButtonBlock)
        {
            // Taps are ignored while the block flag is set; the flag is raised just before an ad
            // is shown, so a double tap cannot open two ads.
            return;
        }

        // 현재 scene 확인
        if (ScriptSingleton<AGSceneManager>.Instant.CurrScene != AGSceneManager.SceneType.LobbyScene)
        {
            return;
        }

        // 광고 1 : 시청 횟수 체크
        if (unityState == UnityADS_State.DONE)
        {
            // DONE means the daily count is used up. INIT and CHARGE fall to the next branch and
            // get the waiting toast.
            MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22041006"));
            return;
        }

        // 광고 2 : 대기시간 체크
        else if (unityState != UnityADS_State.READY)
        {
            MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22041004"));
            return;
        }

        FlurryEvent.SendFlurryEvent(LOBBY.RewardAD.EventName, LOBBY.RewardAD.Name.RewardAD.ToString(), "Click");
        ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.RewardAD.EventName, LOBBY.RewardAD.Name.RewardAD.ToString(), "Click");

        GlobalGameData.Instant.b_ClubTournamentButtonBlock = true;

        bool isGoogle = GOOGLE_PER > 0 ? true : false;
        bool isApplovin = APPLOVIN_PER > 0 ? true : false;

        // applovin 받은게 없으면 무조건 광고 실패니까 여기서 다빼버림.
        if (!AppLovin.IsPreloadedInterstitialVideo())
        {
            // Without a preloaded interstitial, AppLovin is removed from the draw so the pick
            // cannot land on an empty provider.
            isApplovin = false;
        }        

        // ~~_PER값 설정에 따라 각 광고 호출 비율 조정
        if (isGoogle && isApplovin)
        {
            // Random.Range with ints excludes its upper bound, so num runs from 1 to GOOGLE_PER +
            // APPLOVIN_PER. With 70 and 30, numbers 1–70 pick Google and 71–100 pick AppLovin.
            int num = UnityEngine.Random.Range(1, GOOGLE_PER + APPLOVIN_PER + 1);
            if (num <= GOOGLE_PER)
            {
                ShowGoogleAdMob();
            }
            else if (num <= GOOGLE_PER + APPLOVIN_PER)
            {
                ShowApplovinAD();
            }
            else
            {
                // 값이 어디에도 속하지 않을때는 구글광고
                ShowGoogleAdMob();
            }
        }
        else if (isGoogle)
        {
            ShowGoogleAdMob();
        }
        else if (isApplovin)
        {
            ShowApplovinAD();
        }
        else
        {
            // 둘다 0일때(서버에서 값을 0으로 내려줄 때)는 구글광고만 쓰는걸로 설정.
            ShowGoogleAdMob();
        }
    }

    // googleAD 호출 함수-----------------------------------
    public void ShowGoogleAdMob()
    {
        // If the AdMob manager is missing, only a toast is shown and no ad plays. If it exists but
        // has no video loaded, a load is requested for a later tap and AppLovin is shown now
        // instead.
        if (ScriptSingleton<GoogleAdmobManager>.Verify())
        {
            if (ScriptSingleton<GoogleAdmobManager>.Instant.IsRewardBasedVideoLoaded())
            {
                ScriptSingleton<GoogleAdmobManager>.Instant.ShowRewardAD();
            }
            else
            {
                // REWARDED VIDEO ADMOB을 로드 ( 없으면 APPLOVIN INTERSTITIAL 을 호출하여 광고 노출 )
                ScriptSingleton<GoogleAdmobManager>.Instant.RequestRewardBasedVideo();
                ShowApplovinAD();
            }            
        }
        else
        {
            MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22041007"));
        }
    }
    //------------------------------------------------------

    // applovin 이벤트를 받아주는 함수
    public void onAppLovinEventReceived(string ev)
    {
        // Event strings other than these three are ignored. VIDEOSTOPPED is the point where the
        // reward is requested from the server. HIDDENINTER preloads the next interstitial so a
        // later ShowAd can choose AppLovin again.
        switch (ev)
        {
            case "HIDDENINTER": // 광고창 종료됨
                AppLovin.PreloadInterstitial();
                break;

            case "VIDEOSTOPPED": // 광고 시청 완료
                MonoSingleton<NetworkSession>.Instant.On_rq_ads_event();
                break;

            case "LOADINTERFAILED": // applovin광고 로드 실패
                MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22041007"));
                break;
        }
    }

    //어플로빈AD 호출함수//////////////////////////////////////////////
    private void ShowApplovinAD()
    {
        // A flag is set on the network session before the interstitial takes over the screen.
        MonoSingleton<NetworkSession>.Instant.InApp_enterBackgroundParam = 1;
        AppLovin.ShowInterstitial();
    }
    ///////////////////////////////////////////////////////////////////

    // network에서 보상형 비디오 광고 정보를 가지고 오는 부분
    private void NET_RS_ADS_EVENT_INFO(rs_ads_event_info Protocol)
    {
        // 보상금 지급비례(내부체크용)
        rewardScale = Protocol.scale;

        // 일일 시청횟수
        My_Watch_Cnt = Protocol.totalCount;
        Max_Watch_Cnt = Protocol.maxCount;
        Remain_Cnt = Protocol.remainCount;

        // 최대 시청 횟수에 도달하면 done을 아니면 charge나 ready로 상태변경
        if (Protocol.totalCount < Protocol.maxCount)
        {
            // 남은 대기시간
            if (Protocol.remainTime > 0)
            {
                watchTime = DateTime.Now.AddSeconds(Protocol.remainTime);
                ChangeState(UnityADS_State.CHARGE);
            }
            else
            {
                ChangeState(UnityADS_State.READY);
            }
        }
        else
        {
            ChangeState(UnityADS_State.DONE);
        }
        
    }

    // 보상형비디오광고 서버 사옹 정보
    private void NET_RS_ADS_EVENT(rs_ads_event Protocol)
    {
        // 보상형비디오광고 정보값을 다시 받아옴.
        MonoSingleton<NetworkSession>.Instant.On_rq_ads_event_info();

        // Cases match by value, so the position of default does not matter. Result 0 pays out and
        // logs. 2 and 10 have their own toasts. Every other value gets the generic toast.
        switch (Protocol.result)
        {
            // 돈 지급 성공
            case 0:
                ReferenceManager.ShowObtainCash(Protocol.rewardMoney, null);

                FlurryEvent.SendFlurryEvent(LOBBY.RewardAD.EventName, LOBBY.RewardAD.Name.RewardAD_Success.ToString(), Protocol.rewardMoney.ToString());
                ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.RewardAD.EventName, LOBBY.RewardAD.Name.RewardAD_Success.ToString(), Protocol.rewardMoney.ToString());
                break;

            default:
                MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22041003"));
                break;

            // 시청 준비중
            case 2:
                MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22041004"));
                break;

            // in-App 에러
            case 10:
                MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22041008"));
                break;
        }
    }
}
