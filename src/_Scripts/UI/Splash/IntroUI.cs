/*
 * Runs the first-login intro. A start button reveals the nickname form, and the nickname, plus a
 * recommender name where that function is enabled, is sent through NetworkSession. The replies
 * arrive through the public NicknameRegistered and RecommenderRegistered callbacks, and the
 * outcome is decided only once both flags are set. Location buttons set locationInt, which
 * OnClickSelectedLocation sends. LocationRegistered then closes the map and opens the reward
 * panel, and claiming the reward starts a short countdown in Update that switches to the lobby.
 * The static Instant refers to the most recently awakened instance.
 */
using UnityEngine;
using LordeTec;

public class IntroUI : MonoBehaviour
{
    #region Menus
    [Header("Menus")]
    public GameObject Intro;
    public GameObject SelectLocation;
    public GameObject NicknameRegister;
    public GameObject Reward;
    #endregion

    #region Buttons
    [Header("Buttons")]
    public UIButtonX IntroButton;
    public UIButtonX SelectLocationButton;

    public UIButtonX RegisterNicknameButton;
    public UIButtonX RewardButton;
    #endregion

    #region AreaButtons 
    [Header("AreaButtons")]
    public GameObject LocationButtons;
    #endregion

    #region TransitionTweens
    [Header("TransitionTweens")]
    public TweenScale IntroTweenScale;
    public TweenAlpha IntroBlackBGTweenAlpha;
    public TweenAlpha LocationButtonsTweenAlpha;

    public TweenScale MapSelectionTweenScale;
    public TweenScale RegisterNicknameTweenScale;
    public TweenAlpha RegisterNicknameTweenAlpha;
    public TweenScale RewardTweenScale;
    #endregion

    #region Labels
    [Header("Labels")]
    public UILabel IDLabel;
    public UILabel IDLabel2;
    public UITexture UserPicture;
    public UILabel NicknameLabel;
    public UILabel RecommenderLabel;
    public UILabel RewardLocationLabel;
    #endregion

    #region RewardEffects
    [Header("RewardEffects")]
    public UITexture CueTexture;
    public Transform RewardFX;
    #endregion

    #region NicknameError
    [Header("Error")]
    public GameObject ErrorNotification;
    #endregion

    #region PLATFORM_METHOD i_OS
    #region Menus
    /// <summary>
    /// The _iOS variants are chosen by NetData.DisableInviteNickname through
    /// NotUseRecommenderNicknameFunction, not by the running platform, and they carry no
    /// recommender field.
    /// </summary>
    [Header("iOS")]
    public GameObject NicknameRegister_iOS;
    #endregion

    #region Buttons
    public UIButtonX RegisterNicknameButton_iOS;
    #endregion

    #region TransitionTweens
    public TweenScale RegisterNicknameTweenScale_iOS;
    public TweenAlpha RegisterNicknameTweenAlpha_iOS;
    #endregion

    #region Labels
    public UILabel NicknameLabel_iOS;
    #endregion
    #endregion

    #region PRIVATE_VARIABLES
    /// <summary>
    /// Stays false until any location button is pressed. Until then, OnClickSelectedLocation shows
    /// an error popup instead of sending.
    /// </summary>
    private bool locationSelected;

    /// <summary>
    /// True only when a recommender name other than the placeholder was submitted. It decides both
    /// whether a recommender request goes out and how a new-account reply is finished.
    /// </summary>
    private bool recommenderSent;

    /// <summary>
    /// Both nicknameReceive and recommenderReceive must be true before NicknameRegisterResult runs.
    /// </summary>
    private bool nicknameReceive;
    private int nicknameResult;
    private string protocolNickname;

    /// <summary>
    /// Preset to true when no recommender request is sent, so the nickname reply alone completes
    /// the pair.
    /// </summary>
    private bool recommenderReceive;
    private int recommenderResult;

    private float TimePassed;
    /// <summary>
    /// Used both as the duration of the reward close tweens and as the delay before Update changes
    /// to the lobby scene.
    /// </summary>
    private float Timer = 0.25f;
    private bool startCountdown;

    private int locationInt;

    /// <summary>
    /// The location button currently drawn as selected. It is null until the first press.
    /// </summary>
    private UIButton currPressedButton;
    #endregion

    public static IntroUI Instant { get { return _Instant; } }
    private static IntroUI _Instant = null;

    #region SYSTEM_METHOD
    // Use this for initialization
    void Awake()
    {
        // Whichever instance awakes last becomes the one Instant returns.
        _Instant = this;
    }

    void Start()
    {
        IntroButton.Clicked += OnClickStartLocationSelect;
        SelectLocationButton.Clicked += OnClickSelectedLocation;
        RegisterNicknameButton.Clicked += OnClickRegisterNickname;
        RewardButton.Clicked += OnClickReceiveReward;

        RegisterNicknameButton_iOS.Clicked += OnClickRegisterNickname;

        // Passing true includes inactive children, so hidden buttons are wired too. They all share
        // one handler, which tells them apart by UIButton.current.
        foreach (UIButton buttons in LocationButtons.GetComponentsInChildren<UIButton>(true))
        {
            EventDelegate.Add(buttons.onClick, SelectLocationButtons);
        }

        NetData.Instant.DownloadPicture(NetData.Instant.AccountProfile.account.profileURL, UserPicture);
        IDLabel.text = NetData.Instant.AccountProfile.account.nickName;
        IDLabel2.text = NetData.Instant.AccountProfile.account.nickName;
    }
    #endregion

    #region MENU_INPUTS
    private void OnClickStartLocationSelect()
    {
        // Hides the start button, starts the fade and scale tweens, and opens the nickname form.
        IntroButton.gameObject.SetActive(false);

        LocationButtonsTweenAlpha.enabled = true;
        LocationButtonsTweenAlpha.duration = 0.6f;

        IntroBlackBGTweenAlpha.enabled = true;
        IntroBlackBGTweenAlpha.duration = 0.6f;

        IntroTweenScale.enabled = true;
        IntroTweenScale.duration = 0.35f;

        OpenRegisterNickname();
    }

    private void OnClickSelectedLocation()
    {
        if (locationSelected)
        {
            // Only sends the request. The map closes when LocationRegistered is called.
            NetworkSession.Instant.On_rq_set_location(locationInt);
        }
        else
        {
            // The popup is parented under this object so it appears within the intro UI.
            GameObject error = Instantiate(ErrorNotification) as GameObject;
            error.transform.parent = gameObject.transform;
            GenericPopup popup = error.GetComponent<GenericPopup>();
            popup.Set1Button(Localization.Get("22000175"));
        }
    }

    public void LocationRegistered()
    {
        SelectLocationButton.gameObject.SetActive(false);

        MapSelectionTweenScale.enabled = true;
        MapSelectionTweenScale.duration = 0.35f;
        // The final true registers OpenReward as a one-shot, so it runs once when the map's scale
        // tween ends.
        EventDelegate.Add(MapSelectionTweenScale.onFinished, OpenReward, true);
    }

    public bool NotUseRecommenderNicknameFunction
    {
        get
        {
            return LordeTec.NetData.Instant.DisableInviteNickname;
        }
    }

    /// <summary>
    /// Fills the labels with localized placeholder text, which OnClickRegisterNickname then treats
    /// as empty input.
    /// </summary>
    private void OpenRegisterNickname()
    {
        if (NotUseRecommenderNicknameFunction)
        {
            NicknameRegister_iOS.SetActive(true);

            TweenUtils.Set(RegisterNicknameTweenAlpha_iOS, 0f, 0.5f, 0.35f, UITweener.Method.EaseOut);

            RegisterNicknameTweenScale_iOS.enabled = true;
            RegisterNicknameTweenScale_iOS.duration = 0.3f;

            NicknameLabel_iOS.text = Localization.Get("22000121");
        }
        else
        {
            NicknameRegister.SetActive(true);

            TweenUtils.Set(RegisterNicknameTweenAlpha, 0f, 0.5f, 0.35f, UITweener.Method.EaseOut);

            RegisterNicknameTweenScale.enabled = true;
            RegisterNicknameTweenScale.duration = 0.3f;

            NicknameLabel.text = Localization.Get("22000121");
            RecommenderLabel.text = Localization.Get("22000353");
        }
    }

    private void OnClickRegisterNickname()
    {
        if (NotUseRecommenderNicknameFunction)
        {
            // An empty label or one still holding the placeholder shows a toast and sends nothing.
            if (string.IsNullOrEmpty(NicknameLabel_iOS.text) || NicknameLabel_iOS.text.Equals(Localization.Get("22000121")))
            {
                PopupManager.Instant.AddToastMsg(null, Localization.Get("22000124"));
                return;
            }
            else
            {
                recommenderSent = false;

                NicknameLabel_iOS.text = NicknameLabel_iOS.text.Trim();

                NetworkSession.Instant.On_rq_create_nickname(NicknameLabel_iOS.text);
            }
        }
        else
        {
            if (string.IsNullOrEmpty(NicknameLabel.text) || NicknameLabel.text.Equals(Localization.Get("22000121")))
            {
                PopupManager.Instant.AddToastMsg(null, Localization.Get("22000124"));
                return;
            }
            else
            {
                // The recommender counts as sent only when its label holds text other than its
                // placeholder. It is checked before trimming.
                recommenderSent = (string.IsNullOrEmpty(RecommenderLabel.text) || RecommenderLabel.text.Equals(Localization.Get("22000353"))) ? false : true;

                NicknameLabel.text = NicknameLabel.text.Trim();
                RecommenderLabel.text = RecommenderLabel.text.Trim();

                NetworkSession.Instant.On_rq_create_nickname(NicknameLabel.text);
            }
        }

        // With a recommender, both requests go out and the replies may return in either order, and
        // the second one to arrive triggers NicknameRegisterResult. Without one,
        // recommenderReceive is preset so the nickname reply decides alone.
        if (recommenderSent)
        {
            recommenderReceive = false;
            NetworkSession.Instant.On_rq_register_recommender(RecommenderLabel.text);
        }
        else
        {
            recommenderReceive = true;
        }
    }

    public void NicknameRegistered(rs_create_nickname Protocol)
    {
        nicknameResult = Protocol.result;
        protocolNickname = Protocol.nickName;

        nicknameReceive = true;

        if (nicknameReceive && recommenderReceive)
        {
            NicknameRegisterResult();
        }
    }

    /// <summary>
    /// A new account with a recommender defers to the recommender result, so success needs both
    /// replies to succeed. Each other listed result shows its own toast, and a result not listed
    /// here does nothing.
    /// </summary>
    private void NicknameRegisterResult()
    {
        switch (nicknameResult)
        {
            case (int)rs_create_nickname.Result.RS_NewAccount:
                if (!recommenderSent)
                {
                    RegisterSuccess();
                }
                else
                {
                    RecommenderRegisterResult();
                }
                break;

            case (int)rs_create_nickname.Result.RS_ExistAccount:
                PopupManager.Instant.AddToastMsg(null, Localization.Get("22000176"));
                break;

            case (int)rs_create_nickname.Result.RS_ValidNickname:
                PopupManager.Instant.AddToastMsg(null, Localization.Get("22000126"));
                break;

            case (int)rs_create_nickname.Result.RS_DuplicatedNickname:
                PopupManager.Instant.AddToastMsg(null, Localization.Get("22000127"));
                break;

            case (int)rs_create_nickname.Result.RS_QueryError:
                PopupManager.Instant.AddToastMsg(null, Localization.Get("22000128"));
                break;
        }
    }

    /// <summary>
    /// Closes whichever nickname form is open and stores the server-returned nickname in the
    /// account profile. It then shows the success toast and sends the NewAccount analytics event,
    /// with an extra Recommend event first when a recommender was used.
    /// </summary>
    private void RegisterSuccess()
    {
        if (NotUseRecommenderNicknameFunction)
        {
            TweenUtils.Set(RegisterNicknameTweenAlpha_iOS, 0.5f, 0f, 0.35f, UITweener.Method.EaseOut);
            TweenUtils.Set(RegisterNicknameTweenScale_iOS, Vector3.one, Vector3.zero, 0.35f, UITweener.Method.EaseOut);
        }
        else
        {
            TweenUtils.Set(RegisterNicknameTweenAlpha, 0.5f, 0f, 0.35f, UITweener.Method.EaseOut);
            TweenUtils.Set(RegisterNicknameTweenScale, Vector3.one, Vector3.zero, 0.35f, UITweener.Method.EaseOut);
        }

        NetData.Instant.AccountProfile.account.nickName = protocolNickname;

        if (recommenderSent)
        {
            PopupManager.Instant.AddToastMsg(null, Localization.Get("22000125") + "\n" + Localization.Get("22000351"));
            FlurryEvent.SendFlurryEvent(GAME_START.EventName, GAME_START.Name.Account.ToString(), "Recommend");
            ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(GAME_START.EventName, GAME_START.Name.Account.ToString(), "Recommend");
        }
        else
        {
            PopupManager.Instant.AddToastMsg(null, Localization.Get("22000125"));
        }

        FlurryEvent.SendFlurryEvent(GAME_START.EventName, GAME_START.Name.Account.ToString(), "NewAccount");
        ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(GAME_START.EventName, GAME_START.Name.Account.ToString(), "NewAccount");
    }

    public void RecommenderRegistered(rs_register_recommender Protocol)
    {
        recommenderResult = Protocol.result;

        recommenderReceive = true;

        if (nicknameReceive && recommenderReceive)
        {
            NicknameRegisterResult();
        }
    }

    /// <summary>
    /// Success goes on to RegisterSuccess. The failure results reset the recommender label to its
    /// placeholder and show their message, while the nickname form stays open.
    /// </summary>
    private void RecommenderRegisterResult()
    {
        string message = string.Empty;
        switch (recommenderResult)
        {
            case (int)rs_register_recommender.Result.RS_Success:
                RegisterSuccess();
                return;

            case (int)rs_register_recommender.Result.RS_FailenRecommender:
                message = Localization.Get("22000355");
                break;

            case (int)rs_register_recommender.Result.RS_QueryError:
                message = Localization.Get("22000350");
                break;

            case (int)rs_register_recommender.Result.RS_InvalidNickname:
                message = Localization.Get("22000350");
                break;
        }
        RecommenderLabel.text = Localization.Get("22000353");
        PopupManager.Instant.AddToastMsg(null, message);
    }

    private void OpenReward()
    {
        Reward.SetActive(true);
        // The reward label shows the text GeneralUtils.ProcessLocation derives from the chosen
        // locationInt.
        RewardLocationLabel.text = GeneralUtils.ProcessLocation(locationInt);
        RewardTweenScale.enabled = true;
        RewardTweenScale.duration = 0.3f;
        // The reward effects start once, when the panel's scale-in tween finishes. Meanwhile the
        // black background fades in to half alpha.
        EventDelegate.Add(RewardTweenScale.onFinished, RewardEffects, true);
        TweenUtils.Set(IntroBlackBGTweenAlpha, 0, 0.5f, 0.4f, UITweener.Method.EaseIn);
    }

    private void RewardEffects()
    {
        RewardFX.gameObject.SetActive(true);
        GeneralUtils.SetParticleDepth(CueTexture, RewardFX);
    }

    private void OnClickReceiveReward()
    {
        // The claim is ignored while RewardFX has any child objects.
        if(RewardFX.childCount != 0)
        {
            return;
        }
        RewardButton.gameObject.SetActive(false);
        // The panel shrinks and the background fades out over Timer seconds, and Update counts the
        // same span before the scene change.
        TweenUtils.Set(RewardTweenScale, new Vector3(1,1,1), Vector3.zero, Timer, UITweener.Method.EaseOut);
        TweenUtils.Set(IntroBlackBGTweenAlpha, 0.5f, 0, Timer, UITweener.Method.EaseOut);
        startCountdown = true;
    }

    void Update()
    {
        if (!startCountdown)
        {
            return;
        }
        // Accumulates frame time after the claim. At 60 fps the 16th frame brings TimePassed to
        // about 0.267, past the 0.25 Timer, and the lobby scene change follows.
        TimePassed += Time.deltaTime;
        if (TimePassed > Timer)
        {
            ScriptSingleton<AGSceneManager>.Instant.ChangeScene(AGSceneManager.SceneType.LobbyScene);
            PopupManager.Instant.AddLoadingScreen(false);
        }
    }
    #endregion

    #region AVATAR_LOCATION_INPUTS
    private void SelectLocationButtons()
    {
        // The pressed button's GameObject name selects the area code, and the last listed name
        // maps to ALL. A name matching no case leaves locationInt unchanged but still marks a
        // location as selected.
        string name = UIButton.current.name;
        locationSelected = true;

        switch (name)
        {
            case "서울":
                locationInt = (int)WorldUserRankingAreaCode.SEOUL;
                break;

            case "경기도":
                locationInt = (int)WorldUserRankingAreaCode.GYEONGG;
                break;

            case "인천":
                locationInt = (int)WorldUserRankingAreaCode.INCHEON;
                break;

            case "강원도":
                locationInt = (int)WorldUserRankingAreaCode.KANGWON;
                break;

            case "충청남도":
                locationInt = (int)WorldUserRankingAreaCode.CHUNGCHEONGN;
                break;

            case "대전":
                locationInt = (int)WorldUserRankingAreaCode.DAEJEON;
                break;

            case "충청북도":
                locationInt = (int)WorldUserRankingAreaCode.CHUNGCHEONGB;
                break;

            case "부산":
                locationInt = (int)WorldUserRankingAreaCode.BUSAN;
                break;

            case "울산":
                locationInt = (int)WorldUserRankingAreaCode.WOULSAN;
                break;

            case "대구":
                locationInt = (int)WorldUserRankingAreaCode.DAEGU;
                break;

            case "경상북도":
                locationInt = (int)WorldUserRankingAreaCode.KYEONGSANGB;
                break;

            case "경상남도":
                locationInt = (int)WorldUserRankingAreaCode.KYEONGSANGN;
                break;

            case "전라남도":
                locationInt = (int)WorldUserRankingAreaCode.JEOLLAN;
                break;

            case "광주":
                locationInt = (int)WorldUserRankingAreaCode.GWANGJU;
                break;

            case "전라북도":
                locationInt = (int)WorldUserRankingAreaCode.JEOLLAB;
                break;

            case "제주도":
                locationInt = (int)WorldUserRankingAreaCode.JEJU;
                break;

            case "해외":
                locationInt = (int)WorldUserRankingAreaCode.ALL;
                break;
        }

        // On the first press there is no earlier button, so the current one is taken and reset,
        // then highlighted right after.
        if (currPressedButton == null)
        {
            currPressedButton = UIButton.current;
        }

        // Resets the previously selected button to the normal sprite and a black label. Each
        // button's first child must carry a UILabel.
        currPressedButton.normalSprite = "map_btn_n";
        currPressedButton.transform.GetChild(0).GetComponent<UILabel>().color = Color.black;

        currPressedButton = UIButton.current;

        currPressedButton.normalSprite = "map_btn_a";
        currPressedButton.transform.GetChild(0).GetComponent<UILabel>().color = Color.white;
    }
    #endregion
}
