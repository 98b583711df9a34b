/*
 * Creates the app's global popups, toasts, announcement banners, loading screen and input blocker
 * from prefabs, parenting each under the center anchor of GlobalUIRoot and returning null whenever
 * that root or the prefab is missing. Message boxes are spawned fresh on every call. The toast,
 * update popup and event announcement each live in one field, so a new one either replaces the old
 * one or is refused while the old one exists. The loading screen and input blocker are created
 * once and then only toggled. Callbacks are wired through NGUI EventDelegate lists as one-shot
 * entries, on either a button click or the closing scale tween, and BlockCreatePopup silences the
 * message-box and toast methods but not the announcement or new-post methods.
 */
using UnityEngine;

/// <summary>
/// 팝업 매니져 (라이프 사이클 : 어플리케이션 실행 후 파괴되지 않음) 
/// </summary>
public class PopupManager : MonoSingleton<PopupManager>
{
    /// <summary>
    /// Set true by AddLoadingScreen (when blocking) and by BlockInput, and cleared by both
    /// HideLoadingScreen and AllowInput, so the two overlays share this one flag and hiding either
    /// one clears it.
    /// </summary>
    public bool InputBlocked;     //인풋 블럭킹 사용되는지
    /// <summary>
    /// When true, AddMsgBoxOk, AddUpdateMsgBoxOk, both AddMsgBoxOkCancel overloads, both
    /// AddToastMsg overloads and AddCueCouponToast return without creating anything; the
    /// announcement and new-post methods do not check it.
    /// </summary>
    public bool BlockCreatePopup;   //팝업 생성 막기 flag(각 SceneBase에서 개별적으로 호출해서 사용(OnEndScene에서 다시 false) 현재는 영수증 채크에서만 호출 )

    public bool CueCouponPopup;
    //Input Blocking 컴포넌트
    private GenericLoading InputBlocker;
    /// <summary>
    /// The loading screen and input blocker are created lazily on first use and then reused, after
    /// that only being switched active or inactive.
    /// </summary>
    private GenericLoading LoadingScreen;

    //로딩팝업 컴포넌트
    private GenericToast compToast;
    /// <summary>
    /// Only one update popup and one toast exist at a time: each add call destroys the object held
    /// here before creating a new one.
    /// </summary>
    private GenericUpdatePopup updatePopup;
    /// <summary>
    /// Single slot shared by the race, arena, club battle and club tournament announcements; all of
    /// them except the club battle call refuse to create a new one while this still refers to a
    /// live object.
    /// </summary>
    private AnnouncementPopup battleEventAnnouncementPopup;
    
    void Start()
    {

    }

    void Update()
    {

    }

    //팝업 찍어내기
    private GenericPopup CreatePopupPrefab()
    {
        // Each Create*Prefab helper instantiates one prefab by asset path, parents it under the
        // root's center anchor and returns its component, or null when the root or the asset is
        // absent.
        if (GlobalUIRoot.Instant == null)
            return null;

        var preLoad = AssetObject.CreateGameObject("GUI/UI_Global/GenericPopup.prefab");
        if( preLoad == null )
            return null;

        preLoad.transform.parent = GlobalUIRoot.Instant.objCenterAnchor.transform;
        // Assigning transform.parent keeps the world scale, so the local scale is reset to one
        // afterwards; the other create helpers leave whatever scale results from parenting.
        preLoad.transform.localScale = Vector3.one;

        return preLoad.GetComponent<GenericPopup>();
    }

    private GenericUpdatePopup CreateUpdatePopupPrefab()
    {
        if (GlobalUIRoot.Instant == null)
            return null;

        var preLoad = AssetObject.CreateGameObject("GUI/UI_Global/GenericUpdatePopup.prefab");
        if (preLoad == null)
            return null;

        preLoad.transform.parent = GlobalUIRoot.Instant.objCenterAnchor.transform;
        return preLoad.GetComponent<GenericUpdatePopup>();
    }

    private GenericToast CreateToastPrefab()
    {
        if (GlobalUIRoot.Instant == null)
            return null;

        var preLoad = AssetObject.CreateGameObject("GUI/UI_Global/GenericToast.prefab");
        if (preLoad == null)
            return null;

        preLoad.transform.parent = GlobalUIRoot.Instant.objCenterAnchor.transform;
        return preLoad.GetComponent<GenericToast>();
    }

    private GenericLoading CreateLoadingPrefab()
    {
        if (GlobalUIRoot.Instant == null)
            return null;

        var preLoad = AssetObject.CreateGameObject("GUI/UI_Global/GenericLoading.prefab");
        if (preLoad == null)
            return null;

        preLoad.transform.parent = GlobalUIRoot.Instant.objCenterAnchor.transform;
        return preLoad.GetComponent<GenericLoading>();
    }

    private GenericLoading CreateInputBlockPrefab()
    {
        if (GlobalUIRoot.Instant == null)
            return null;

        var preLoad = AssetObject.CreateGameObject("GUI/UI_Global/GenericInputBlock.prefab");
        if (preLoad == null)
            return null;

        preLoad.transform.parent = GlobalUIRoot.Instant.objCenterAnchor.transform;
        return preLoad.GetComponent<GenericLoading>();
    }

    private NewPostPopup CreateNewPostPopupPrefab()
    {
        if (GlobalUIRoot.Instant == null)
            return null;

        var preLoad = AssetObject.CreateGameObject("GUI/UI_Global/NewPostPopup.prefab");
        if (preLoad == null)
            return null;

        preLoad.transform.parent = GlobalUIRoot.Instant.objCenterAnchor.transform;
        return preLoad.GetComponent<NewPostPopup>();
    }

    private AnnouncementPopup CreateAnnouncementPopupPrefab()
    {
        if (GlobalUIRoot.Instant == null)
            return null;

        var preLoad = AssetObject.CreateGameObject("GUI/UI_Global/AnnouncementPopup.prefab");
        if (preLoad == null)
            return null;

        preLoad.transform.parent = GlobalUIRoot.Instant.objCenterAnchor.transform;
        return preLoad.GetComponent<AnnouncementPopup>();
    }

    private AnnouncementPopup CreateRaceAnnouncementPopupPrefab()
    {
        if (GlobalUIRoot.Instant == null)
            return null;

        var preLoad = AssetObject.CreateGameObject("GUI/UI_Global/AnnouncementRacePopup.prefab");
        if (preLoad == null)
            return null;

        preLoad.transform.parent = GlobalUIRoot.Instant.objCenterAnchor.transform;
        return preLoad.GetComponent<AnnouncementPopup>();
    }

    /// <summary>
    /// Ok 버튼만 있는 메세지 박스 추가
    /// </summary>
    /// <param name="callback">팝업 종료시 실행될 콜백메소드. null일경우 종료시 callback 실행안함. </param>
    /// <param name="noteText">팝업 중앙 메세지 내용</param>
    /// <param name="okText">Ok 버튼 텍스트</param>
    /// <param name="playEndAnimation">Ok 버튼 클릭시 종료 트위닝 애니메이션 재생여부</param>
    /// <param name="instantCallback">true면 Ok버튼 클릭즉시 callback 실행, false이면 종료 트위닝 애니메이션 후 callback 실행</param>
    /// <returns></returns>
    public GenericPopup AddMsgBoxOk(EventDelegate.Callback callback, string noteText, string okText, bool playEndAnimation = false, bool instantCallback = true)
    {
        if (GlobalUIRoot.Instant == null)
            return null;

        if (BlockCreatePopup)
            return null;

        var compPopup = CreatePopupPrefab();
        if (compPopup == null)
            return null;

        // A deferred callback is only allowed when the end animation is requested; otherwise it is
        // forced onto the button click.
        if (playEndAnimation == false)
            instantCallback = true;

        //버튼 종료 애니메이션 사용 안 할 경우
        if (callback != null)
        {
            // Registered as one-shot, so NGUI removes the delegate after it fires once; with
            // instantCallback false a single-button box can bind straight to the end tween's
            // onFinished, since there is no other button to tell apart.
            if (instantCallback == true)
                EventDelegate.Add(compPopup.ConfirmButton.onClick, callback, true);
            else
                EventDelegate.Add(compPopup.TweenScaleEnd.onFinished, callback, true);
        }

        // Text and the animation choice are applied only after the delegates are bound.
        compPopup.Set1Button(noteText, okText, playEndAnimation);
        return compPopup;
    }

    public GenericUpdatePopup AddUpdateMsgBoxOk(EventDelegate.Callback callback, string noteText)
    {
        if (GlobalUIRoot.Instant == null)
            return null;

        if (BlockCreatePopup)
            return null;

        // Replaces any existing update popup; Unity's overloaded null check also treats an already
        // destroyed one as null.
        if (updatePopup != null)
            Destroy(updatePopup.gameObject);

        updatePopup = CreateUpdatePopupPrefab();
        if (updatePopup == null)
            return null;

        if (callback != null)
            EventDelegate.Add(updatePopup.ConfirmButton.onClick, callback, true);

        // Set runs before Set1Button, and the button label is always GeneralUtils.OK with the end
        // animation enabled.
        updatePopup.Set();
        updatePopup.Set1Button(noteText, GeneralUtils.OK, true);

        return updatePopup;
    }

    /// <summary>
    /// 2개 버튼 메세지 박스, 버튼 텍스트 설정 추가
    /// </summary>
    /// <param name="okCallback">종료시 Ok버튼 눌렀을때 호출할 메소드, null일 경우 메소드실행안함</param>
    /// <param name="cancelCallback">종료시 Cancel버튼 눌렀을때 호출할 메소드, null일 경우 메소드실행안함</param>
    /// <param name="noteText">팝업 중앙 메세지 내용</param>
    /// <param name="okText">Ok 버튼 텍스트</param>
    /// <param name="cancelText">Cancel 버튼 텍스트</param>
    /// <param name="playEndAnimation">버튼 클릭시 종료 트위닝 애니메이션 재생여부</param>
    /// <param name="instantCallback">true면 버튼 클릭즉시 callback 실행, false이면 종료 트위닝 애니메이션 후 callback 실행</param>
    /// <returns>추가된 팝업 객체</returns>
    public GenericPopup AddMsgBoxOkCancel(EventDelegate.Callback okCallback, EventDelegate.Callback cancelCallback, string noteText,
                                                string okText, string cancelText, bool playEndAnimation = true, bool instantCallback = true)
    {
        if (GlobalUIRoot.Instant == null)
            return null;

        if (BlockCreatePopup)
            return null;

        var compPopup = CreatePopupPrefab();
        if (compPopup == null)
            return null;

        // Same rule as the single-button box: no end animation means callbacks always run on the
        // click.
        if (playEndAnimation == false)
            instantCallback = true;

        if (okCallback != null)
        {
            if (instantCallback == true)
                EventDelegate.Add(compPopup.AcceptButton.onClick, okCallback, true);
            else
            {
                // For deferred callbacks the click only runs LateCallBack, which then queues the
                // real callback on the closing tween; each button's lambda carries just its own
                // callback and null for the other.
                EventDelegate.Add(compPopup.AcceptButton.onClick, () =>
                {
                    LateCallBack(compPopup, okCallback, null);
                }, true);
            }


        }
        if (cancelCallback != null)
        {
            if (instantCallback == true)
                EventDelegate.Add(compPopup.DeclineButton.onClick, cancelCallback, true);
            else
            {
                EventDelegate.Add(compPopup.DeclineButton.onClick, () =>
                {
                    LateCallBack(compPopup, null, cancelCallback);
                }, true);
            }
        }

        compPopup.Set2Button(noteText, okText, cancelText, playEndAnimation);
        return compPopup;
    }

    /// <summary>
    /// 2개 버튼 메세지 박스 추가, ok, cancel 메세지 박스
    /// </summary>
    /// <param name="okCallback">종료시 Ok버튼 눌렀을때 호출할 메소드, null일 경우 메소드실행안함</param>
    /// <param name="cancelCallback">종료시 Cancel버튼 눌렀을때 호출할 메소드, null일 경우 메소드실행안함</param>
    /// <param name="noteText">팝업 중앙 메세지 내용</param>
    /// <param name="playEndAnimation">버튼 클릭시 종료 트위닝 애니메이션 재생여부</param>
    /// <param name="instantCallback">true면 버튼 클릭즉시 callback 실행, false이면 종료 트위닝 애니메이션 후 callback 실행</param>
    /// <returns>추가된 팝업 객체</returns>
    public GenericPopup AddMsgBoxOkCancel(EventDelegate.Callback okCallback, EventDelegate.Callback cancelCallback, string noteText, bool playEndAnimation = true, bool instantCallback = true)
    {
        // Convenience overload that supplies the default GeneralUtils.OK and GeneralUtils.CANCEL
        // labels.
        return AddMsgBoxOkCancel(okCallback, cancelCallback, noteText, GeneralUtils.OK, GeneralUtils.CANCEL, playEndAnimation, instantCallback);
    }

    //카운트 되는 토스트 메세지.
    public GenericToast AddToastMsg(EventDelegate.Callback callback, string toastText)
    {
        if (GlobalUIRoot.Instant == null)
            return null;

        if (BlockCreatePopup)
            return null;

        // 토스트 팝업은 동시에 생성되지 못하도록 한다.
        if (compToast != null)
            Destroy(compToast.gameObject);

        // The previous toast, if any, is destroyed first so only the newest message shows; the
        // optional callback fires once when the fade-out tween finishes.
        compToast = CreateToastPrefab();
        if (compToast == null)
            return null;

        compToast.SetText(toastText);

        if (callback != null)
            EventDelegate.Add(compToast.TweenAlphaFadeOut.onFinished, callback, true);

        return compToast;
    }

    //카운트 되는 토스트 메세지. 
    public GenericToast AddToastMsg(EventDelegate.Callback callback, string toastText, float toastLength)
    {
        if (GlobalUIRoot.Instant == null)
            return null;

        if (BlockCreatePopup)
            return null;

        // 토스트 팝업은 동시에 생성되지 못하도록 한다.
        if (compToast != null)
            Destroy(compToast.gameObject);

        compToast = CreateToastPrefab();
        if (compToast == null)
            return null;

        compToast.SetText(toastText);
        // Same flow as the two-argument overload, plus SetTime with the given length before the
        // callback is hooked.
        compToast.SetTime(toastLength);

        if (callback != null)
            EventDelegate.Add(compToast.TweenAlphaFadeOut.onFinished, callback, true);

        return compToast;
    }

    public void AddCueCouponToast(string toastText)
    {
        if (GlobalUIRoot.Instant == null)
            return;

        if (BlockCreatePopup)
            return;

        if(GlobalUIRoot.Instant == null)
            return;

        // Not tracked in any field, so several coupon toasts can overlap; each one destroys itself
        // three seconds after creation.
        var preLoad = AssetObject.CreateGameObject("GUI/UI_Global/CueCouponToast.prefab");
        if(preLoad == null)
            return;

        preLoad.transform.parent = GlobalUIRoot.Instant.objCenterAnchor.transform;
        preLoad.transform.localScale = Vector3.one;

        // Expects a child named PopupText holding a UILabel directly under the prefab root.
        Transform childPopupText = preLoad.transform.FindChild("PopupText");
        childPopupText.GetComponent<UILabel>().text = toastText;

        Object.Destroy(preLoad, 3f);
    }

    /// <summary>
    /// 디버깅용으로만 사용한다.
    /// </summary>
    /// <param name="toastText"></param>
    /// <returns></returns>
    public GenericToast AddDebugMsg(string toastText)
    {
        // Goes through AddToastMsg, so it also replaces the current toast and is suppressed by
        // BlockCreatePopup.
        return AddToastMsg(null, toastText);
    }

    //우편 도착시 팝업
    public NewPostPopup AddNewPostPopup()
    {
        // Spawns a new post popup on every call, with no BlockCreatePopup check and no
        // single-instance tracking.
        return CreateNewPostPopupPrefab();
    }

    //대형 이벤트 안내 팝업(기본)
    public AnnouncementPopup AddAnnouncementMsg(string announcementText)
    {
        if (GlobalUIRoot.Instant == null)
            return null;

        // Unlike the battle announcements, these are not kept in a field, so any number of them
        // can be stacked.
        var announcement = CreateAnnouncementPopupPrefab();
        announcement.SetText(announcementText);

        return announcement;
    }

    //대형 이벤트 안내 팝업(모험)
    public AnnouncementPopup AddRaceAnnouncementMsg()
    {
        if (GlobalUIRoot.Instant == null)
            return null;

        //대형 이벤트 안내 팝업의 개수를 1개로 제한
        if (battleEventAnnouncementPopup != null)
        {
            return null;
        }

        // While an earlier announcement is still alive this method returns null; once that object
        // is destroyed, Unity's null comparison lets a new one be made here.
        battleEventAnnouncementPopup = CreateRaceAnnouncementPopupPrefab();
        // The text is looked up in the localization table by key, and SetAsRace(true) selects the
        // race styling.
        battleEventAnnouncementPopup.SetText(Localization.Get("22000394"));
		battleEventAnnouncementPopup.SetAsRace(true);

        return battleEventAnnouncementPopup;
    }

    //대형 이벤트 안내 팝업(길드대전)
    public AnnouncementPopup AddClubBattleAnnouncementMsg()
    {
        if (GlobalUIRoot.Instant == null)
            return null;

        // Club battle replaces the current announcement instead of refusing, and uses
        // SetAsRace(false).
        if (battleEventAnnouncementPopup != null)
            Destroy(battleEventAnnouncementPopup.gameObject);

        battleEventAnnouncementPopup = CreateRaceAnnouncementPopupPrefab();
        battleEventAnnouncementPopup.SetText(Localization.Get("22000699"));
        battleEventAnnouncementPopup.SetAsRace(false);

        return battleEventAnnouncementPopup;
    }

    public AnnouncementPopup AddArenaBattleAnnouncementMsg()
    {
        if (GlobalUIRoot.Instant == null)
            return null;

        //대형 이벤트 안내 팝업의 개수를 1개로 제한
        if (battleEventAnnouncementPopup != null)
        {
            return null;
        }

        // Arena follows the same refuse-if-present rule and race styling as
        // AddRaceAnnouncementMsg, with its own localized key.
        battleEventAnnouncementPopup = CreateRaceAnnouncementPopupPrefab();
        battleEventAnnouncementPopup.SetText(Localization.Get("22030238"));
        battleEventAnnouncementPopup.SetAsRace(true);

        return battleEventAnnouncementPopup;
    }

    public AnnouncementPopup AddClubTournamentAnnouncementMsg(int state, int subState)
    {
        if(GlobalUIRoot.Instant == null)
            return null;

        if(battleEventAnnouncementPopup != null)
            return null;

        // A state of 0 returns before anything is created.
        if(state == 0)
            return null;

        battleEventAnnouncementPopup = CreateRaceAnnouncementPopupPrefab();

        // States 1 and 2 each have their own text key, states 3 to 7 share one key, and any other
        // value returns null.
        switch(state)
        {
            case 1:
                battleEventAnnouncementPopup.SetText(Localization.Get("22040031"));
                break;
            case 2:
                battleEventAnnouncementPopup.SetText(Localization.Get("22040072"));
                break;
            case 3: case 4: case 5: case 6: case 7:
                battleEventAnnouncementPopup.SetText(Localization.Get("22040073"));
                break;
            default:
                return null;
        }

        battleEventAnnouncementPopup.SetAsRace(false);

        return battleEventAnnouncementPopup;
    }

    //LoadingScreen 추가하여준다.
    public GenericLoading AddLoadingScreen(bool blockInput = true)
    {
        if (GlobalUIRoot.Instant == null)
            return null;

        // Created on first use and reused after that; HideLoadingScreen only deactivates it.
        if (LoadingScreen == null)
            LoadingScreen = CreateLoadingPrefab();

        if (LoadingScreen == null)
            return null;

        LoadingScreen.gameObject.SetActive (true);

        // With blockInput false the dark background collider is turned off, so touches are not
        // caught by it, and InputBlocked is left unchanged.
        if (blockInput == false)
            LoadingScreen.BlackBgCollider.enabled = false;
        else
        {
            InputBlocked = true;
            LoadingScreen.BlackBgCollider.enabled = true;
        }
        return LoadingScreen;
    }

    public void HideLoadingScreen ()
    {
        // The flag is cleared even when no loading screen was ever created.
        InputBlocked = false;

        if (LoadingScreen == null)
            return;
        LoadingScreen.gameObject.SetActive (false);
    }

    //블럭화면 추가 (Lock))
    public GenericLoading BlockInput()
    {
        if (GlobalUIRoot.Instant == null)
            return null;

        // Uses its own prefab and object, separate from the loading screen, but sets the same
        // InputBlocked flag.
        if (InputBlocker == null)
            InputBlocker = CreateInputBlockPrefab();

        if (InputBlocker == null)
            return null;

        InputBlocker.gameObject.SetActive (true);
        InputBlocked = true;
        InputBlocker.BlackBgCollider.enabled = true;

        return InputBlocker;
    }

    public void AllowInput()
    {
        // The flag is cleared first, so it drops even when the blocker object does not exist.
        InputBlocked = false;

        if (InputBlocker == null)
            return;
        InputBlocker.gameObject.SetActive (false);
    }

    public void DestroyAllChildren()
    {
        // Hands the center anchor, which is the parent of every object this manager creates, to
        // NetData's DestroyAllChildren.
        MonoSingleton<LordeTec.NetData>.Instant.DestroyAllChildren(GlobalUIRoot.Instant.objCenterAnchor.transform);
    }

    private void LateCallBack(GenericPopup compPopup, EventDelegate.Callback okCallback, EventDelegate.Callback cancleCallback)
    {
        // UIButton.current names the button whose click is being processed, which tells this
        // shared helper whether the accept or the decline path fired.
        UIButton current = UIButton.current;

        if (compPopup.AcceptButton == current)
        {
            // The chosen callback is added as a one-shot delegate on the closing tween, so it runs
            // after the popup's end animation instead of on the click itself.
            EventDelegate.Add(compPopup.TweenScaleEnd.onFinished, okCallback, true);
        }
        else if (compPopup.DeclineButton == current)
        {
            EventDelegate.Add(compPopup.TweenScaleEnd.onFinished, cancleCallback, true);
        }
    }
}
