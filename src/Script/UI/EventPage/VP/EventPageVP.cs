/*
 * Runs a popup with six tabs: event and package banners, an attendance-event calendar, daily
 * attendance, a prize roulette and missions. Show resets the tab and roulette state, requests the
 * event list and builds the banner, roulette-slot and attendance views on the first opening only.
 * Toggle_TapMenu receives a tab toggle, records _currentPage, shows the matching MainPages entry
 * and sends list requests whose replies arrive in the NET_RS_* methods. The roulette is a state
 * machine held in _currentRoulette: a click blocks input and waits for the server, NET_RS_ROULETTE
 * turns the won item indices into slot targets, and UnityUpdate steps a glow around the slots
 * until Roulette_Done shows the rewards. elapsedTime is shared by the roll steps, the pause
 * between rolls and the network timeout, so the order in which those phases set and reset it
 * matters.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LordeTec;

public class EventPageVP : PopupVP
{
    /// <summary>
    /// Values double as indexes into TapButtons and MainPages: Show and the alarm checks pair
    /// TapButtons[0] to [5] with EventPage to MissionPage, and NONE (-1) equals no MainPages index,
    /// so it hides them all.
    /// </summary>
    public enum CurrentMainPage    // MainPage index
    {
        NONE = -1,
        EventPage,
        PackagePage,
        AttendanceEventPage,
        AttendancePage,
        RoulettePage,
        MissionPage,
        END
    }

    /// <summary>
    /// Compared with EventPageData.type in Setting_EventPage: EVENT banners go into EventGrid,
    /// PACKAGE and STARTERPACKAGE banners into PackageGrid, and a banner of any other type gets no
    /// grid parent.
    /// </summary>
    enum ListType
    {
        EVENT = 1,
        PACKAGE = 2,
        STARTERPACKAGE = 6
    }

    /// <summary>
    /// IDLE and NOTSET both allow a new spin and a tab change. NETWORK_WAIT_* lasts from the click
    /// until the reply or the timeout, ROLLING_* is stepped by Roulette_Active, and WAITNEXT is the
    /// pause between the rolls of a multiple spin.
    /// </summary>
    enum RouletteState
    {
        IDLE,
        NOTSET,
        ROLLING_ONCE,
        ROLLING_MULTIPLE,
        WAITNEXT,
        DONE,
        NETWORK_WAIT_ONCE,
        NETWORK_WAIT_MULTIPLE
    }

    /// <summary>
    /// Compared with the server's numeric type codes in Setting_Roulette and Setting_SpecialGrid.
    /// CUE and CHARACTER, plus SPECIAL on the wheel, are drawn as textures; the other types use
    /// atlas sprites.
    /// </summary>
    public enum RewardType
    {
        GOLD = 1,   // gold
        CASH,   // rub
        CRYSTAL,    // cry
        CUE,    // cue
        MATERIAL,   // material
        CHARACTER = 9,  // character
        SPECIAL = 100   // special reward
    }

    enum MissionType
    {
        Match_4ball_Play = 302,
        Match_3ball_Play,
        Match_8ball_Play,
        Match_4ball_Win,
        Match_3ball_Win,
        Match_8ball_Win,
        View_Advertise = 331
    }

    /// <summary>
    /// Each tab is a UISprite that also carries a UIToggle, a BoxCollider2D and children named
    /// AlarmIcon and EventLabel, all looked up by name. The array order must follow
    /// CurrentMainPage.
    /// </summary>
    [Header("Menus")]
    public UISprite[] TapButtons;
    /// <summary>
    /// After a tab change, only the entry whose index equals (int)_currentPage is active.
    /// </summary>
    public Transform[] MainPages;
    /// <summary>
    /// Collapsed by a zero Y scale and reopened by its TweenScale when its tab is chosen.
    /// PackageGrid works the same way for the package tab.
    /// </summary>
    public UIGrid EventGrid;
    public UIGrid PackageGrid;
    public UIGrid MissionGrid;
    public UIScrollView TapScrollView;
    public UIScrollView MissionScrollView;
    /// <summary>
    /// Its name is rewritten to "param1_param2" for the package on display, the same underscore
    /// format that OnClick_PackagePurchase splits back into an id and a cash value.
    /// </summary>
    public UIButtonX PurchaseButton;

    /// <summary>
    /// Each template is cloned with GameObject.Instantiate, filled, and only then activated.
    /// </summary>
    [Header("Template")]
    public GameObject BannerTemplate;
    public GameObject MissionTemplate;
    public GameObject SpecialReward;
    public GameObject SpecialRewardItem;
    public GameObject AttendEventTemplate;

    [Header("Main Texture")]
    public UITexture EventPageTexture;
    public UITexture PackagePageTexture;

    [Header("Roulette")]
    public UILabel EventRemainTime;
    public UILabel MySilverTrophy;
    public UILabel RoulettePriceOnce;
    public UILabel RoulettePriceMultiple;
    /// <summary>
    /// Rewound and replayed from the start on every OnClick_GetTrophyInfoButton.
    /// </summary>
    public TweenAlpha GetTrophyInfo;

    [Header("Attend Event")]
    public UITexture AttendEventTexture;
    public UIScrollView AttendEventScroll;
    public UIGrid AttendEventGrid;

    /// <summary>
    /// AttendanceGrid children are reused rather than rebuilt. Day i+1 of the attendance table is
    /// drawn on child i, and children without a table entry have their Parent hidden.
    /// </summary>
    [Header("Attendance")]
    public Transform AddAttendanceButton;
    public UIGrid AttendanceGrid;
    public UITexture LastRewardTexture;
    public UIGrid LastRewardGrade;
    public UILabel LastRewardName;
    public UILabel AttendanceNotice;
    public UILabel AddAttendanceNum;
    public Transform RewardReciveButton;
    public Transform AlreadyReciveButton;

    /// <summary>
    /// mainID of the banner most recently chosen. FinishedDownload pushes a finished main picture
    /// onto the page only when its id equals this value.
    /// </summary>
    private int NowMainTextureID;
    /// <summary>
    /// Used both as the cost factor of a multiple spin and as the number of rolls it animates
    /// (ROLL_TIME is set to it).
    /// </summary>
    private const int ROULETTE_MULTIPLE = 5;
    /// <summary>
    /// Seconds between glow steps in the fast, middle and slow phases, divided by ROLL_SPEED. A
    /// single spin (speed 1) steps every 0.03 s in the fast phase; a multiple spin (speed 3) steps
    /// every 0.01 s.
    /// </summary>
    private const float HIGH_SPD = 0.03f;
    private const float MID_SPD = 0.1f;
    private const float LOW_SPD = 0.3f;
    /// <summary>
    /// Pause in seconds between the rolls of a multiple spin, counted in UnityUpdate's WAITNEXT
    /// branch.
    /// </summary>
    private const float RULLET_WAITTIME = 0.5f;
    /// <summary>
    /// Seconds a spin request may wait for NET_RS_ROULETTE before UnityUpdate gives up and unblocks
    /// input.
    /// </summary>
    private const float NETWORK_LIMIT = 5f;
    /// <summary>
    /// Prefix of the combo sprite name: a slot hit three times in one multiple spin shows
    /// "InGame_Combo_3".
    /// </summary>
    private const string COMBO_STRING = "InGame_Combo_";

    /// <summary>
    /// Slot transforms in wheel order. Their positions become orderNum, and Roulette_Active walks
    /// them in this order, wrapping from the last slot to the first.
    /// </summary>
    public Transform[] RouletteItemList = new Transform[10];
    public List<RouletteItemInfo> RouletteItems = new List<RouletteItemInfo>();
    /// <summary>
    /// Queue of slot order numbers still to land on. It is filled by NET_RS_ROULETTE and consumed
    /// front-first by Roulette_SetTarget.
    /// </summary>
    private List<int> RouletteTargets = new List<int>();
    /// <summary>
    /// Maps a special-reward download key to the slot index showing it. Only the first slot
    /// registered for a key is recorded, so FinishedDownload updates that slot alone.
    /// </summary>
    public Dictionary<int, int> EventImageList = new Dictionary<int, int>();  // imageindex / arrayindex
    /// <summary>
    /// Cleared after the first Show so the banner, roulette-slot and attendance views are built
    /// once per instance. Later refreshes come through the NET_RS_* handlers.
    /// </summary>
    private bool firstShow = true;

    /// <summary>
    /// Steps left in each speed phase of the current roll. TOTAL_ROLL holds their sum and counts
    /// down with every step, whichever phase takes it.
    /// </summary>
    private int HighSpdRoll;
    private int MidSpdRoll;
    private int LowSpdRoll;
    /// <summary>
    /// Slot order number the current roll must end on, taken from the front of RouletteTargets.
    /// </summary>
    private int TARGET_IDX;
    private int TOTAL_ROLL;
    /// <summary>
    /// Rolls left in a multiple spin, counted down in Roulette_Done.
    /// </summary>
    private int ROLL_TIME; // multiple roll count
    /// <summary>
    /// Shared timer for the roll steps, the WAITNEXT pause and the network wait. Each of those
    /// writes and resets it.
    /// </summary>
    private float elapsedTime;
    private float elapsedNetTime;
    /// <summary>
    /// Seconds left in the roulette event. It is set from the event end date in NET_RS_EVENT_LIST
    /// and counted down per frame in UnityUpdate while above zero.
    /// </summary>
    private float rouletteRemainTime;
    /// <summary>
    /// Divisor for the step intervals: 1 for a single spin, 3 for a multiple spin.
    /// </summary>
    private float ROLL_SPEED = 1f;
    /// <summary>
    /// Slot currently glowing. Roulette_SetTarget picks the starting value so that, after
    /// TOTAL_ROLL steps, it rests on TARGET_IDX.
    /// </summary>
    private int arrayIdx;
    /// <summary>
    /// Price of one spin from the last roulette list. It stays 0 until that list arrives, and both
    /// spin clicks refuse to start while it is 0.
    /// </summary>
    private int RouletteCost;
    /// <summary>
    /// Localized name of the roulette event, set in NET_RS_EVENT_LIST and handed to the reward
    /// popup after a spin.
    /// </summary>
    private string rouletteEventNameTemp = string.Empty;
    /// <summary>
    /// Lets exactly one tab change through while the tutorial is not clear. It is not reset by
    /// Show, so later changes are refused until the tutorial is cleared.
    /// </summary>
    private bool TutorialPass = true;

    /// <summary>
    /// Last successful spin reply, kept so Roulette_Done or a late reply can pass it to the reward
    /// popup.
    /// </summary>
    private rs_roulette s_rs_roulette = new rs_roulette(); //EventObtain

    private RouletteState _currentRoulette = RouletteState.IDLE;
    private CurrentMainPage _currentPage = CurrentMainPage.NONE;   // current mainpage active index

    /// <summary>
    /// Cached child references of one wheel slot plus the reward it holds. orderNum is the slot's
    /// position in RouletteItems; gachaindex is the server item index used to map spin results back
    /// to slots.
    /// </summary>
    public class RouletteItemInfo
    {
        public int ComboNum;
        public Transform TopTrans;
        public UISprite Material_Img;
        public UITexture Texture_Img;
        public Textures Download_Img;
        public UILabel Amount;
        public Transform ComboTrn;
        public UISprite ComboImg;
        public Transform isRare;
        public Transform isGet;
        public UIToggle RoulletteGlow;
        public Transform SpecialTrn;

        public int orderNum;//list index
        public int gachaindex;
        public RewardType Reward_Type;
        public int Reward_Value;
        public int Param1;
        public int Param2;
    }

    /// <summary>
    /// Runs on every opening. It resets the page and roulette state and re-requests the event list,
    /// whose reply lands in NET_RS_EVENT_LIST, but builds the views only while firstShow is set.
    /// </summary>
    public override void Show()
    {
        base.Show();
        NowMainTextureID = 0;
        elapsedTime = 0f;
        elapsedNetTime = 0f;
        _currentPage = CurrentMainPage.NONE;
        _currentRoulette = RouletteState.IDLE;
        for (int i = 0; i < TapButtons.Length; i++)
        {
            // optionCanBeNone is raised only around the assignment so each tab toggle can be
            // switched off despite its group, then the rule is restored. This leaves no tab
            // selected until a page is chosen.
            TapButtons[i].GetComponent<UIToggle>().optionCanBeNone = true;
            TapButtons[i].GetComponent<UIToggle>().value = false;
            TapButtons[i].GetComponent<UIToggle>().optionCanBeNone = false;
        }

        // Both banner grids start collapsed vertically until their tab's TweenScale reopens them.
        EventGrid.transform.localScale = new Vector3(1, 0, 1);
        PackageGrid.transform.localScale = new Vector3(1, 0, 1);
        NetworkSession.Instant.On_rq_event_list();

        if(firstShow == true)
        {
            Setting_EventPage();
            // Slot references must be cached before Roulette_Reset below, which walks
            // RouletteItems.
            Setting_RouletteItemsStruct();
            Setting_AttendaceEventPage();       
            Setting_AttendancePage();
            firstShow = false;
        }

        // Clears combo marks, won marks and glow left from an earlier spin.
        Roulette_Reset();

        // Refreshes each tab's alarm icon, pairing TapButtons index 0 to 5 with the page of the
        // same CurrentMainPage value.
        UIModelManager.EventPagePopupModel.CheckEventPageAlarm(CurrentMainPage.EventPage, TapButtons[0].transform.FindChild("AlarmIcon"));
        UIModelManager.EventPagePopupModel.CheckEventPageAlarm(CurrentMainPage.PackagePage, TapButtons[1].transform.FindChild("AlarmIcon"));
        UIModelManager.EventPagePopupModel.CheckEventPageAlarm(CurrentMainPage.AttendanceEventPage, TapButtons[2].transform.FindChild("AlarmIcon"));
        UIModelManager.EventPagePopupModel.CheckEventPageAlarm(CurrentMainPage.AttendancePage, TapButtons[3].transform.FindChild("AlarmIcon"));
        UIModelManager.EventPagePopupModel.CheckEventPageAlarm(CurrentMainPage.RoulettePage, TapButtons[4].transform.FindChild("AlarmIcon"));
        UIModelManager.EventPagePopupModel.CheckEventPageAlarm(CurrentMainPage.MissionPage, TapButtons[5].transform.FindChild("AlarmIcon"));
    }

    public override void Hide()
    {
        base.Hide();

        // Resumes the after-login queue once this popup closes.
        QueueManager.IterateAfterLoginQueue();
    }

    /// <summary>
    /// Does nothing while the popup is inactive. Each frame it re-anchors the tabs, advances the
    /// roulette according to _currentRoulette, enforces the network timeout and counts down the
    /// roulette event time.
    /// </summary>
    protected override void UnityUpdate()
    {
        base.UnityUpdate();
        if (IsActive == false)
            return;
        // Starts at 1, so every tab except the first is re-anchored each frame.
        for (int i = 1; i < TapButtons.Length; i++)  // except eventpage
            TapButtons[i].UpdateAnchors();

        // Rolling is active
        if (_currentRoulette == RouletteState.ROLLING_ONCE || _currentRoulette == RouletteState.ROLLING_MULTIPLE)
            Roulette_Active(Time.deltaTime);
        // Roulette wait next
        if (_currentRoulette == RouletteState.WAITNEXT)
        {
            // elapsedTime is not reset when leaving WAITNEXT. It is already at least 0.5, so
            // Roulette_Active takes the first step of the next roll on the very next frame.
            elapsedTime += Time.deltaTime;
            if (elapsedTime >= RULLET_WAITTIME)
                _currentRoulette = RouletteState.ROLLING_MULTIPLE;
        }

        // elapsedTime was zeroed by the spin click, so this counts seconds since the request.
        // After 5 s the spin is abandoned.
        if (_currentRoulette == RouletteState.NETWORK_WAIT_ONCE || _currentRoulette == RouletteState.NETWORK_WAIT_MULTIPLE)
        {
            elapsedTime += Time.deltaTime;
            if (elapsedTime >= NETWORK_LIMIT)
            {
                // NOTSET still allows a new spin and tab changes. If the success reply comes
                // later, NET_RS_ROULETTE's default branch opens the reward popup without the
                // animation.
                _currentRoulette = RouletteState.NOTSET;
                PopupManager.Instant.InputBlocked = false;
                for (int i = 0; i < TapButtons.Length; i++)
                    TapButtons[i].GetComponent<BoxCollider2D>().enabled = true;
                // Localized retry toast.
                PopupManager.Instant.AddToastMsg(null, Localization.Get("22050029"));   //FAILED : Retry
            }
        }

        // Stops at the first frame the time drops to zero or below; the label then keeps its last
        // text.
        if (rouletteRemainTime > 0)
        {
            rouletteRemainTime -= Time.deltaTime;
            // The cast to long drops the fraction: 125.7 s left is formatted as 125 seconds.
            EventRemainTime.text = string.Format(Localization.Get("22050040"), GeneralUtils.ParseDayOrTime((long)rouletteRemainTime));
        }
    }

    /*********************************************************************************************/
    public void Setting_EventPage()
    {
        // Rebuilds the event and package banner lists from the model's ItemList. It sorts banners
        // by type, starts their picture downloads, hides the package tab when no package banner
        // exists, and lays out both grids.
        List<EventPageData> Data = new List<EventPageData>();
        Data = UIModelManager.EventPagePopupModel.ItemList;

        // banner grid init
        int eventRemainder = EventGrid.transform.childCount - 2;
        int packageRemainder = PackageGrid.transform.childCount - 2;
        // DestroyImmediate removes each child at once, so childCount and GetChild stay accurate
        // during the loop. With more than two children, every child except the last is destroyed;
        // the last child, which new banners are placed before, survives.
        if (eventRemainder > 0)
        {
            for (int i = eventRemainder; i >= 0; i--)
                DestroyImmediate(EventGrid.transform.GetChild(i).gameObject);
        }
        if (packageRemainder > 0)
        {
            for (int i = packageRemainder; i >= 0; i--)
                DestroyImmediate(PackageGrid.transform.GetChild(i).gameObject);
        }

        // Items are handled in ItemList order, so banners keep that order inside each grid.
        for (int num = 0; num < Data.Count; num++)
        {
            GameObject banner = GameObject.Instantiate(BannerTemplate) as GameObject;
            banner.name = Data[num].bannerID.ToString();
            if (Data[num].type == (int)ListType.EVENT)
            {
                banner.transform.parent = EventGrid.transform;
                // After parenting, childCount includes the new banner, so childCount-2 puts it
                // just before the former last child: [B1, F] plus B2 gives [B1, B2, F].
                banner.transform.SetSiblingIndex(EventGrid.transform.childCount - 2);
            }
            else if (Data[num].type == (int)ListType.PACKAGE || Data[num].type == (int)ListType.STARTERPACKAGE)
            {
                banner.transform.parent = PackageGrid.transform;
                banner.transform.SetSiblingIndex(PackageGrid.transform.childCount - 2);
            }

            // picture download
            if (Data[num].url.Contains(".jpg") || Data[num].url.Contains(".jpeg") || Data[num].url.Contains(".png"))
            {
                // Only image URLs start downloads. The main picture is keyed by mainID and a
                // banner picture derived from the URL by bannerID; FinishedDownload tells the two
                // apart by those ids.
                NetData.Instant.DownloadPictureLocalCache(Data[num].url, Data[num].mainTexture, Data[num].mainID);
                NetData.Instant.DownloadPictureLocalCache(GeneralUtils.RemoveFileExtension(Data[num].url) + "_banner.jpg", Data[num].BannerTexture, Data[num].bannerID);
            }
            Data[num].bannerTrans = banner.transform;
            // Assigns whatever the banner's texture holds now. bannerTrans is stored so
            // FinishedDownload can reattach the texture once the banner download completes.
            Data[num].bannerTrans.GetComponent<UITexture>().mainTexture = Data[num].BannerTexture.Texture;
            banner.GetComponent<UIButtonX>().ID = Data[num].mainID;
            banner.transform.localScale = Vector3.one;
            banner.gameObject.SetActive(true);
        }

        // A count of one or less means no package banner was added before the surviving last
        // child, so the package tab is shrunk to zero scale.
        if (PackageGrid.transform.childCount <= 1)  // none package event -> PackageButton hide
        {
            TapButtons[(int)CurrentMainPage.PackagePage].transform.localScale = Vector3.zero;
        }
        EventGrid.Reposition();
        PackageGrid.Reposition();
    }

    /// <summary>
    /// Selects a tab and shows a banner on it. The banner switch and the page loop read
    /// _currentPage, which this method does not set, so they depend on the toggle change having
    /// updated it.
    /// </summary>
    public void Setting_MainPage(CurrentMainPage page, int index)
    {
        // Switching the tab's toggle on is how the page is selected here.
        TapButtons[(int)page].GetComponent<UIToggle>().value = true;
        switch(page)
        {
            case CurrentMainPage.EventPage:
                // NGUI's UIGrid.GetChild returns null for an index past the last child, so an
                // index beyond the banners falls back to the first one.
                if (EventGrid.GetChild(index) != null && EventGrid.GetChild(index).GetComponent<UIButtonX>() != null)
                    OnClick_BannerButton(EventGrid.GetChild(index).GetComponent<UIButtonX>());
                else if (EventGrid.GetChild(0).GetComponent<UIButtonX>() != null)
                    OnClick_BannerButton(EventGrid.GetChild(0).GetComponent<UIButtonX>());
                else
                    LogFile.Write("Setting_MainPage Event Banner ERROR!!!");
                break;
            case CurrentMainPage.PackagePage:
                if (PackageGrid.GetChild(index) != null && PackageGrid.GetChild(index).GetComponent<UIButtonX>() != null)
                    OnClick_BannerButton(PackageGrid.GetChild(index).GetComponent<UIButtonX>());
                else if (PackageGrid.GetChild(0).GetComponent<UIButtonX>() != null)
                    OnClick_BannerButton(PackageGrid.GetChild(0).GetComponent<UIButtonX>());
                else
                    LogFile.Write("Setting_MainPage Event Banner ERROR!!!");
                break;
            default:
                break;
        }
        // Scrolls the tab strip back to its start before the page visibility is refreshed.
        TapScrollView.ResetPosition();
        for (int i = 0; i < MainPages.Length; i++)
            MainPages[i].gameObject.SetActive((int)_currentPage == i);
    }

    /// <summary>
    /// Rebuilds the attendance-event calendar. It downloads its header picture, chooses the day
    /// list by event type, and creates one row per day with reward icon, amount, day label and
    /// cover state. The tab is hidden when no event type applies or the list is empty.
    /// </summary>
    private void Setting_AttendaceEventPage()
    {
        AttendanceModel Data = UIModelManager.AttendanceDataModel;
        List<BS_ATTENDANCE> data = new List<BS_ATTENDANCE>();
        // Old rows are destroyed first so repeated calls from NET_RS_CHECK_ATTENDANCE rebuild the
        // calendar instead of appending to it.
        NGUITools.DestroyChildren(AttendEventGrid.transform);

        string url = Data.AttendEventURL;
        NetData.Instant.DownloadPicture(url, AttendEventTexture);

        // Only the two event types have day lists; any other type shrinks the tab to zero scale
        // and stops.
        switch (Data.currAttendEventType)
        {
            case AttendanceModel.AttedanceEventType.ATTEND_EVENT:
                if (Data.AttendanceEventData[AttendanceModel.LoginBonusType.ATTEND_EVENT] != null)
                    data = Data.AttendanceEventData[AttendanceModel.LoginBonusType.ATTEND_EVENT];
                break;
            case AttendanceModel.AttedanceEventType.ATTEND_DIVIDE_EVENT:
                if (Data.AttendanceEventData[AttendanceModel.LoginBonusType.ATTEND_DIVIDE_EVENT] != null)
                    data = Data.AttendanceEventData[AttendanceModel.LoginBonusType.ATTEND_DIVIDE_EVENT];
                break;
            default:
                TapButtons[(int)CurrentMainPage.AttendanceEventPage].transform.localScale = Vector3.zero;
                return;
        }

        // An event type with no entries also hides the tab.
        if (data.Count == 0)
        {
            TapButtons[(int)CurrentMainPage.AttendanceEventPage].transform.localScale = Vector3.zero;
            return;
        }

        for (int i = 0; i < data.Count; i++)
        {
            Transform template = GameObject.Instantiate(AttendEventTemplate).transform;
            template.gameObject.SetActive(true);
            template.parent = AttendEventGrid.transform;
            // Two-digit day numbers in the name: day 7 becomes "AttendEvent_07".
            template.name = "AttendEvent_" + data[i].Attendance_Day.ToString("D2");
            template.localScale = Vector3.one;

            UILabel day = template.Find("Day").GetComponent<UILabel>();
            UISprite iconSprite = template.Find("RewardType").GetComponent<UISprite>();
            UITexture iconTexture = template.Find("RewardTexture").GetComponent<UITexture>();
            UILabel amount = template.Find("RewardAmount").GetComponent<UILabel>();
            UIButtonX recivable = template.Find("GetRewardButton").GetComponent<UIButtonX>();
            UIButtonX giftboxPopup = template.Find("RewardType").GetComponent<UIButtonX>();

            // Reward type codes 1, 6 and 8 use the atlas sprite; 2 and 7 use a loaded texture. A
            // row of any other code shows neither.
            iconSprite.gameObject.SetActive((data[i].Attendance_Reward_Type == 1 || data[i].Attendance_Reward_Type == 6 || data[i].Attendance_Reward_Type == 8));
            iconTexture.gameObject.SetActive((data[i].Attendance_Reward_Type == 2 || data[i].Attendance_Reward_Type == 7));

            // OnClick_AttendEvent_RewardRecive later adds 2 to this id to form the registration
            // type.
            recivable.ID = data[i].Attendance_Type;
            switch (data[i].Attendance_Reward_Type)
            {
                case 1: //GEMS
                    iconSprite.spriteName = data[i].Icon_File;
                    giftboxPopup.normalSprite = data[i].Icon_File;
                    amount.text = data[i].Attendance_Reward_Param1.ToString();
                    break;
                case 2: //CUE
                    BS_CUETABLE cue = TableUtil.cueTable((int)data[i].Attendance_Reward_index);
                    // A cue missing from the table skips the rest of this iteration, so the row
                    // stays in the grid without its day label or covers.
                    if (cue == null)
                        continue;

                    string file = "GUI/UI_Table/UI_CueProfile/" + cue.index + ".png";
                    iconTexture.mainTexture = ScriptSingleton<AssetFiles>.Instant.LoadAsset(file) as Texture2D;
                    string cueName = Localization.Get(cue.cue_Name.ToString());

                    amount.text = string.Format(Localization.Get("12300015"), data[i].Attendance_Reward_Param1, cueName);
                    break;
                case 6: //EXP COIN, SUIT
                    iconSprite.spriteName = data[i].Icon_File;
                    giftboxPopup.normalSprite = data[i].Icon_File;
                    amount.text = data[i].Attendance_Reward_Param1.ToString();
                    break;
                case 7: //CHARACTER
                    BS_CHAR _character = TableUtil.CharTable((int)data[i].Attendance_Reward_index);

                    CharacterData character = CharacterModel.CreateLibraryCharacterData(_character, (int)data[i].Attendance_Reward_Param1);
                    BS_CHAR_EVOLUTION evol = TableUtil.CharEvolutionTable(character);
                    string charFile = "GUI/UI_Table/UI_Char/" + evol.Portrait_Image + ".png";
                    iconTexture.mainTexture = ScriptSingleton<AssetFiles>.Instant.LoadAsset(charFile) as Texture2D;

                    amount.text = string.Format(Localization.Get("12300015"), data[i].Attendance_Reward_Param1, Localization.Get(_character.Char_Name.ToString()));
                    break;
                case 8: //PRESENT GIFT
                    iconSprite.spriteName = data[i].Icon_File;
                    giftboxPopup.normalSprite = data[i].Icon_File;
                    amount.text = data[i].Attendance_Reward_Param1.ToString();
                    break;
            }
            // Only giftbox rows get the highlight and a nonzero id on their icon button.
            // OnClick_AccumulateAttendEvent ignores id 0, so other icons open no detail popup.
            template.Find("RewardType/highlight").gameObject.SetActive(iconSprite.spriteName == "giftbox");
            if (iconSprite.spriteName == "giftbox")
            {
                giftboxPopup.ID = data[i].Attendance_Type;
                amount.text = string.Empty;
            }
            else
                giftboxPopup.ID = 0;

            // Plain events label rows "day N". Divided events label them with the begin date's
            // month and day, and leave the label untouched when there are fewer dates than rows.
            switch (Data.currAttendEventType)
            {
                case AttendanceModel.AttedanceEventType.ATTEND_EVENT:
                    day.text = string.Format(Localization.Get("22050043"), data[i].Attendance_Day);
                    break;
                case AttendanceModel.AttedanceEventType.ATTEND_DIVIDE_EVENT:
                    if (i >= Data.AttendEventBeginDate.Count)
                        break;
                    DateTime date = Data.AttendEventBeginDate[i];
                    day.text = string.Format(Localization.Get("22050042"), date.Month, date.Day);
                    break;
            }

            // For plain events, with an attendance count of 3: rows 0 to 2 (count > i) are fully
            // covered and marked received, row 3 (count == i) is left open to claim if not yet
            // received, and rows 4 and later (count < i) only have their button covered.
            switch (Data.currAttendEventType)
            {
                case AttendanceModel.AttedanceEventType.ATTEND_EVENT:
                    if (Data.isReciveAttendEventReward(AttendanceModel.LoginBonusType.ATTEND_EVENT, i))
                    {
                        if (Data.AttendanceCount(AttendanceModel.LoginBonusType.ATTEND_EVENT) > i)
                        {
                            template.Find("Disable/CoverFront").gameObject.SetActive(true);
                            template.Find("Disable/CoverButton").gameObject.SetActive(true);
                            template.Find("Disable/Recived").gameObject.SetActive(true);
                        }
                        else
                            template.Find("Disable/CoverButton").gameObject.SetActive(true);
                    }
                    else
                    {
                        if (Data.AttendanceCount(AttendanceModel.LoginBonusType.ATTEND_EVENT) > i)
                        {
                            template.Find("Disable/CoverFront").gameObject.SetActive(true);
                            template.Find("Disable/CoverButton").gameObject.SetActive(true);
                            template.Find("Disable/Recived").gameObject.SetActive(true);
                        }
                        if (Data.AttendanceCount(AttendanceModel.LoginBonusType.ATTEND_EVENT) < i)
                            template.Find("Disable/CoverButton").gameObject.SetActive(true);
                    }                    
                    break;
                case AttendanceModel.AttedanceEventType.ATTEND_DIVIDE_EVENT:
                    // Covers are applied only when the begin-date list and the day list have the
                    // same length.
                    if(Data.AttendEventBeginDate.Count == Data.AttendanceEventData[AttendanceModel.LoginBonusType.ATTEND_DIVIDE_EVENT].Count)
                    {
                        if (Data.isReciveAttendEventReward(AttendanceModel.LoginBonusType.ATTEND_DIVIDE_EVENT, i))
                        {
                            template.Find("Disable/CoverFront").gameObject.SetActive(true);
                            template.Find("Disable/CoverButton").gameObject.SetActive(true);
                            template.Find("Disable/Recived").gameObject.SetActive(true);
                        }
                        else
                        {
                            // A result above zero covers the row and its button without the
                            // received mark, below zero covers only the button, and zero leaves
                            // the row open to claim.
                            if (Data.isAttendDivideEvent_CheckPassDay(i) > 0)
                            {
                                template.Find("Disable/CoverFront").gameObject.SetActive(true);
                                template.Find("Disable/CoverButton").gameObject.SetActive(true);
                            }
                            if (Data.isAttendDivideEvent_CheckPassDay(i) < 0)
                                template.Find("Disable/CoverButton").gameObject.SetActive(true);
                        }
                    }
                    break;
            }
        }
        // Lays out the new rows and scrolls the list back to its start.
        AttendEventGrid.Reposition();
        AttendEventScroll.ResetPosition();
    }

    /// <summary>
    /// Fills the reused daily attendance grid. It sets icons, amounts and reached-day marks from
    /// the attendance table and the ODD or EVEN counter, shows the cue reward as the large
    /// last-reward preview, and enables the make-up attendance button only when allowed.
    /// </summary>
    private void Setting_AttendancePage()
    {
        Dictionary<int, BS_ATTENDANCE> Attendance = UIModelManager.AttendanceDataModel.AttendanceData;
        List<BS_ATTENDANCE> AttendBonus = UIModelManager.AttendanceDataModel.AttendanceBonus;
        AttendanceModel.AttendanceType currentAttendType = UIModelManager.AttendanceDataModel.currAttendType;

        for (int i = 0; i < AttendanceGrid.transform.childCount; i++)
        {
            if (Attendance.ContainsKey(i + 1))
            {
                AttendanceGrid.GetChild(i).FindChild("Parent/RewardType").GetComponent<UISprite>().spriteName = Attendance[i + 1].Icon_File;
                AttendanceGrid.GetChild(i).FindChild("Parent/RewardDay").GetComponent<UILabel>().text = Attendance[i + 1].Attendance_Day.ToString();
                // A bonus entry for the same day replaces the day's icon with the present icon.
                for (int m = 0; m < AttendBonus.Count; m++)
                {
                    if (AttendBonus[m].Attendance_Day == i + 1)
                    {
                        AttendanceGrid.GetChild(i).FindChild("Parent/RewardType").GetComponent<UISprite>().spriteName = "loginbonus_icon_present";
                        break;
                    }
                }

                // Present and cue days hide the amount and show the highlight instead; other days
                // show Attendance_Reward_Param1 as their amount.
                if (AttendanceGrid.GetChild(i).FindChild("Parent/RewardType").GetComponent<UISprite>().spriteName == "loginbonus_icon_present" ||
                    AttendanceGrid.GetChild(i).FindChild("Parent/RewardType").GetComponent<UISprite>().spriteName == "loginbonus_icon_que")
                {
                    AttendanceGrid.GetChild(i).FindChild("Parent/RewardAmount").gameObject.SetActive(false);
                    AttendanceGrid.GetChild(i).FindChild("Parent/RewardHighlight").gameObject.SetActive(true);
                }
                else
                {
                    AttendanceGrid.GetChild(i).FindChild("Parent/RewardAmount").gameObject.SetActive(true);
                    AttendanceGrid.GetChild(i).FindChild("Parent/RewardHighlight").gameObject.SetActive(false);
                    AttendanceGrid.GetChild(i).FindChild("Parent/RewardAmount").GetComponent<UILabel>().text = Attendance[i + 1].Attendance_Reward_Param1.ToString();
                }

                // With AttendanceType.NONE the count stays 0, so no day is marked as reached.
                int attendanceCount = 0;
                switch (currentAttendType)
                {
                    case AttendanceModel.AttendanceType.NONE:
                        break;
                    case AttendanceModel.AttendanceType.ODD:
                        attendanceCount = UIModelManager.AttendanceDataModel.AttendanceCount(AttendanceModel.LoginBonusType.ODD); ;
                        break;
                    case AttendanceModel.AttendanceType.EVEN:
                        attendanceCount = UIModelManager.AttendanceDataModel.AttendanceCount(AttendanceModel.LoginBonusType.EVEN);
                        break;
                }
                // Days up to the counter are marked: a count of 4 marks days 1 to 4.
                AttendanceGrid.GetChild(i).FindChild("Parent/isGetReward").gameObject.SetActive(i + 1 <= attendanceCount);

                // Every cue day overwrites the preview, so the last cue day in the grid is the one
                // displayed.
                if (Attendance[i + 1].Attendance_Reward_Type == (int)AttendanceModel.AttendanceRewardType.CUE) // cue
                {
                    CueData cue = CueModel.CreateShopCueData((int)Attendance[i + 1].Attendance_Reward_index, (int)Attendance[i + 1].Attendance_Reward_Param1);
                    LastRewardTexture.mainTexture = cue.Image;
                    // Pixel-perfect sizing under Free aspect gives the widget the picture's own
                    // proportions. Switching to BasedOnWidth then keeps them while the width is
                    // set to 350, so a 512×256 picture ends up 350×175.
                    LastRewardTexture.keepAspectRatio = UIWidget.AspectRatioSource.Free;    //LASTUPDATE 2015-11-06 : picture square fix
                    LastRewardTexture.MakePixelPerfect();
                    LastRewardTexture.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
                    LastRewardTexture.width = 350;  // default width
                    LastRewardName.text = cue.Name;

                    // Shows one grade mark per grade point: grade 3 shows the first three children
                    // and hides the rest.
                    for (int k = 0; k < LastRewardGrade.transform.childCount; k++)
                        LastRewardGrade.transform.GetChild(k).gameObject.SetActive(k + 1 <= cue.Grade);
                    LastRewardGrade.Reposition();
                }
            }
            else
                AttendanceGrid.GetChild(i).FindChild("Parent").gameObject.SetActive(false);
        }

        // The make-up count is read again below for the button state.
        AttendanceNotice.text = String.Format(Localization.Get("22050012"), UIModelManager.AttendanceDataModel.CountAddAttendance()); // N make-up attendance is rem

        // Make-up attendance is allowed only when some remain and today's normal reward has
        // already been received; otherwise the button is grey and its collider off.
        if (UIModelManager.AttendanceDataModel.CountAddAttendance() > 0 && UIModelManager.AttendanceDataModel.isReciveNormalReward())
        {
            AddAttendanceButton.GetComponent<UISprite>().spriteName = "btn_common_green";
            AddAttendanceButton.GetComponent<BoxCollider2D>().enabled = true;
        }
        else
        {
            AddAttendanceButton.GetComponent<UISprite>().spriteName = "btn_common_gray";
            AddAttendanceButton.GetComponent<BoxCollider2D>().enabled = false;
        }

        // Shows the price of shop entry 110001, the same entry OnClick_AddAttendance charges.
        AddAttendanceNum.text = TableUtil.shopTable(110001).shop_PaymentCost.ToString();      
        // Exactly one of the receive and already-received buttons is visible.
        RewardReciveButton.gameObject.SetActive(!UIModelManager.AttendanceDataModel.isReciveNormalReward());
        AlreadyReciveButton.gameObject.SetActive(UIModelManager.AttendanceDataModel.isReciveNormalReward());
    }

    /// <summary>
    /// Caches each wheel slot's child references into RouletteItems. It runs only while the list is
    /// empty, so repeated calls do not duplicate slots.
    /// </summary>
    private void Setting_RouletteItemsStruct()
    {
        if(RouletteItems.Count != 0)
        {
            return;
        }

        // Slots are added in RouletteItemList order, so slot i here is position i on the wheel.
        for (int i = 0; i < RouletteItemList.Length; i++)
        {
            RouletteItemInfo newItem = new RouletteItemInfo();
            newItem.ComboNum = 0;
            newItem.TopTrans = RouletteItemList[i].transform;
            newItem.Material_Img = RouletteItemList[i].FindChild("material").GetComponent<UISprite>();
            newItem.Texture_Img = RouletteItemList[i].FindChild("texture").GetComponent<UITexture>();
            newItem.Download_Img = new Textures();
            newItem.Amount = RouletteItemList[i].FindChild("amount").GetComponent<UILabel>();
            newItem.ComboTrn = RouletteItemList[i].FindChild("combo");
            newItem.ComboImg = RouletteItemList[i].FindChild("combo/num").GetComponent<UISprite>();
            newItem.isRare = RouletteItemList[i].FindChild("isRare");
            newItem.isGet = RouletteItemList[i].FindChild("isGet");
            newItem.RoulletteGlow = RouletteItemList[i].GetComponent<UIToggle>();
            newItem.SpecialTrn = RouletteItemList[i].FindChild("SpecialReward");
            RouletteItems.Add(newItem);
        }
    }

    /// <summary>
    /// Writes one server roulette list onto the wheel slots: icon, amount label, rare mark, the
    /// special-reward panel and the reward metadata that spin results are later matched against. It
    /// then sets the spin cost and price labels.
    /// </summary>
    private void Setting_Roulette(rs_roulette_list Data)
    {
        // The server list must have one entry per slot. On a mismatch the wheel is left as it was
        // and the state becomes NOTSET.
        if (Data.index.Count != RouletteItems.Count)
        {
            LogFile.Write(string.Format("Setting_Roulette COUNT NOT MATCH!!! {0}/{1}", Data.index.Count, RouletteItems.Count));
            _currentRoulette = RouletteState.NOTSET;
            return;
        }

        // Entries are mapped to slots by position: server entry i fills slot i.
        for (int i = 0; i < RouletteItems.Count; i++)
        {
            if (Data.types[i] == (int)RewardType.CUE || Data.types[i] == (int)RewardType.CHARACTER || Data.types[i] == (int)RewardType.SPECIAL)
            {
                RouletteItems[i].Material_Img.gameObject.SetActive(false);
                RouletteItems[i].Texture_Img.gameObject.SetActive(true);

                // Cue pictures are drawn 80 wide; character and special pictures 90 wide.
                if (Data.types[i] == (int)RewardType.CUE)
                    RouletteItems[i].Texture_Img.width = 80;
                if (Data.types[i] == (int)RewardType.CHARACTER || Data.types[i] == (int)RewardType.SPECIAL)
                    RouletteItems[i].Texture_Img.width = 90;
            }
            else
            {
                RouletteItems[i].Material_Img.gameObject.SetActive(true);
                RouletteItems[i].Texture_Img.gameObject.SetActive(false);
            }

            // Clears a special panel left by an earlier list before this slot is refilled.
            NGUITools.DestroyChildren(RouletteItems[i].SpecialTrn);
            switch (Data.types[i])
            {
                case (int)RewardType.GOLD:
                    RouletteItems[i].Material_Img.spriteName = "gold";
                    RouletteItems[i].Amount.text = String.Format(Localization.Get("22050008"), Data.param1[i]);
                    break;
                case (int)RewardType.CASH:
                    RouletteItems[i].Material_Img.spriteName = "rubi";
                    RouletteItems[i].Amount.text = String.Format(Localization.Get("22050008"), Data.param1[i]);
                    break;
                case (int)RewardType.CRYSTAL:
                    RouletteItems[i].Material_Img.spriteName = "crystal";
                    RouletteItems[i].Amount.text = String.Format(Localization.Get("22050008"), Data.param1[i]);
                    break;
                case (int)RewardType.CUE:
                    BS_CUETABLE cue = TableUtil.cueTable(Data.values[i]);

                    // A cue missing from the table skips the rest of this iteration, including the
                    // metadata at its end, so the slot keeps its previous orderNum, gachaindex and
                    // reward values.
                    if (cue == null)
                    {
                        Debug.Log("Setting_ObtainGrid cueTable ERROR!!!");
                        continue;
                    }
                    string file = "GUI/UI_Table/UI_CueProfile/" + cue.index + ".png";
                    RouletteItems[i].Texture_Img.mainTexture = ScriptSingleton<AssetFiles>.Instant.LoadAsset(file) as Texture2D;
                    string cueName = Localization.Get(cue.cue_Name.ToString());

                    RouletteItems[i].Amount.text = string.Format(Localization.Get("12300015"), Data.param1[i], cueName);                  
                    break;
                case (int)RewardType.MATERIAL:
                    string imageName = TableUtil.materialTable(Data.values[i]).Icon_Name;
                    RouletteItems[i].Material_Img.spriteName = imageName;
                    RouletteItems[i].Amount.text = String.Format(Localization.Get("22050008"), Data.param1[i]);
                    break;
                case (int)RewardType.CHARACTER:
                    BS_CHAR tableChar = TableUtil.CharTable(Data.values[i]);

                    CharacterData character = CharacterModel.CreateLibraryCharacterData(tableChar, Data.param1[i]);
                    BS_CHAR_EVOLUTION evol = TableUtil.CharEvolutionTable(character);
                    // Without an evolution entry the picture and label are skipped, but the slot's
                    // metadata is still written below.
                    if (evol == null)
                        break;
                    string charFile = "GUI/UI_Table/UI_Char/" + evol.Portrait_Image + ".png";
                    RouletteItems[i].Texture_Img.mainTexture = ScriptSingleton<AssetFiles>.Instant.LoadAsset(charFile) as Texture2D;

                    RouletteItems[i].Amount.text = string.Format(Localization.Get("12300015"), Data.param1[i], Localization.Get(tableChar.Char_Name.ToString()));
                    break;
                case (int)RewardType.SPECIAL:
                    BS_EVENT_LIST eventlist = TableUtil.EventList(Data.param1[i]);
                    // A missing event entry returns from the whole method, so later slots, the
                    // cost and the price labels keep their previous values.
                    if (eventlist == null)
                        return;

                    // The picture's download key is the parsed image URL plus a fixed offset.
                    // FinishedDownload checks this key only after the event main and banner ids.
                    int key = GeneralUtils.ParseStringToInt(eventlist.Img_URL) + 50000000;
                    string url = eventlist.Img_URL;

                    if (EventImageList.ContainsKey(key) == false)
                        EventImageList.Add(key, i);

                    // The texture is applied now if already cached; otherwise FinishedDownload
                    // applies it through EventImageList when the download completes.
                    NetData.Instant.DownloadPictureLocalCache(url, RouletteItems[i].Download_Img, key);
                    if (RouletteItems[i].Download_Img != null)
                        RouletteItems[i].Texture_Img.mainTexture = RouletteItems[i].Download_Img.Texture;
                    RouletteItems[i].Amount.text = Localization.Get(eventlist.Event_Name + 1000 + "");

                    GameObject specialRewardTouch = GameObject.Instantiate(SpecialReward) as GameObject;
                    specialRewardTouch.transform.parent = RouletteItems[i].SpecialTrn;
                    specialRewardTouch.transform.localPosition = Vector3.zero;
                    specialRewardTouch.transform.localScale = Vector3.one;
                    specialRewardTouch.transform.FindChild("title").GetComponent<UILabel>().text = String.Format(Localization.Get("22050039"), Localization.Get(eventlist.Event_Name.ToString()));//#N  Rewards
                    specialRewardTouch.SetActive(true);
                    // The panel lists the hidden rewards of the whole list, not of this slot
                    // alone.
                    Setting_SpecialGrid(specialRewardTouch.transform.FindChild("SpecialGrid").GetComponent<UIGrid>(), Data);

                    // Beyond three items the background widens 65 per item plus 20: five items
                    // give a width of 345.
                    if(specialRewardTouch.transform.FindChild("SpecialGrid").childCount > 3)
                    {
                        specialRewardTouch.transform.FindChild("BG").GetComponent<UISprite>().width =
                            65 * specialRewardTouch.transform.FindChild("SpecialGrid").childCount + 20;
                    }
                    // first alpha off
                    RouletteItems[i].SpecialTrn.GetComponent<UIPanel>().alpha = 0f;

                    break;
            }

            // The slot object is renamed to its server item index.
            RouletteItems[i].TopTrans.name = Data.index[i].ToString();
            RouletteItems[i].isRare.gameObject.SetActive((Data.isRare[i] > 0) ? true : false);
       
            // These values let NET_RS_ROULETTE map returned item indices to slot positions and let
            // Roulette_Done check the reward type.
            RouletteItems[i].orderNum = i; //Store array index num
            RouletteItems[i].gachaindex = Data.index[i];
            RouletteItems[i].Reward_Type = (RewardType)Data.types[i];
            RouletteItems[i].Reward_Value = Data.values[i];
            RouletteItems[i].Param1 = Data.param1[i];
            RouletteItems[i].Param2 = Data.param2[i];
        }

        // Stores the price of one spin; the spin clicks compare trophies against it.
        RouletteCost = Data.price;
        MySilverTrophy.text = String.Format(Localization.Get("22050023"), NetData.Instant.AccountProfile.money.SilverTrophy);   //I have N silver trophies
        RoulettePriceOnce.text = String.Format(Localization.Get("22050024"), Data.price);     // Single revolution N Silver Trophy
        // The multiple-spin price is the single price times ROULETTE_MULTIPLE: a price of 30 is
        // shown as 150.
        RoulettePriceMultiple.text = String.Format(Localization.Get("22050025"), Data.price*ROULETTE_MULTIPLE);//N times revolution N silver trophy
        // The remaining-time label is shown only if NET_RS_EVENT_LIST has already set a positive
        // time when this list is applied.
        EventRemainTime.gameObject.SetActive((rouletteRemainTime > 0));    // Display remain time if excited
    }

    /// <summary>
    /// Fills a special-reward panel's grid with the list's hidden rewards, one item per hidden
    /// index, using the same type-to-icon rules as the wheel slots.
    /// </summary>
    private void Setting_SpecialGrid(UIGrid Grid, rs_roulette_list Data)
    {
        NGUITools.DestroyChildren(Grid.transform);
        for (int i = 0; i < Data.indexHidden.Count; i++)
        {
            GameObject Item = GameObject.Instantiate(SpecialRewardItem) as GameObject;
            Item.transform.parent = Grid.transform;
            Item.name = Data.indexHidden[i].ToString();
            Item.transform.localScale = Vector3.one;

            // Only cue and character items show the texture child; every other type shows the
            // sprite child.
            Item.transform.FindChild("material").gameObject.SetActive(!(Data.typesHidden[i] == (int)RewardType.CUE || Data.typesHidden[i] == (int)RewardType.CHARACTER));
            Item.transform.FindChild("texture").gameObject.SetActive((Data.typesHidden[i] == (int)RewardType.CUE || Data.typesHidden[i] == (int)RewardType.CHARACTER));
            
            UISprite ItemSprite = Item.transform.FindChild("material").GetComponent<UISprite>();
            UITexture ItemTexture = Item.transform.FindChild("texture").GetComponent<UITexture>();
            UILabel ItemLabel = Item.transform.FindChild("amount").GetComponent<UILabel>();

            switch(Data.typesHidden[i])
            {
                case (int)RewardType.GOLD:
                    ItemSprite.spriteName = "gold";
                    ItemLabel.text = string.Format(Localization.Get("22050008"), Data.param1Hidden[i]);
                    break;
                case (int)RewardType.CASH:
                    ItemSprite.spriteName = "rubi";
                    ItemLabel.text = string.Format(Localization.Get("22050008"), Data.param1Hidden[i]);
                    break;
                case (int)RewardType.CRYSTAL:
                    ItemSprite.spriteName = "crystal";
                    ItemLabel.text = string.Format(Localization.Get("22050008"), Data.param1Hidden[i]);
                    break;
                case (int)RewardType.CUE:
                    BS_CUETABLE cue = TableUtil.cueTable(Data.valuesHidden[i]);
                    if (cue == null)
                    {
                        Debug.Log("Setting_ObtainGrid cueTable ERROR!!!");
                        // Destroy removes the item at the end of the frame, so it may still be
                        // counted when the caller checks the grid's childCount.
                        Destroy(Item);
                        continue;
                    }
                    string file = "GUI/UI_Table/UI_CueProfile/" + cue.index + ".png";
                    ItemTexture.mainTexture = ScriptSingleton<AssetFiles>.Instant.LoadAsset(file) as Texture2D;
                    string cueName = Localization.Get(cue.cue_Name.ToString());

                    ItemLabel.text = string.Format(Localization.Get("12300015"), Data.param1Hidden[i], cueName);
                    break;
                case (int)RewardType.MATERIAL:
                    string imageName = TableUtil.materialTable(Data.valuesHidden[i]).Icon_Name;
                    ItemSprite.spriteName = imageName;
                    ItemLabel.text = string.Format(Localization.Get("22050008"), Data.param1Hidden[i]);
                    break;
                case (int)RewardType.CHARACTER:
                    BS_CHAR tableChar = TableUtil.CharTable(Data.valuesHidden[i]);
                    CharacterData character = CharacterModel.CreateLibraryCharacterData(tableChar, Data.param1Hidden[i]);
                    BS_CHAR_EVOLUTION evol = TableUtil.CharEvolutionTable(character);
                    string charFile = "GUI/UI_Table/UI_Char/" + evol.Portrait_Image + ".png";
                    ItemTexture.mainTexture = ScriptSingleton<AssetFiles>.Instant.LoadAsset(charFile) as Texture2D;

                    ItemLabel.text = string.Format(Localization.Get("12300015"), Data.param1Hidden[i], Localization.Get(tableChar.Char_Name.ToString()));
                    break;
            }
            Item.SetActive(true);
        }
        // Lays out the new items.
        Grid.Reposition();
    }
    /*********************************************************************************************/
    private void Setting_MissionPage(rs_mission_list Data)
    {
        // Rebuilds the mission list from a server reply. It creates one row per mission found in
        // the mission table, with progress gauge, reward icon and receive button, then lays out
        // the grid and scrolls it back to the top.
        NGUITools.DestroyChildren(MissionGrid.transform);
        // An empty reply leaves the list empty.
        if (Data.index.Count <= 0)
            return;
        for(int i = 0; i < Data.index.Count; i++ )
        {           
            BS_MISSIONINFO mission = TableUtil.MissionInfo(Data.index[i]);
            // Missions not in the table are skipped without a row.
            if (mission == null)
                continue;

            GameObject requestObj = GameObject.Instantiate(MissionTemplate) as GameObject;
            requestObj.transform.parent = MissionGrid.transform;
            requestObj.transform.localScale = Vector3.one;
            // The row name has the form isTaken_order_index, e.g. "0_3_305".
            // OnClick_Mission_RewardRecive reads the third part as the mission id.
            requestObj.name = string.Format("{0}_{1}_{2}", Data.isTaken[i], mission.Mission_Order, Data.index[i]);

            // Per the existing marker, isTaken equal to 1 covers the row as completed.
            requestObj.transform.FindChild("Disable").gameObject.SetActive(Data.isTaken[i] == 1);	// 1:Completed
            requestObj.transform.FindChild("Type").GetComponent<UISprite>().spriteName = mission.Mission_Icon;
            requestObj.transform.FindChild("MissionTitle").GetComponent<UILabel>().text = String.Format(Localization.Get(mission.Mission_Name.ToString()), mission.Mission_Amount);
            requestObj.transform.FindChild("MissionCount").GetComponent<UILabel>().text = String.Format(Localization.Get("22050007"), Data.amount[i], mission.Mission_Amount);

            // Cue (2) and character (7) rewards show a texture; other types show a sprite with the
            // reward value as the amount.
            if(mission.Reward_Type == 2 || mission.Reward_Type == 7)
            {
                requestObj.transform.FindChild("Reward/RewardSprite").gameObject.SetActive(false);
                requestObj.transform.FindChild("Reward/RewardTexture").gameObject.SetActive(true);
            }
            else
            {
                requestObj.transform.FindChild("Reward/RewardAmount").GetComponent<UILabel>().text = String.Format(Localization.Get("22050008"), mission.Reward_Value);
                requestObj.transform.FindChild("Reward/RewardSprite").gameObject.SetActive(true);
                requestObj.transform.FindChild("Reward/RewardTexture").gameObject.SetActive(false);
            }
            // Type 1 picks a currency sprite by Reward_Index; an index not listed keeps the
            // template's sprite.
            switch (mission.Reward_Type)
            {
                case 1:
                    switch (mission.Reward_Index)
                    {
                        case 1:
                            requestObj.transform.FindChild("Reward/RewardSprite").GetComponent<UISprite>().spriteName = "gold";
                            break;
                        case 2:
                            requestObj.transform.FindChild("Reward/RewardSprite").GetComponent<UISprite>().spriteName = "rubi";
                            break;
                        case 3:
                            requestObj.transform.FindChild("Reward/RewardSprite").GetComponent<UISprite>().spriteName = "crystal";
                            break;
                        case 5:
                            requestObj.transform.FindChild("Reward/RewardSprite").GetComponent<UISprite>().spriteName = "silverTrophy";
                            break;
                        case 12:
                            requestObj.transform.FindChild("Reward/RewardSprite").GetComponent<UISprite>().spriteName = "goldTrophy";
                            break;
                    }
                    break;
                case 2:
                    BS_CUETABLE cueTable = TableUtil.cueTable(mission.Reward_Index);
                    if (cueTable == null)
                    {
                        // Rows whose cue or material is not in the table are destroyed and
                        // skipped.
                        Destroy(requestObj);
                        continue;
                    }
                    string file = "GUI/UI_Table/UI_CueProfile/" + cueTable.index + ".png";
                    requestObj.transform.FindChild("Reward/RewardTexture").GetComponent<UITexture>().mainTexture = ScriptSingleton<AssetFiles>.Instant.LoadAsset(file) as Texture2D;
                    string cueName = Localization.Get(cueTable.cue_Name.ToString());

                    requestObj.transform.FindChild("Reward/RewardAmount").GetComponent<UILabel>().text = string.Format(Localization.Get("12300015"), mission.Reward_Value, cueName);
                    break;
                case 6:
                    BS_MATERIAL material = TableUtil.materialTable(mission.Reward_Index);
                    if (material == null)
                    {
                        Destroy(requestObj);
                        continue;
                    }
                    requestObj.transform.FindChild("Reward/RewardSprite").GetComponent<UISprite>().spriteName = material.Icon_Name;
                    break;
                case 7:
                    BS_CHAR tableChar = TableUtil.CharTable(mission.Reward_Index);
                    CharacterData character = CharacterModel.CreateLibraryCharacterData(tableChar, mission.Reward_Value);
                    BS_CHAR_EVOLUTION evol = TableUtil.CharEvolutionTable(character);
                    string charFile = "GUI/UI_Table/UI_Char/" + evol.Portrait_Image + ".png";
                    requestObj.transform.FindChild("Reward/RewardTexture").GetComponent<UITexture>().mainTexture = ScriptSingleton<AssetFiles>.Instant.LoadAsset(charFile) as Texture2D;

                    requestObj.transform.FindChild("Reward/RewardAmount").GetComponent<UILabel>().text = string.Format(Localization.Get("12300015"), mission.Reward_Value, Localization.Get(tableChar.Char_Name.ToString()));
                    break;
            }
            // Progress as a fraction: 3 of 5 done gives a gauge of 0.6.
            requestObj.transform.FindChild("MissionGauge").GetComponent<UISlider>().value = (float)Data.amount[i] / (float)mission.Mission_Amount;
            // The receive button is live only when the goal is reached and the reward is not yet
            // taken; otherwise it is grey with its collider off.
            if (Data.amount[i] >= mission.Mission_Amount && Data.isTaken[i] == 0)
            {
                requestObj.transform.FindChild("ReceiveButton").GetComponent<UISprite>().spriteName = "btn_common_yellow";
                requestObj.transform.FindChild("ReceiveButton/Label").GetComponent<UILabel>().effectColor = new Color32(88, 77, 0, 255);
                requestObj.transform.FindChild("ReceiveButton").GetComponent<BoxCollider2D>().enabled = true;
                requestObj.transform.FindChild("ReceiveButton/glow").gameObject.SetActive(true);
            }
            else
            {
                requestObj.transform.FindChild("ReceiveButton").GetComponent<UISprite>().spriteName = "btn_common_gray";
                requestObj.transform.FindChild("ReceiveButton/Label").GetComponent<UILabel>().effectColor = new Color32(60, 60, 60, 255);
                requestObj.transform.FindChild("ReceiveButton").GetComponent<BoxCollider2D>().enabled = false;
                requestObj.transform.FindChild("ReceiveButton/glow").gameObject.SetActive(false);
            }

            requestObj.gameObject.SetActive(true);
        }
        MissionGrid.Reposition();
        MissionScrollView.ResetPosition();
    }

    /**********************************************************************************************/
    // MainPage open btn
    public void OnClick_ShowEventPagePopup()
    {
		// Opens the popup, then selects the event tab and its first banner through the registered
		// EventPageVP instance.
		ReferenceManager.ShowEventPagePopup();
        UIControllerManager.Instant.EventPageVP.Setting_MainPage(CurrentMainPage.EventPage, 0);
    }
    //Lobby quick icon
    public void OnClick_ShowEventPageLobby()
    {
        // Does the same as OnClick_ShowEventPagePopup and additionally logs a lobby click to both
        // analytics services.
        ReferenceManager.ShowEventPagePopup();
        UIControllerManager.Instant.EventPageVP.Setting_MainPage(CurrentMainPage.EventPage, 0);

        //FLURRY
        FlurryEvent.SendFlurryEvent(LOBBY.Event.EventName, LOBBY.Event.Name.Event.ToString(), "Click");
        //FIREBASE
        ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(
            LOBBY.Event.EventName, LOBBY.Event.Name.Event.ToString(), "Click");
    }

    //Tap menu toggle move
    public void Toggle_TapMenu(UIToggle target)
    {
        // Switches pages when a tab toggle changes. A null target only collapses both banner
        // grids. Otherwise it checks the tutorial and roulette locks, updates _currentPage,
        // prepares the chosen page, records visit days, sends list requests, and shows the
        // matching MainPages entry.
        if (target == null)
        {
            EventGrid.transform.localScale = new Vector3(1, 0, 1);
            PackageGrid.transform.localScale = new Vector3(1, 0, 1);
            return;
        }

        // Toggles also report being switched off; only the toggle turning on is handled.
        if (target.value == false)  // Ignore NONE enable event
            return;

        // Before the tutorial is cleared, the first change is let through and every later one is
        // refused with a toast.
        if(TutorialManager.IsTutorialClear == false)
        {
            if (TutorialPass == true)
                TutorialPass = false;   // first tutorial pass
            else
            {
                PopupManager.Instant.AddToastMsg(null, Localization.Get("22050030"));   //Not available during tutorial
                return;
            }
        }

        // Changing tabs is refused while a spin is waiting for the server or rolling.
        if (_currentRoulette != RouletteState.IDLE && _currentRoulette != RouletteState.NOTSET)
        {
            PopupManager.Instant.AddToastMsg(null, Localization.Get("22050028")); // UnAvailable roulette menu movement
            return;
        }

        // Tabs are told apart by GameObject name, so renaming a tab object in the scene drops it
        // to the default branch.
        switch (target.name)
        {
            case "EventButton": // EventPage
                // Choosing the tab already shown returns before the page refresh at the end of the
                // method.
                if (_currentPage == CurrentMainPage.EventPage)
                    return;
                _currentPage = CurrentMainPage.EventPage;

                // Shows the main picture of the first banner.
                if (EventGrid.GetChild(0).GetComponent<UIButtonX>() != null)
                    Setting_PageFirstBanner(EventGrid.GetChild(0).GetComponent<UIButtonX>());

                EventGrid.GetComponent<TweenScale>().ResetToBeginning();
                EventGrid.GetComponent<TweenScale>().PlayForward();
                PackageGrid.transform.localScale = new Vector3(1, 0, 1);

                // Stores whole days since 1970, rounded to the nearest: 19000.6 days is saved as
                // 19001, before the tab's alarm is refreshed.
                int cuttentTimeEvent = (int)Math.Round((DateTime.Now - new DateTime(1970, 1, 1)).TotalDays);
                PlayerPrefs.SetInt("EventPage_Event", cuttentTimeEvent);

                UIModelManager.EventPagePopupModel.CheckEventPageAlarm(CurrentMainPage.EventPage, TapButtons[0].transform.FindChild("AlarmIcon"));
                break;
            case "PackageButton":   //PackagePage
                if (_currentPage == CurrentMainPage.PackagePage)
                    return;
                _currentPage = CurrentMainPage.PackagePage;

                if (PackageGrid.GetChild(0).GetComponent<UIButtonX>() != null)
                    Setting_PageFirstBanner(PackageGrid.GetChild(0).GetComponent<UIButtonX>());

                EventGrid.transform.localScale = new Vector3(1, 0, 1);
                PackageGrid.GetComponent<TweenScale>().ResetToBeginning();
                PackageGrid.GetComponent<TweenScale>().PlayForward();

                int cuttentTimePackage = (int)Math.Round((DateTime.Now - new DateTime(1970, 1, 1)).TotalDays);
                PlayerPrefs.SetInt("EventPage_Package", cuttentTimePackage);

                UIModelManager.EventPagePopupModel.CheckEventPageAlarm(CurrentMainPage.PackagePage, TapButtons[1].transform.FindChild("AlarmIcon"));
                break;
            case "AttendEventButton": //AttendanEventPage
                if (_currentPage == CurrentMainPage.AttendanceEventPage)
                    return;
                _currentPage = CurrentMainPage.AttendanceEventPage;
                EventGrid.transform.localScale = new Vector3(1, 0, 1);
                PackageGrid.transform.localScale = new Vector3(1, 0, 1);
                break;
            case "AttendanceButton": //AttendancePage
                if (_currentPage == CurrentMainPage.AttendancePage)
                    return;
                _currentPage = CurrentMainPage.AttendancePage;
                EventGrid.transform.localScale = new Vector3(1, 0, 1);
                PackageGrid.transform.localScale = new Vector3(1, 0, 1);

                //FLURRY
                FlurryEvent.SendFlurryEvent(LOBBY.Event.EventName, LOBBY.Event.Name.Event_Attention.ToString(), "Click");
				//FIREBASE
				ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(
					LOBBY.Event.EventName, LOBBY.Event.Name.Event_Attention.ToString(), "Click");
                break;
            case "RouletButton": //RoulettePage
                if (_currentPage == CurrentMainPage.RoulettePage)
                    return;
                _currentPage = CurrentMainPage.RoulettePage;
                EventGrid.transform.localScale = new Vector3(1, 0, 1);
                PackageGrid.transform.localScale = new Vector3(1, 0, 1);
                // The wheel is filled when the roulette list reply reaches NET_RS_ROULETTE_LIST.
                NetworkSession.Instant.On_rq_roulette_list();   // LASTUPDATE 2015-11-05 +SpecialReward

                //FLURRY
                FlurryEvent.SendFlurryEvent(LOBBY.Event.EventName, LOBBY.Event.Name.Event_Roulet.ToString(), "Click");
				//FIREBASE
				ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(
					LOBBY.Event.EventName, LOBBY.Event.Name.Event_Roulet.ToString(), "Click");
                break;
            case "MissionButton": //MissionPage
                if (_currentPage == CurrentMainPage.MissionPage)
                    return;
                _currentPage = CurrentMainPage.MissionPage;
                EventGrid.transform.localScale = new Vector3(1, 0, 1);
                PackageGrid.transform.localScale = new Vector3(1, 0, 1);
                MissionScrollView.ResetPosition();
                // Missions are drawn when the list reply reaches NET_RS_MISSION_LIST.
                NetworkSession.Instant.On_rq_mission_list();

                //FLURRY
                FlurryEvent.SendFlurryEvent(LOBBY.Event.EventName, LOBBY.Event.Name.Event_Mission.ToString(), "Click");
				//FIREBASE
				ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(
					LOBBY.Event.EventName, LOBBY.Event.Name.Event_Mission.ToString(), "Click");

                break;
            default:
                // An unknown tab name leaves no page shown.
                _currentPage = CurrentMainPage.NONE;
                EventGrid.transform.localScale = new Vector3(1, 0, 1);
                PackageGrid.transform.localScale = new Vector3(1, 0, 1);
                break;
        }

        // Runs for every handled tab change to show only the chosen page.
        TapScrollView.ResetPosition();
        for (int i = 0; i < MainPages.Length; i++)
            MainPages[i].gameObject.SetActive((int)_currentPage == i);
    }

    // Event / Package banner click Texture Change
    public void OnClick_BannerButton(UIButtonX target)
    {
        // Shows the clicked banner's main picture on the open page and logs the click. On the
        // package page it also records the package's param1_param2 in PurchaseButton's name for
        // the purchase click.
        NowMainTextureID = (int)target.ID;
        int index = UIModelManager.EventPagePopupModel.ItemList.FindIndex(x => x.mainID == target.ID);
        // Analytics label of the payer flag and the banner's 1-based position in its grid, joined
        // by an underscore.
        string flurry = string.Format("{0}_{1}", NetData.Instant.isPayUser ? LOBBY.Shop.pay : LOBBY.Shop.nopay, target.transform.GetSiblingIndex() + 1);
        switch (_currentPage)
        {
            case CurrentMainPage.EventPage:
                if (EventPageTexture.mainTexture != UIModelManager.EventPagePopupModel.ItemList[index].mainTexture.Texture)
                    EventPageTexture.mainTexture = UIModelManager.EventPagePopupModel.ItemList[index].mainTexture.Texture;
                //FLURRY
                FlurryEvent.SendFlurryEvent(LOBBY.Event.EventName, LOBBY.Event.Name.Event_Event.ToString(), flurry);
				//FIREBASE
				ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(
					LOBBY.Event.EventName, LOBBY.Event.Name.Event_Event.ToString(), flurry);
                break;
            case CurrentMainPage.PackagePage:
                if (PackagePageTexture.mainTexture != UIModelManager.EventPagePopupModel.ItemList[index].mainTexture.Texture)
                    PackagePageTexture.mainTexture = UIModelManager.EventPagePopupModel.ItemList[index].mainTexture.Texture;
                // Stores the package id and price for OnClick_PackagePurchase to parse.
                PurchaseButton.name = string.Format("{0}_{1}", UIModelManager.EventPagePopupModel.ItemList[index].param1, UIModelManager.EventPagePopupModel.ItemList[index].param2);
                //FLURRY //POPUP OPEN
                FlurryEvent.SendFlurryEvent(LOBBY.Event.EventName, LOBBY.Event.Name.Event_Package.ToString(), (target.transform.GetSiblingIndex() + 1).ToString());
				//FIREBASE
				ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(
					LOBBY.Event.EventName, LOBBY.Event.Name.Event_Package.ToString(), (target.transform.GetSiblingIndex() + 1).ToString());
                break;
        }

    }
    /// <summary>
    /// Same picture and purchase-name update as OnClick_BannerButton, without analytics.
    /// Toggle_TapMenu uses it for the first banner of a newly opened tab.
    /// </summary>
    private void Setting_PageFirstBanner(UIButtonX target)
    {
        NowMainTextureID = (int)target.ID;
        int index = UIModelManager.EventPagePopupModel.ItemList.FindIndex(x => x.mainID == target.ID);
        if (_currentPage == CurrentMainPage.EventPage)
        {
            if (EventPageTexture.mainTexture != UIModelManager.EventPagePopupModel.ItemList[index].mainTexture.Texture)
                EventPageTexture.mainTexture = UIModelManager.EventPagePopupModel.ItemList[index].mainTexture.Texture;
			return;
        }

        if (_currentPage == CurrentMainPage.PackagePage)
        {
            if (PackagePageTexture.mainTexture != UIModelManager.EventPagePopupModel.ItemList[index].mainTexture.Texture)
                PackagePageTexture.mainTexture = UIModelManager.EventPagePopupModel.ItemList[index].mainTexture.Texture;
            PurchaseButton.name = string.Format("{0}_{1}", UIModelManager.EventPagePopupModel.ItemList[index].param1, UIModelManager.EventPagePopupModel.ItemList[index].param2);
            return;
        }
    }

    // ROULETTE ACTIVE
    public void OnClick_Roulette_Once()
    {
        // Requests a single spin. It refuses while a spin is running, while a reply is awaited,
        // before a price is known, or when trophies are below the price.
        if (_currentRoulette != RouletteState.IDLE && _currentRoulette != RouletteState.NOTSET && IsActive == true)
        {
            PopupManager.Instant.AddToastMsg(null, Localization.Get("22050027")); //ROULLET DUPLICATION RUN
            return;
        }
        // Catches the network-wait states even while the popup is inactive, where the first check
        // does not apply.
        if (_currentRoulette == RouletteState.NETWORK_WAIT_ONCE || _currentRoulette == RouletteState.NETWORK_WAIT_MULTIPLE)
        {
            PopupManager.Instant.AddToastMsg(null, Localization.Get("22050028")); // UnAvailable roulette menu movement
            return;
        }
        if (RouletteCost == 0)
        {
            PopupManager.Instant.AddToastMsg(null, Localization.Get("22050028")); // UnAvailable roulette menu movement
            return;
        }
        if (NetData.Instant.AccountProfile.money.SilverTrophy < RouletteCost)
        {
            PopupManager.Instant.AddToastMsg(null, Localization.Get("22000161"));   //Silver trophies shortage
            return;
        }

        // OnClick_NOTBLOCK
        for (int i = 0; i < TapButtons.Length; i++)
            TapButtons[i].GetComponent<BoxCollider2D>().enabled = false;
        // Input stays blocked until Roulette_Done, a failed reply in NET_RS_ROULETTE, or the
        // timeout in UnityUpdate lifts it.
        PopupManager.Instant.InputBlocked = true;
        ROLL_SPEED = 1f;
        elapsedTime = 0;
        // elapsedTime was zeroed just before, so UnityUpdate measures the network wait from here.
        _currentRoulette = RouletteState.NETWORK_WAIT_ONCE;
        NetworkSession.Instant.On_rq_roulette(1);

        //FLURRY
        FlurryEvent.SendFlurryEvent(LOBBY.Event.EventName, LOBBY.Event.Name.Event_Roulet_Run.ToString(), "1");
		//FIREBASE
		ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(
			LOBBY.Event.EventName, LOBBY.Event.Name.Event_Roulet_Run.ToString(), "1");
    }
    /// <summary>
    /// Requests a multiple spin under the same checks as the single spin, but priced at
    /// RouletteCost times ROULETTE_MULTIPLE and animated at triple speed.
    /// </summary>
    public void OnClick_Roulette_Multiple()
    {
        if (_currentRoulette != RouletteState.IDLE && _currentRoulette != RouletteState.NOTSET && IsActive == true)
        {
            PopupManager.Instant.AddToastMsg(null, Localization.Get("22050027")); //ROULLET DUPLICATION RUN
            return;
        }
        if (_currentRoulette == RouletteState.NETWORK_WAIT_ONCE || _currentRoulette == RouletteState.NETWORK_WAIT_MULTIPLE)
        {
            PopupManager.Instant.AddToastMsg(null, Localization.Get("22050028")); // UnAvailable roulette menu movement
            return;
        }
        if (RouletteCost <= 0)
        {
            PopupManager.Instant.AddToastMsg(null, Localization.Get("22050028")); // UnAvailable roulette menu movement
            return;
        }
        // With a price of 30, at least 150 silver trophies are needed.
        if (NetData.Instant.AccountProfile.money.SilverTrophy < (RouletteCost * ROULETTE_MULTIPLE))
        {
            PopupManager.Instant.AddToastMsg(null, Localization.Get("22000161"));   //Silver trophies shortage
            return;
        }
        // OnClick_NOTBLOCK
        for (int i = 0; i < TapButtons.Length; i++)
            TapButtons[i].GetComponent<BoxCollider2D>().enabled = false;
        PopupManager.Instant.InputBlocked = true;
        // A speed of 3 divides every step interval by three.
        ROLL_SPEED = 3f;
        elapsedTime = 0;
        _currentRoulette = RouletteState.NETWORK_WAIT_MULTIPLE;
        NetworkSession.Instant.On_rq_roulette(2);

        //FLURRY
        FlurryEvent.SendFlurryEvent(LOBBY.Event.EventName, LOBBY.Event.Name.Event_Roulet_Run.ToString(), "5");
		//FIREBASE
		ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(
			LOBBY.Event.EventName, LOBBY.Event.Name.Event_Roulet_Run.ToString(), "5");
    }
    /// <summary>
    /// Buys a make-up attendance. Today's normal reward must be received first and make-ups must
    /// remain; after the money check a confirmation popup sends the request only if the player
    /// confirms.
    /// </summary>
    public void OnClick_AddAttendance()
    {
        if (!UIModelManager.AttendanceDataModel.isReciveNormalReward())
        {
            PopupManager.Instant.AddToastMsg(null, Localization.Get("22050022"));
            return;  // remain recive attendance event
        }   

        if (UIModelManager.AttendanceDataModel.CountAddAttendance() > 0)    // Can make-up attendance
        {

            ShopProductsData item = ScriptSingleton<ShopProducts>.Instant.GetData(110001);
            // Returns without a request when there isn't enough money for the shop entry.
            if (GeneralUtils.IsNotEnoughMoney(item.data)) // shortage gem
                return;
            PopupMenu.Instant.OpenPurchaseConfirmPopup(string.Format(Localization.Get("22000359"), item.data.shop_PaymentCost), Localization.Get("22000208"), false,
            delegate
            {
                NetworkSession.Instant.On_rq_additional_attendance();
            });

            //FLURRY
            FlurryEvent.SendFlurryEvent(LOBBY.Event.EventName, LOBBY.Event.Name.Event_Attention_Add.ToString(), "Click");
			//FIREBASE
			ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(
				LOBBY.Event.EventName, LOBBY.Event.Name.Event_Attention_Add.ToString(), "Click");
        }
        else    // remain make-up attendance
        {
            PopupManager.Instant.AddToastMsg(null, Localization.Get("22000360"));
        }
    }

    /// <summary>
    /// Registers today's daily attendance using the current ODD or EVEN type; nothing is sent while
    /// the type is NONE.
    /// </summary>
    public void OnClick_Attendace_RewardRecive()
    {
        if (UIModelManager.AttendanceDataModel.currAttendType == AttendanceModel.AttendanceType.NONE)
            return;
        NetworkSession.Instant.On_rq_register_attendance((int)UIModelManager.AttendanceDataModel.currAttendType);
    }
    /// <summary>
    /// Claims an attendance-event day whose row button carries its Attendance_Type as ID.
    /// </summary>
    public void OnClick_AttendEvent_RewardRecive(UIButtonX target)
    {
        if (UIModelManager.AttendanceDataModel.currAttendEventType == AttendanceModel.AttedanceEventType.NONE)
            return;

        int ID = (int)target.ID; // ex) ODD 1,2,3 / EVEN 201,202
        // The loading screen is hidden in NET_RS_REGISTER_ATTENDANCE, but only while this popup is
        // active.
        PopupManager.Instant.AddLoadingScreen(true);

        NetworkSession.Instant.On_rq_register_attendance(ID + 2);   // EVENT (ODD 3,4,5 / EVEN 203,204)
    }
    /*************************************************/
    public void OnClick_AccumulateAttend(Transform Target)
    {
        // Opens the reward detail popup for a daily attendance day showing the present icon and a
        // visible row.
        if (Target.FindChild("Parent/RewardType").GetComponent<UISprite>().spriteName != "loginbonus_icon_present")
            return;
        if (Target.FindChild("Parent").gameObject.activeSelf == false)
            return;

        // The day is the row's position plus one, matching how Setting_AttendancePage maps child i
        // to day i+1.
        int day = Target.GetSiblingIndex() + 1;
        List<BS_ATTENDANCE> data = new List<BS_ATTENDANCE>();
        // The popup lists the day's base reward followed by any bonus entries for the same day.
        data.Add(UIModelManager.AttendanceDataModel.AttendanceData[day]);

        for (int i = 0; i < UIModelManager.AttendanceDataModel.AttendanceBonus.Count; i++)
        {
            if (UIModelManager.AttendanceDataModel.AttendanceBonus[i].Attendance_Day == day)
                data.Add(UIModelManager.AttendanceDataModel.AttendanceBonus[i]);
        }
        if (data.Count == 0)
            return;

        ReferenceManager.ShowEventObtainPopup();
        UIControllerManager.Instant.EventObtainVP.Setting_ObtainGrid(data, day);
    }

    // LASTUPDATE 2015-10-29 adding exist event icon
    public void OnClick_AccumulateAttendEvent(UIButtonX target)
    {
        // Collects every attendance-event table entry for a giftbox row and opens the reward
        // detail popup. For ID 3 it gathers type 3 entries with the giftbox icon plus all type 203
        // entries. Rows without a giftbox carry ID 0 and are ignored.
        int day = (int)target.ID;
        if (day == 0)
            return;

        AttendanceModel data = UIModelManager.AttendanceDataModel;
        List<BS_ATTENDANCE> popupList = new List<BS_ATTENDANCE>();

        switch (data.currAttendEventType)
        {
            case AttendanceModel.AttedanceEventType.ATTEND_EVENT:
                for (int i = 0; i < Document.Instant.Table.GetDataCount<BS_ATTENDANCE_EVENT>(); i++)
                {
                    BS_ATTENDANCE_EVENT tableData = Document.Instant.Table.GetData<BS_ATTENDANCE_EVENT>(i);
                    if (tableData == null)
                        continue;

                    if (tableData.Attendance_Type == day && tableData.Icon_File == "giftbox")
                        popupList.Add(tableData);
                    if (tableData.Attendance_Type == day + 200)
                        popupList.Add(tableData);
                }
                break;
            case AttendanceModel.AttedanceEventType.ATTEND_DIVIDE_EVENT:
                for (int i = 0; i < Document.Instant.Table.GetDataCount<BS_ATTENDANCE_EVENT>(); i++)
                {
                    BS_ATTENDANCE_EVENT tableData = Document.Instant.Table.GetData<BS_ATTENDANCE_EVENT>(i);
                    if (tableData == null)
                        continue;

                    if (tableData.Attendance_Type == day && tableData.Icon_File == "giftbox")
                        popupList.Add(tableData);
                    if (tableData.Attendance_Type == day + 200)
                        popupList.Add(tableData);
                }
                break;
        }

        if (popupList.Count > 0)
        {
            ReferenceManager.ShowEventObtainPopup();
            // The popup's day comes from the first entry collected.
            UIControllerManager.Instant.EventObtainVP.Setting_ObtainGrid(popupList, (int)popupList[0].Attendance_Day);
        }
    }
	/*************************************************/
	public void OnClick_Mission_RewardRecive(Transform target)  // LASTUPDATE 2015-11-16 Complete check added
	{
        // Reads the mission id from the third part of the name: "0_3_305" gives 305.
        string[]   nameParse   = target.name.Split('_');    //  iscomplete_order_id
        int        missionID   = int.Parse(nameParse[2]);
		// The collider is turned off so the reward can't be requested twice; Setting_MissionPage
		// rebuilds the row when the list is refreshed.
		target.GetComponent<BoxCollider2D> ().enabled = false;    // reward button network locker
		NetworkSession.Instant.On_rq_mission_reward(missionID);
	}
    /*************************************************/
    public void OnClick_PackagePurchase(Transform target)
    {
        // TryParse leaves a value at 0 when its part is not a number.
        int id = 0;
        int cash = 0;
        int.TryParse(target.name.Split('_')[0], out id);
        int.TryParse(target.name.Split('_')[1], out cash);
        NetworkSession.Instant.On_rq_purchase_item(id, cash);   // purchase package
    }

    public void OnClick_GetTrophyInfoButton()
    {
        GetTrophyInfo.ResetToBeginning();
        GetTrophyInfo.PlayForward();
    }
    /// <summary>
    /// Replays the special-reward panel's fade from its start.
    /// </summary>
    public void OnClick_SpecialReward(Transform target)
    {
        target.GetComponent<TweenAlpha>().ResetToBeginning();
        target.GetComponent<TweenAlpha>().PlayForward();
    }

    /*************************************************/
    // Roullete Active
    private void Roulette_Active(float time)
    {
        // Advances the glow one slot whenever the interval of the current phase has passed. Fast
        // steps are used first, then middle, then slow, because a longer interval can't be reached
        // while a shorter phase still has steps. When all steps are used, Roulette_Done is called.
        elapsedTime += time;
        // Reward speed seperated
        if (HighSpdRoll > 0 && elapsedTime >= (HIGH_SPD / ROLL_SPEED))
        {
            RouletteItems[arrayIdx].RoulletteGlow.value = true;
            JukeBox.Instant.Play("HILO_ROLLINGABLL", false);
            HighSpdRoll--;
            TOTAL_ROLL--;
            // The last step does not advance, so arrayIdx stays on the slot that lit last;
            // otherwise it wraps from the last slot back to 0.
            if (TOTAL_ROLL != 0)
            {
                if (arrayIdx + 1 > RouletteItems.Count - 1)
                    arrayIdx = 0;
                else
                    arrayIdx++;             
            }
            elapsedTime = 0;
        }
        else if (MidSpdRoll > 0 && elapsedTime >= (MID_SPD / ROLL_SPEED))
        {
            RouletteItems[arrayIdx].RoulletteGlow.value = true;
            JukeBox.Instant.Play("HILO_ROLLINGABLL", false);
            MidSpdRoll--;
            TOTAL_ROLL--;
            if (TOTAL_ROLL != 0)
            {
                if (arrayIdx + 1 > RouletteItems.Count - 1)
                    arrayIdx = 0;
                else
                    arrayIdx++;
            }
            elapsedTime = 0;
        }
        else if (LowSpdRoll > 0 && elapsedTime >= (LOW_SPD / ROLL_SPEED))
        {
            RouletteItems[arrayIdx].RoulletteGlow.value = true;
            JukeBox.Instant.Play("HILO_ROLLINGABLL", false);
            LowSpdRoll--;
            TOTAL_ROLL--;
            if (TOTAL_ROLL != 0)
            {
                if (arrayIdx + 1 > RouletteItems.Count - 1)
                    arrayIdx = 0;
                else
                    arrayIdx++;
            }
            elapsedTime = 0;
        }
        else if (TOTAL_ROLL == 0)
            Roulette_Done();
    }
    // Roulette Target Order
    private void Roulette_SetTarget()
    {
        // Takes the next target from the queue and draws a fresh step count for each phase. With
        // an empty queue the previous target and counts are kept.
        if (RouletteTargets.Count != 0)
        {
            TARGET_IDX = RouletteTargets[0];
            RouletteTargets.RemoveAt(0);
            // TOTAL_ROLL therefore falls between 15 and 29 steps.
            HighSpdRoll = 10 + UnityEngine.Random.Range(0, 8); // 10~17
            MidSpdRoll = UnityEngine.Random.Range(4, 10); // 4~9
            LowSpdRoll = UnityEngine.Random.Range(1, 4); // 1~3
            // The start slot is chosen so that TOTAL_ROLL steps over ten slots end on the target.
            // For target 3 and 25 steps, (3 + 10 - 5 + 1) % 10 gives start 9, and 24 advances from
            // 9 reach (9 + 24) % 10 = 3.
            TOTAL_ROLL = HighSpdRoll + MidSpdRoll + LowSpdRoll;
            //LASTUPDATE 2015-03-13 FIX ARRAY OUTSIDE
            arrayIdx = (TARGET_IDX + (10 - TOTAL_ROLL % 10 + 1)) % 10;
        }
    }

    /// <summary>
    /// Clears combo counts and marks, won marks and glow on every slot. NET_RS_ROULETTE calls it
    /// before each spin, so marks build up only within one spin.
    /// </summary>
    private void Roulette_Reset()
    {
        elapsedTime = 0;
        for (int i = 0; i < RouletteItems.Count; i++)
        {
            RouletteItems[i].ComboNum = 0;
            RouletteItems[i].ComboTrn.gameObject.SetActive(false);
            RouletteItems[i].isGet.gameObject.SetActive(false);
            RouletteItems[i].RoulletteGlow.value = false;
        }
    }

    /// <summary>
    /// Ends a roll. A single spin marks the won slot, lifts the input block and opens the reward
    /// popup. A multiple spin marks the slot, updates its combo count, and either queues the next
    /// roll behind a WAITNEXT pause or, after the last roll, finishes the same way. Other states
    /// fall back to IDLE and lift the block.
    /// </summary>
    private void Roulette_Done()
    {
        switch (_currentRoulette)
        {
            case RouletteState.ROLLING_ONCE:
                _currentRoulette = RouletteState.DONE;
                RouletteItems[arrayIdx].isGet.gameObject.SetActive(true);
                // optionCanBeNone is raised only around the assignment so the slot's glow toggle
                // can be switched off, then restored.
                RouletteItems[arrayIdx].RoulletteGlow.optionCanBeNone = true;
                RouletteItems[arrayIdx].RoulletteGlow.value = false;
                RouletteItems[arrayIdx].RoulletteGlow.optionCanBeNone = false;

                if (RouletteItems[arrayIdx].Reward_Type == RewardType.SPECIAL)
                    JukeBox.Instant.Play("ROULETTE_SPECIAL_ITEM", false);

                PopupManager.Instant.InputBlocked = false;
                for (int i = 0; i < TapButtons.Length; i++)
                    TapButtons[i].GetComponent<BoxCollider2D>().enabled = true;
                _currentRoulette = RouletteState.IDLE;
                ReferenceManager.ShowEventObtainPopup();
                UIControllerManager.Instant.EventObtainVP.Setting_ObtainGrid(s_rs_roulette, rouletteEventNameTemp);
                break;
            case RouletteState.ROLLING_MULTIPLE:
                _currentRoulette = RouletteState.DONE;
                // Won marks are not cleared between rolls, so after a multiple spin every slot
                // landed on stays marked.
                RouletteItems[arrayIdx].isGet.gameObject.SetActive(true);
                // The combo counter shows only from the second hit on: a slot hit twice shows
                // "InGame_Combo_2".
                RouletteItems[arrayIdx].ComboNum++;
                if (RouletteItems[arrayIdx].ComboNum >= 2)
                {
                    if (RouletteItems[arrayIdx].ComboTrn.gameObject.activeSelf == false)
                        RouletteItems[arrayIdx].ComboTrn.gameObject.SetActive(true);
                    RouletteItems[arrayIdx].ComboImg.spriteName = COMBO_STRING + RouletteItems[arrayIdx].ComboNum.ToString();
                }
                if (RouletteItems[arrayIdx].Reward_Type == RewardType.SPECIAL)
                    JukeBox.Instant.Play("ROULETTE_SPECIAL_ITEM", false);
                // ROLL_TIME starts at ROULETTE_MULTIPLE; the first target is set in
                // NET_RS_ROULETTE and each later roll takes its target here, so five rolls use
                // five targets.
                ROLL_TIME--;
                if (ROLL_TIME <= 0)
                {
                    RouletteItems[arrayIdx].RoulletteGlow.optionCanBeNone = true;
                    RouletteItems[arrayIdx].RoulletteGlow.value = false;
                    RouletteItems[arrayIdx].RoulletteGlow.optionCanBeNone = false;
                    PopupManager.Instant.InputBlocked = false;
                    for (int i = 0; i < TapButtons.Length; i++)
                        TapButtons[i].GetComponent<BoxCollider2D>().enabled = true;
                    _currentRoulette = RouletteState.IDLE;
                    ReferenceManager.ShowEventObtainPopup();
                    UIControllerManager.Instant.EventObtainVP.Setting_ObtainGrid(s_rs_roulette, rouletteEventNameTemp);
                }
                else
                {
                    Roulette_SetTarget();
                    _currentRoulette = RouletteState.WAITNEXT;  // RouletteActive enter
                }

                break;
            default:
                _currentRoulette = RouletteState.IDLE;  //  LASTUPDATE
                PopupManager.Instant.InputBlocked = false;
                break;
        }
    }

    /*************************************************/
    // Image received after update.
    public void FinishedDownload(int id)
    {
        // Applies a finished picture download, and is ignored while the popup is inactive. The id
        // is matched in order: the main picture of the chosen banner (NowMainTextureID) goes to
        // the open event or package page, then a banner picture is reattached through its
        // bannerTrans, then a special-reward picture goes to the slot recorded in EventImageList.
        if (IsActive == false)
            return;

        //LOGO INFO CHECK.
        if (id == NowMainTextureID && UIModelManager.EventPagePopupModel.ItemList.Exists(x => x.mainID == id))
        {
            // The main picture of a chosen banner reaches the page only while its event or package
            // tab is open; other pages just log the id.
            int index = UIModelManager.EventPagePopupModel.ItemList.FindIndex(x => x.mainID == id);
            if (_currentPage == CurrentMainPage.EventPage)
                EventPageTexture.mainTexture = UIModelManager.EventPagePopupModel.ItemList[index].mainTexture.Texture;
            else if (_currentPage == CurrentMainPage.PackagePage)
                PackagePageTexture.mainTexture = UIModelManager.EventPagePopupModel.ItemList[index].mainTexture.Texture;
            else
                Debug.Log("FinishedDownload ERROR : " + id);
            return;
        }

        // Banner Texture download finish.
        if (UIModelManager.EventPagePopupModel.ItemList.Exists(x => x.bannerID == id))
        {
            int index = UIModelManager.EventPagePopupModel.ItemList.FindIndex(x => x.bannerID == id);
            if (UIModelManager.EventPagePopupModel.ItemList[index].bannerTrans != null)
            {
                UIModelManager.EventPagePopupModel.ItemList[index].bannerTrans.GetComponent<UITexture>().mainTexture = UIModelManager.EventPagePopupModel.ItemList[index].BannerTexture.Texture;
            }
            return;
        }

        // Roullete item image download finish
        if (EventImageList.ContainsKey(id))
        {
            // Uses the slot recorded when Setting_Roulette registered the key.
            int index = EventImageList[id];
            RouletteItems[index].Texture_Img.mainTexture = RouletteItems[index].Download_Img.Texture;
        }
    }

    //for multiple attendance list
    public void NET_RS_REGISTER_ATTENDANCE(rs_register_attendance Protocol)
    {
        // Handles an attendance registration reply while the popup is active. A daily registration
        // opens the reward popup for the counted day; an event registration shows a toast. Both
        // re-request the attendance check so NET_RS_CHECK_ATTENDANCE redraws the pages.
        if (IsActive == false)
            return;

        PopupManager.Instant.HideLoadingScreen();
        
        switch (Protocol.result)
        {
            case (int)protocol.result_type.RESULT_SUCCESS: break;
            case (int)protocol.result_type.RESULT_NO_TODAY_ATTENDANCE:
                PopupManager.Instant.AddToastMsg(null, Localization.Get("22000555"));
                return;
        }

        switch (Protocol.type)
        {
            case (int)protocol.attendance_type.TYPE_ODD_DAYLY_ATTENDANCE:
            case (int)protocol.attendance_type.TYPE_EVEN_DAYLY_ATTENDANCE:                  //Daily attendance
                // The reply's count is the attendance day reached; its base reward and any
                // same-day bonuses make up the popup.
                int Days = Protocol.count;
                List<BS_ATTENDANCE> popupList = new List<BS_ATTENDANCE>();
                popupList.Add(UIModelManager.AttendanceDataModel.AttendanceData[Days]);
                for (int i = 0; i < UIModelManager.AttendanceDataModel.AttendanceBonus.Count; i++)
                {
                    if (UIModelManager.AttendanceDataModel.AttendanceBonus[i].Attendance_Day == Days)
                        popupList.Add(UIModelManager.AttendanceDataModel.AttendanceBonus[i]);
                }

                if (popupList.Count == 0)
                    return;

                // Requests fresh attendance data before opening the popup.
                NetworkSession.Instant.On_rq_check_attendance();
                ReferenceManager.ShowEventObtainPopup();
                UIControllerManager.Instant.EventObtainVP.Setting_ObtainGrid(popupList, EventObtainPopupVP.PopupType.NORMAL);
                break;
            case (int)protocol.attendance_type.TYPE_EVEN_DAYLY_ATTENDANCE_EVENT:          // ATTEND_EVENT - EVENT popup
                PopupManager.Instant.AddToastMsg(null, Localization.Get("22050044"));   //Reward received
                NetworkSession.Instant.On_rq_check_attendance();
                break;
            default:
                // Event day types are recognized by range, from the DAY01 code to the DAY99 code.
                if(Protocol.type >= (int)protocol.attendance_type.TYPE_ATTENDANCE_EVENT_DAY01 && 
                    Protocol.type <= (int)protocol.attendance_type.TYPE_ATTENDANCE_EVENT_DAY99)
                {
                    PopupManager.Instant.AddToastMsg(null, Localization.Get("22050044"));   //Reward received
                    NetworkSession.Instant.On_rq_check_attendance();
                }
                break;
        }
    }

    /// <summary>
    /// Redraws both attendance pages from the refreshed model and updates the attendance,
    /// attendance-event and roulette alarms.
    /// </summary>
    public void NET_RS_CHECK_ATTENDANCE(rs_check_attendance Protocol)
    {
        Setting_AttendancePage(); //Internal Data Refresh / object is pop-up
		Setting_AttendaceEventPage();  //Internal Data Refresh / object is pop-up

		UIModelManager.EventPagePopupModel.CheckEventPageAlarm(CurrentMainPage.AttendanceEventPage, TapButtons[2].transform.FindChild("AlarmIcon"));
        UIModelManager.EventPagePopupModel.CheckEventPageAlarm(CurrentMainPage.AttendancePage, TapButtons[3].transform.FindChild("AlarmIcon"));
        UIModelManager.EventPagePopupModel.CheckEventPageAlarm(CurrentMainPage.RoulettePage, TapButtons[4].transform.FindChild("AlarmIcon"));
    }
    /// <summary>
    /// Draws the mission list, then refreshes the mission and roulette alarms.
    /// </summary>
    public void NET_RS_MISSION_LIST(rs_mission_list Protocol)
    {
        Setting_MissionPage(Protocol);  // Mission List draw
        UIModelManager.EventPagePopupModel.CheckEventPageAlarm(CurrentMainPage.MissionPage, TapButtons[5].transform.FindChild("AlarmIcon"));
        UIModelManager.EventPagePopupModel.CheckEventPageAlarm(CurrentMainPage.RoulettePage, TapButtons[4].transform.FindChild("AlarmIcon"));
    }
    /// <summary>
    /// Handles a mission reward reply. Any result other than the three listed errors re-requests
    /// the mission list, which redraws the rows, then shows the reward popup and logs the mission
    /// id to both analytics services.
    /// </summary>
    public void NET_RS_MISSION_REWARD(rs_mission_reward Protocol)
    {
        switch (Protocol.result)    // 0 : SUCCESS / 1 : ERROR_DB / 2 : ERROR_NO_REQUEST/ 3 : ERROR_NO_COMPLETE
        {
            case 0: break;
            case 1:
                PopupManager.Instant.AddToastMsg(null, Localization.Get("22050031"));//Unable to reward
                return;
            case 2:
                PopupManager.Instant.AddToastMsg(null, Localization.Get("22050032"));//Invalid rewards
                return;
            case 3:
                PopupManager.Instant.AddToastMsg(null, Localization.Get("22050033"));//Unexecuted mission
                return;
        }
        

        NetworkSession.Instant.On_rq_mission_list(); //LASTUPDATE 2015-11-12
        ReferenceManager.ShowEventObtainPopup();
        UIControllerManager.Instant.EventObtainVP.Setting_ObtainGrid(TableUtil.MissionInfo(Protocol.index));

        //FLURRY
        FlurryEvent.SendFlurryEvent(LOBBY.Event.EventName, LOBBY.Event.Name.Event_Mission.ToString(), TableUtil.MissionInfo(Protocol.index).index.ToString());
		//FIREBASE
		ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(
			LOBBY.Event.EventName, LOBBY.Event.Name.Event_Mission.ToString(), TableUtil.MissionInfo(Protocol.index).index.ToString());
	}

    /// <summary>
    /// Fills the wheel from the list. Only when the roulette tab is open is the first slot holding
    /// a special reward faded in.
    /// </summary>
    public void NET_RS_ROULETTE_LIST(rs_roulette_list Protocol)
    {
        Setting_Roulette(Protocol);
        //LASTUPDATE 2016-05-14 fixing
        if (_currentPage != CurrentMainPage.RoulettePage)
            return;

        for (int i = 0; i < RouletteItems.Count; i++)
        {
            if(RouletteItems[i].Reward_Type == RewardType.SPECIAL)
            {
                RouletteItems[i].SpecialTrn.GetComponent<TweenAlpha>().ResetToBeginning();
                RouletteItems[i].SpecialTrn.GetComponent<TweenAlpha>().PlayForward();
                break;
            }
        }
    }
    public void NET_RS_ROULETTE(rs_roulette Protocol)
    {
        // Any failure undoes the spin click: tab colliders on, input unblocked, state back to
        // IDLE.
        if(Protocol.result != 0)
        {
            for (int i = 0; i < TapButtons.Length; i++)
                TapButtons[i].GetComponent<BoxCollider2D>().enabled = true;
            PopupManager.Instant.InputBlocked = false;
            _currentRoulette = RouletteState.IDLE;
        }

        // Only result 0 continues past this switch; every error returns, most with a toast.
        switch(Protocol.result)
        {
            case 0:
                s_rs_roulette = Protocol;   //save eventGrid
                elapsedTime = 0;
                break;
            default:
                PopupManager.Instant.AddToastMsg(null, Localization.Get("22050031"));//Unable to reward
                return;
            case 2: //ERROR_TYPE
                return;
            case 3: //SilverTrophy LACK
                PopupManager.Instant.AddToastMsg(null, Localization.Get("22000161"));   //Silver trophies shortage
                return;
            case 4:
                PopupManager.Instant.AddToastMsg(null, Localization.Get("22050031"));  //Unable to reward
                return;
        }
        MySilverTrophy.text = String.Format(Localization.Get("22050023"), NetData.Instant.AccountProfile.money.SilverTrophy);
        // Maps each won item index to the slot holding it, in reply order. An index matching
        // several slots adds each of them; one matching none adds nothing.
        RouletteTargets.Clear();
        for (int i = 0; i < Protocol.itemIndex.Count; i++)
        {
            for (int j = 0; j < RouletteItems.Count; j++)
            {
                if (RouletteItems[j].gachaindex == Protocol.itemIndex[i])
                {
                    RouletteTargets.Add(RouletteItems[j].orderNum);
                }
            }
        }
        // Clears the previous spin's marks, then loads the first target.
        Roulette_Reset();
        Roulette_SetTarget();

        // Update target
        switch (_currentRoulette)
        {
            // The state chosen here starts the roll in the next UnityUpdate.
            case RouletteState.NETWORK_WAIT_ONCE:
                _currentRoulette = RouletteState.ROLLING_ONCE;
                break;
            case RouletteState.NETWORK_WAIT_MULTIPLE:
                // A multiple spin animates ROULETTE_MULTIPLE rolls.
                ROLL_TIME = ROULETTE_MULTIPLE;
                _currentRoulette = RouletteState.ROLLING_MULTIPLE;
                break;
            default:
                // A reply after the timeout (state NOTSET) shows the rewards in the popup without
                // rolling.
                ReferenceManager.ShowEventObtainPopup();
                UIControllerManager.Instant.EventObtainVP.Setting_ObtainGrid(s_rs_roulette, rouletteEventNameTemp);
                return; ;
        }
        UIModelManager.EventPagePopupModel.CheckEventPageAlarm(CurrentMainPage.RoulettePage, TapButtons[4].transform.FindChild("AlarmIcon"));
    }

    /// <summary>
    /// Labels each tab with its running event's name. For each tab, the event with the lowest
    /// Tab_Order wins, and the roulette event also sets the remaining time and the name passed to
    /// the reward popup. Events missing from the table are skipped.
    /// </summary>
    public void NET_RS_EVENT_LIST(rs_event_list Data)
    {
        BS_EVENT_LIST event_list;
        // Slot t-1 holds the best Tab_Order seen for tab t; starting at int.MaxValue lets the
        // first event of each tab through.
        int[] tabOrders = { int.MaxValue, int.MaxValue, int.MaxValue, int.MaxValue, int.MaxValue }; //TAB1~5 same order checker
        // Remove all eventlabel
        for (int j = 0; j < TapButtons.Length; j++)
            TapButtons[j].transform.FindChild("EventLabel").gameObject.SetActive(false);

        for (int i = 0; i < Data.eventIndex.Count; i++)
        {
            event_list = TableUtil.EventList(Data.eventIndex[i]);
            if (event_list == null)
                continue;

            switch (event_list.Tab)
            {
                case 1: //Event
                    // A strictly larger order is skipped, so an equal order overwrites: orders 3
                    // then 1 end with 1, and 2 then 2 end with the later event.
                    if (tabOrders[0] < event_list.Tab_Order)
                        break;
                    TapButtons[(int)CurrentMainPage.EventPage].transform.FindChild("EventLabel").gameObject.SetActive(true);
                    TapButtons[(int)CurrentMainPage.EventPage].transform.FindChild("EventLabel").GetComponent<UILabel>().text = Localization.Get(event_list.Event_Name.ToString());
                    tabOrders[0] = event_list.Tab_Order;
                    break;
                case 2: //Package
                    if (tabOrders[1] < event_list.Tab_Order)
                        break;
                    TapButtons[(int)CurrentMainPage.PackagePage].transform.FindChild("EventLabel").gameObject.SetActive(true);
                    TapButtons[(int)CurrentMainPage.PackagePage].transform.FindChild("EventLabel").GetComponent<UILabel>().text = Localization.Get(event_list.Event_Name.ToString());
                    tabOrders[1] = event_list.Tab_Order;
                    break;
                case 3: //AttendEvent
                    if (tabOrders[2] < event_list.Tab_Order)
                        break;
                    TapButtons[(int)CurrentMainPage.AttendanceEventPage].transform.FindChild("EventLabel").gameObject.SetActive(true);
                    TapButtons[(int)CurrentMainPage.AttendanceEventPage].transform.FindChild("EventLabel").GetComponent<UILabel>().text = Localization.Get(event_list.Event_Name.ToString());
                    tabOrders[2] = event_list.Tab_Order;
                    break;
                case 4: //Attend
                    if (tabOrders[3] < event_list.Tab_Order)
                        break;
                    TapButtons[(int)CurrentMainPage.AttendancePage].transform.FindChild("EventLabel").gameObject.SetActive(true);
                    TapButtons[(int)CurrentMainPage.AttendancePage].transform.FindChild("EventLabel").GetComponent<UILabel>().text = Localization.Get(event_list.Event_Name.ToString());
                    tabOrders[3] = event_list.Tab_Order;
                    break;
                case 5: //Roulete
                    if (tabOrders[4] < event_list.Tab_Order)
                        break;
                    TapButtons[(int)CurrentMainPage.RoulettePage].transform.FindChild("EventLabel").gameObject.SetActive(true);
                    TapButtons[(int)CurrentMainPage.RoulettePage].transform.FindChild("EventLabel").GetComponent<UILabel>().text = Localization.Get(event_list.Event_Name.ToString());  // LASTUPDATE 2015-11-06
                    tabOrders[4] = event_list.Tab_Order;
                    // Seconds from now until the event's end date; UnityUpdate counts it down each
                    // frame.
                    rouletteRemainTime = (long)(GeneralUtils.GetDate(Data.endDate[i]) - DateTime.Now).TotalSeconds;
                    rouletteEventNameTemp = Localization.Get(event_list.Event_Name.ToString());   //EventObtainPopup event name
                    break;
                default:
                    LogFile.Write("NET_RS_EVENT_LIST TYPE ERROR!!!");
                    break;
            }
        }
    }
}
