/*
 * Drives the in-game HUD. In Awake, InGameUI picks which panels to show from the global match type
 * and the screen ratio. On its first Update it hides the transient panels, and after that it
 * forwards result, skill, lucky-item, chat and shot-record requests to child components through
 * the static Instant. It also limits chat sends by a per-turn count and a wait time. InGamePreload
 * is started in Start and stepped from LateUpdate; it instantiates effect and mascot prefabs one
 * at a time, far off-screen at near-zero scale, and destroys each one on its queue's next timer
 * tick.
 */
using UnityEngine;
using LordeTec;
using System;
using System.Collections.Generic;

/// <summary>
/// Runs two independent queues on separate timers: the fixed effect list below and the mascot
/// prefabs for both players' characters. Each queue keeps at most one live holder object at a time.
/// </summary>
public class InGamePreload {
    /// <summary>
    /// Thirteen paths, created in array order, one per effect-timer tick; currLoadIndex points at
    /// the next path to create.
    /// </summary>
    private string[]                  preloadPrefabs = {
        //물리 FX
        "FX/Particles/InGame_3cushion_chip_last_fx.prefab",
        "FX/Particles/InGame_3cushion_chip_tail_fx.prefab",

        //쿠션 카운트 FX
        "FX/Card_FX/UIFX_Lucky_full_gauge.prefab",

        //캐릭터 카드 터지는 FX
        "FX/Card_FX/UIFX_Lucky_character_turnup.prefab",

        //스킬 게이지 UI 흡수 FX
        "FX/Card_FX/UIFX_Gauge_Gather_1P_L.prefab",
        "FX/Card_FX/UIFX_Gauge_Gather_1P_M.prefab",
        "FX/Card_FX/UIFX_Gauge_Gather_1P_S.prefab",

        "FX/Card_FX/UIFX_Gauge_Gather_2P_L.prefab",
        "FX/Card_FX/UIFX_Gauge_Gather_2P_M.prefab",
        "FX/Card_FX/UIFX_Gauge_Gather_2P_S.prefab",

        "GUI/UI_InGame/InGame_score_1_fx.prefab",
        "GUI/UI_InGame/InGame_message_1.prefab",
        "GUI/UI_InGame/InGame_shop_coin.prefab",             
    };

    /// <summary>
    /// Built lazily on the first UpdateCharacter call and consumed from the front. A null list
    /// means it has not been built yet, while an empty list means it was built and is now drained
    /// or had nothing that qualified.
    /// </summary>
    private List<string>   preloadMyCharPrefabs;
    private List<string>   preloadOpponentCharPrefabs;

    private int            currLoadIndex;
    /// <summary>
    /// The current off-screen holder for the effect queue. While it is non-null, a prefab is alive,
    /// and it will be destroyed on the next tick.
    /// </summary>
    private GameObject     objPrefab;
    private GameObject     objCharPrefab;

    private List<GameObject>   charDestroyList = new List<GameObject>();

    
    private Vector3            tempPos   = Vector3.zero;
    private Vector3            tempScale = Vector3.zero;

    private ElapsedTimer   timer = new ElapsedTimer();
    private ElapsedTimer   timerChar = new ElapsedTimer();

	public InGamePreload() {
       
    }
        
    

    /// <summary>
    /// Wraps the instance in a fresh empty holder so that destroying the holder removes the whole
    /// prefab. Both the holder and the instance are moved to (10000,10000,0) and shrunk to 0.00001,
    /// so nothing shows. Past the end of the list it returns without touching objPrefab.
    /// </summary>
    void CreatePrefab() {
        if (currLoadIndex >= preloadPrefabs.Length)
            return;

        objPrefab = new GameObject();
            
        GameObject p = AssetObject.CreateGameObject(preloadPrefabs[currLoadIndex]);

        objPrefab.transform.localPosition = new Vector3(10000,10000,0);
        objPrefab.transform.localScale    = new Vector3(0.00001f,0.00001f,0.00001f);
            
        p.transform.parent = (objPrefab.transform);
        p.transform.localPosition = new Vector3(10000,10000,0);
        p.transform.localScale    = new Vector3(0.00001f,0.00001f,0.00001f);    
            

        currLoadIndex++;
    }

    /// <summary>
    /// Removes the first queued path for the chosen side, so each mascot path is instantiated once.
    /// If the queue is empty or not built, it returns before touching objCharPrefab.
    /// </summary>
    void CreateCharPrefab(bool myChar) {
        
        string prePath;

        if(myChar) {
            if(preloadMyCharPrefabs == null || preloadMyCharPrefabs.Count == 0)
                return;
            prePath = preloadMyCharPrefabs[0];
            preloadMyCharPrefabs.RemoveAt(0);
        } else {
            if(preloadOpponentCharPrefabs == null || preloadOpponentCharPrefabs.Count == 0)
                return;
            prePath = preloadOpponentCharPrefabs[0];
            preloadOpponentCharPrefabs.RemoveAt(0);
        }
        
        objCharPrefab = new GameObject();

        GameObject p = AssetObject.CreateGameObject(prePath);
        
        p.transform.parent = (objCharPrefab.transform);
        objCharPrefab.transform.localPosition = new Vector3(10000,10000,0);
        objCharPrefab.transform.localScale    = new Vector3(0.00001f,0.00001f,0.00001f);

        p.transform.localPosition = new Vector3(10000,10000,0);
        p.transform.localScale    = new Vector3(0.00001f,0.00001f,0.00001f);

    }


    void DestroyPrefab() {
        if(objPrefab != null) {
            // Unity defers Destroy to the end of the frame, but clearing the field right away lets
            // CreatePrefab assign a new holder in the same tick.
            GameObject.Destroy(objPrefab);
            objPrefab = null;
        }
    }

    void DestroyCharPrefab() {
        if(objCharPrefab != null) {
            GameObject.Destroy(objCharPrefab);
            objCharPrefab = null;
        }
    }

    private void UpdateCharacter(float fElapsed) {

        // This scan repeats every frame until the list gets built. If no equipped serial is
        // nonzero and present in MyCharacterData, the list stays null. A matching serial whose
        // CharacterData is null still creates an empty list, which ends the rescans.
        if(preloadMyCharPrefabs == null) {
            ProfileAccount  account = NetData.Instant.AccountProfile.account;

            if(account.equippedcharSerial != null) {
                foreach(long serial in account.equippedcharSerial) {
                    if(serial == 0)
                        continue;

                    var charDic = NetData.Instant.MyCharacterData;

                    if(!charDic.ContainsKey(serial))
                        continue;
                    
                    if(preloadMyCharPrefabs == null)
                        preloadMyCharPrefabs = new List<string>();

                    CharacterData chardata = charDic[serial];

                    if(chardata != null) {
                        BS_CHAR_EVOLUTION chae = TableUtil.CharEvolutionTable(chardata);
                        string prefabPath = "GUI/UI_MascotAnim/"+chae.Char_Anim+".prefab";

                        preloadMyCharPrefabs.Add(prefabPath);
                    }
                }
            }
        }
        
        // Reads the second match player's charIndexList and charGradeList index for index, so
        // charGradeList must be at least as long as charIndexList. A null or empty index list
        // leaves this null, and the scan is retried next frame.
        if(preloadOpponentCharPrefabs == null) {
            MatchPlayerInfo      matchInfo   = NetData.Instant.MatchPlayer2;

            if(matchInfo.charIndexList != null && matchInfo.charIndexList.Count > 0) {    

                for(int i = 0; i < matchInfo.charIndexList.Count; ++i) {

                    BS_CHAR_EVOLUTION chae = TableUtil.CharEvolutionTable(matchInfo.charIndexList[i],matchInfo.charGradeList[i]);
                    string prefabPath = "GUI/UI_MascotAnim/"+chae.Char_Anim+".prefab";

		            if(preloadOpponentCharPrefabs == null)
                        preloadOpponentCharPrefabs = new List<string>();

                    preloadOpponentCharPrefabs.Add(prefabPath);
                }
            }
        }

        timerChar.UpdateFrame(fElapsed);
        // Each character tick destroys the previous mascot and creates the next one. All of the
        // local player's mascots are drained before any of the opponent's. Once both queues are
        // empty, a tick only destroys.
        if(timerChar.isFinish()) {
            DestroyCharPrefab();

            if(preloadMyCharPrefabs != null && preloadMyCharPrefabs.Count > 0)
                CreateCharPrefab(true);
            else if(preloadOpponentCharPrefabs != null && preloadOpponentCharPrefabs.Count > 0)
                CreateCharPrefab(false);

            timerChar.Reset();
        }
    }

    /// <summary>
    /// Must run before UpdateFrame. It starts the effect timer with 0.8 and the mascot timer with
    /// 1.5, and both timers are then reset after each tick.
    /// </summary>
    public void Init() {
        timer.StartTimer(0.8f);
        timerChar.StartTimer(1.5f);
    }

    public void UpdateFrame(float fElapsed) {

        // The character queue is stepped first, so the early return below for a finished effect
        // queue does not stop mascot preloading.
        UpdateCharacter(fElapsed);
        
        // The effect queue is done once all 13 prefabs were created and the last holder is gone.
        // For example, the 13th tick creates index 12, the 14th destroys it and creates nothing,
        // and every later frame returns here.
        if(currLoadIndex >= preloadPrefabs.Length && objPrefab == null)
            return;

        if(objPrefab != null) {
            // Re-pins the holder off-screen every frame, overriding any change made to its
            // transform since it was created.
            tempPos.Set(10000,10000,0);
            tempScale.Set(0.00001f,0.00001f,0.00001f);
            objPrefab.transform.localPosition = tempPos;
            objPrefab.transform.localScale    = tempScale;
        }

        timer.UpdateFrame(fElapsed);
        if(timer.isFinish()) {
            DestroyPrefab();
            if(currLoadIndex < preloadPrefabs.Length)
                CreatePrefab();

            timer.Reset();
        }        
    }

    public void OnDestroy() {
        foreach(GameObject o in charDestroyList) 
            GameObject.Destroy(o);
        charDestroyList.Clear();
        
    }
}

/// <summary>
/// Scene-wide singleton for the match HUD. Most serialized panel references must be assigned,
/// because Awake calls SetActive on them directly; only objCueButton and CueShopButton are
/// null-checked there.
/// </summary>
public class InGameUI : MonoBehaviour {
    public GameObject      objCueButton;
    public GameObject      objClubButton;
    public GameObject      objBallSpinInput;
    public GameObject      objPlayer1;
    public GameObject      objPlayer2;
    public GameObject      objRaceUI;
    public GameObject      objClubRaceUI;
    public GameObject      objSingleMissionUI;
    public GameObject      objChargeMsgUI;
    
    public GameObject      objIntroUI;
    public GameObject      objResultUI;
    public GameObject      objClubTourneyPrematchUI;
    public GameObject      objNotifyDisplayUI;
    public GameObject      objLuckyEffController;
    public GameObject      objVideoShotEffect;
    public GameObject      objExerModeFreeball;
    public GameObject      objSideBlack;

    public UIButton CueShopButton;
    
    private static InGameUI _Instant = null;
    public  static InGameUI Instant {
        get { return _Instant; }
    }

    /// <summary>
    /// Set by ShowGameIntroUI. Update then steps the timer and shows the intro once it finishes,
    /// after which the flag is cleared.
    /// </summary>
    private bool           showIntroUI;    

    private InGamePreload  preLoad    = new InGamePreload();
    private ElapsedTimer   timer      = new ElapsedTimer();

    /// <summary>
    /// Counts the messages sent in the current turn and is reset by NextTurn. msgSendTime holds the
    /// seconds since the last SendMsg, or since the scene started, and grows every Update.
    /// </summary>
    private int            msgSendTurnCount;
    private float          msgSendTime;

    private bool           onceInit;
    
    void Awake() {
       
        // With a verified but disconnected session, the mode is forced to four-ball mission stage
        // before any of the match-type checks below read it, so the mission panel is the one
        // activated.
        if(NetworkSession.Verify() && !NetworkSession.Instant.isConnected()) {
            GlobalGameData.Instant.gameMode  = GameMode.Mode4Ball;
            GlobalGameData.Instant.matchType = MatchType.MissionStage;
        }

        if(objCueButton != null) {
            UIButton clickButton = objCueButton.GetComponent<UIButton>();
            EventDelegate.Add(clickButton.onClick, new EventDelegate.Callback(OnCueSelect));
        }

        if(CueShopButton != null) {
            EventDelegate.Add(CueShopButton.onClick, ReferenceManager.ShowMyCueMenu);
        }

        objClubButton.SetActive(GlobalGameData.Instant.matchType == MatchType.ClubRace);

        objRaceUI.SetActive(GlobalGameData.Instant.matchType == MatchType.Race);
        objClubRaceUI.SetActive(GlobalGameData.Instant.matchType == MatchType.ClubRace);
        objClubTourneyPrematchUI.SetActive(GlobalGameData.Instant.matchType == MatchType.ClubTournamentPrematch);
        objSingleMissionUI.SetActive(GlobalGameData.Instant.matchType == MatchType.MissionStage);   
        objVideoShotEffect.SetActive(false);  
        
        // The second player's panel is hidden for mission, race, club race and club tournament
        // prematch, and shown for every other match type.
        bool pokerVisible = true;
        
        if(GlobalGameData.Instant.matchType == MatchType.MissionStage || 
	        GlobalGameData.Instant.matchType == MatchType.Race ||
            GlobalGameData.Instant.matchType == MatchType.ClubRace ||
            GlobalGameData.Instant.matchType == MatchType.ClubTournamentPrematch) {
            pokerVisible = false;        
        }

        
        objPlayer2.SetActive(pokerVisible);

        objNotifyDisplayUI.SetActive(true);

        objExerModeFreeball.SetActive(false);

        // Instant is published only after the panel setup above. Code that reads it from another
        // Awake may see null, depending on execution order.
        _Instant = this;

        // The four listed ratio types turn the side black bars on, and every other ratio turns
        // them off.
        switch (ScreenDevice.RatioType) {
            case ScreenDevice.RatioTypes.r17x9:
            case ScreenDevice.RatioTypes.r195x90:
            case ScreenDevice.RatioTypes.IphoneX:
            case ScreenDevice.RatioTypes.r2x1: {
                objSideBlack.SetActive(true);                
            } break;
            default: {
                objSideBlack.SetActive(false);                    
            } break;
        }
    }    

    void Start() {
        preLoad.Init(); 
    }
	
	void Update () {

        float fElapsed = Time.deltaTime;


        // Pressing H queues gained-card notices for both sides on InGameCardModeDC, and J queues a
        // score card for the local side. Each is wrapped in its Start/End notify pair.
        if(Input.GetKeyDown(KeyCode.H)) {

            InGameCardModeDC.Instant.StartGainCardNotify(0.1f);
            InGameCardModeDC.Instant.AddTurnBasicCard(true,2);
            InGameCardModeDC.Instant.AddCardItem(true, 3, 1);
            InGameCardModeDC.Instant.AddCardItem(true, 4, 1);

            InGameCardModeDC.Instant.AddTurnBasicCard(false,2);
            InGameCardModeDC.Instant.AddCardItem(false, 3, 1);
            InGameCardModeDC.Instant.AddCardItem(false, 4, 1);
            InGameCardModeDC.Instant.EndGainCardNotify();
        }

        if(Input.GetKeyDown(KeyCode.J)) {
            InGameCardModeDC.Instant.StartScoreCardNotify(0.1f);

            InGameCardModeDC.Instant.SetMyScoreCardNotify(4,1);
            InGameCardModeDC.Instant.EndScoreCardNotify();
        }

        // Runs on the first frame only, so these panels are hidden from then on rather than during
        // Awake.
        if(!onceInit) 
            UpdateOnceInit(fElapsed);     

        if(showIntroUI) {
            timer.UpdateFrame(fElapsed);

            if(timer.isFinish()) {
                ShowIntroUI();
                showIntroUI = false;
            }
        }
        
        msgSendTime += fElapsed;
	}
    
    void LateUpdate() {
        float fElapsed = Time.deltaTime;

        // Preloading is stepped after every Update of the frame, using the same delta time.
        preLoad.UpdateFrame(fElapsed);
    }

    void OnDestroy() {
        preLoad.OnDestroy();
        _Instant = null;
    }

    private void UpdateOnceInit(float fElapsed) {

        if(onceInit)
            return;
            
        objBallSpinInput.SetActive(false);        
        objChargeMsgUI.SetActive(false);    
        objIntroUI.SetActive(false);
        objResultUI.SetActive(false);
        objLuckyEffController.SetActive(false);
    
        onceInit = true;
    }

    private void ShowIntroUI() {
        this.objIntroUI.SetActive(true);
        InGameIntroUI comp = objIntroUI.GetComponent<InGameIntroUI>();
        comp.ShowGameIntroUI();
    }

    public System.Collections.IEnumerator DownPicture(string url, UITexture uiTexture)
    {
        //gif 면 그냥 뛰어넘는다.
        string checkEx = url.ToLower();
        if (checkEx.EndsWith("gif"))
        {
            yield return null;
        }
        else
        {
            WWW www = new WWW(url);

            yield return www;

            if (string.IsNullOrEmpty(www.error))
            {
                uiTexture.mainTexture = www.texture;
                
            }
        }
    }

    /// <summary>
    /// Opens the spin input only when UI input is allowed. In tutorial mode, steps before Spin
    /// block it, and at the Spin step the tutorial advances and its prompts are hidden before the
    /// input opens.
    /// </summary>
    public void OnCueSelect() {
        if(!MatchHelper.isUIInputPossible())
            return;

        if(MatchHelper.isTutorialMode()) {
            if(MatchHelper.GetTutorialStep() < MatchTutorialStep.Spin)
                return;

            if(MatchHelper.GetTutorialStep() == MatchTutorialStep.Spin) {
                MatchHelper.IncTutorialStep();

                TutorialManager.Instant.HideMessageTop();
                TutorialManager.Instant.HideArrow();
                TutorialManager.Instant.HideTouchBox();
            }
        }
    
        objBallSpinInput.SetActive(true);
    }

    /// <summary>
    /// Index 0 maps to the first player's panel, and any other value, including negatives, maps to
    /// the second.
    /// </summary>
    public PlayerUI GetPlayerUIComponent(int index) {
        if(index == 0)
            return objPlayer1.GetComponent<PlayerUI>();
        return objPlayer2.GetComponent<PlayerUI>();
    }

    /// <summary>
    /// In video replay the intro is never scheduled. Otherwise, Update shows it once the delay
    /// timer finishes.
    /// </summary>
    public void ShowGameIntroUI(float delayTime) {

        if(MatchHelper.isVideoReplay()) {
            return;
        }
        
        timer.StartTimer(delayTime);
        showIntroUI = true;
    }

    public void ShowCueChargeMsgUI() {
        objChargeMsgUI.SetActive(true);
        InGameChargeMsgUI.Instant.Show();
    }

    public void ShowGameNormalResult(bool win,int reason) {
        objResultUI.SetActive(true);
        // The int reason is cast straight to InGameResultUI.ResultReason with no range check.
        objResultUI.GetComponent<InGameResultUI>().ShowNormalResult(win,(InGameResultUI.ResultReason)reason);
    }

    public void ShowGameRaceWinResult(long winnerSeriaID) {
        objResultUI.SetActive(true);
        objResultUI.GetComponent<InGameResultUI>().ShowRaceWinResult(winnerSeriaID);
    }

    public void ShowGameRaceResult(long winnerSeriaID, long secondSerialID) {
        objResultUI.SetActive(true);
        objResultUI.GetComponent<InGameResultUI>().ShowRaceResult(winnerSeriaID,secondSerialID);
    }

    public void ShowGameClubRaceResult(bool win) {
        objResultUI.SetActive(true);
        objResultUI.GetComponent<InGameResultUI>().ShowClubRaceResult(win);
    }

    public void ShowClubChatMsg(string profileURL, string nickName,int level, string msg) {

        // Chat is forwarded only while the club button is active, which Awake sets for the
        // ClubRace match type.
        if(objClubButton.activeSelf) {
            objClubButton.GetComponent<InGameClubUI>().ShowChatMsg(profileURL, nickName,level,msg);
        }
    }
        
    public void OpenClubTournamentResult(long winner) {
        objResultUI.SetActive(true);
        objResultUI.GetComponent<InGameResultUI>().ShowClubTournamentResult(winner);
    }

    public void OpenClubTournamentPrematchResult(int rankNum, long time, bool win, int reason) {
        objResultUI.SetActive(true);
        objResultUI.GetComponent<InGameResultUI>().ShowClubTournamentPrematchResult(rankNum,time,win,(InGameResultUI.ResultReason)reason);
    }

    public bool isMsgSendPossible() {
        // Refused when the per-turn count has reached the PAM limit, or when no more than the wait
        // time has passed since the last send. For example, with a limit of 2 and a wait of 3, a
        // third send is refused until NextTurn, and right after any send the next is refused until
        // msgSendTime exceeds 3.
        if(msgSendTurnCount >= PAM.Instant.GetMsgSendTurnCount() || msgSendTime <= PAM.Instant.GetMsgSendWaitTime())
            return false;

        return true;
    }

    public void SendMsg() {
        msgSendTurnCount++;
        msgSendTime = 0;
    }

    public void NextTurn() {
        msgSendTurnCount = 0;
    }

    public void ActiveSkill(List<int> charIndexList,List<int> charGradeList, List<int> charLevelList) {
        if(charIndexList == null || charIndexList.Count == 0)
            return;
    
        objLuckyEffController.SetActive(true);
        InGameLuckyEffectController comp = objLuckyEffController.GetComponent<InGameLuckyEffectController>();
        // ActiveCount receives charIndexList.Count before Show receives the three lists. The grade
        // and level lists are not checked against that count.
        comp.ActiveCount(charIndexList.Count);        
        comp.Show(charIndexList,charGradeList,charLevelList);        
    }    

    public void ActiveSkillFail() {
        objLuckyEffController.SetActive(true);
        InGameLuckyEffectController comp = objLuckyEffController.GetComponent<InGameLuckyEffectController>();
        comp.ShowLuckyFail();
    }

    public void LuckyItem(List<int> itemType, List<int> itemIndex, List<int> itemAmount) {
        if(itemType == null || itemType.Count == 0)
            return;

        // Every non-empty call is saved to the shot record before anything is displayed.
        ShotRecordManager.Instant.SaveLuckyItem(itemType,itemIndex,itemAmount);

        // bFirst is true only when this call is the one that activates the controller. For
        // example, a second LuckyItem call while the controller is still active passes false.
        bool bFirst = false;

        if(!objLuckyEffController.activeSelf) {
            objLuckyEffController.SetActive(true);

            bFirst = true;
        }
        InGameLuckyEffectController comp = objLuckyEffController.GetComponent<InGameLuckyEffectController>();
        comp.ShowLuckyItem(itemType,itemIndex,itemAmount,bFirst);
    }

    public void ShotRecordProc() {

        // The checks run in this order: observer, club tournament prematch, then not my turn. Each
        // one shows its own toast and returns before any record is made.
        if(NetData.Instant.isMyObserver())
        {
            PopupManager.Instant.AddToastMsg(null, Localization.Get("22040117"));
            return;
        }

        if(GlobalGameData.Instant.matchType == MatchType.ClubTournamentPrematch)
        {
            PopupManager.Instant.AddToastMsg(null, Localization.Get("22040116"));
            return;
        }

        if(!MatchHelper.isMyTurn())
        {
            PopupManager.Instant.AddToastMsg(null, Localization.Get("22010150"));
            return;
        }
        
        bool bMatchEnd = true;
        // A state before MatchFinishProc counts as mid-match. That flag goes to MakeJsonRecord and
        // selects the success toast text.
        if(MatchHelper.GetMatchState() < MatchState.MatchFinishProc)
            bMatchEnd = false;

        int      maxSlotCount = PAM.Instant.GetShotRecordMaxCount();

        // Each handled result shows one toast. The slot-full toast formats in the PAM maximum, and
        // the success toast formats in both the current count and the maximum. Any other result
        // value shows nothing.
        switch(ShotRecordManager.Instant.MakeJsonRecord(bMatchEnd)) {
            case ShotRecordManager.ShotRecordResult.NotFound:
                PopupManager.Instant.AddToastMsg(null,Localization.Get("22010124"));
                break;
            case ShotRecordManager.ShotRecordResult.AlreadyMaked:
                PopupManager.Instant.AddToastMsg(null,Localization.Get("22010125"));
                break;
            case ShotRecordManager.ShotRecordResult.SlotFull: {
               PopupManager.Instant.AddToastMsg(null,string.Format(Localization.Get("22010126"),maxSlotCount));
            } break;
            case ShotRecordManager.ShotRecordResult.Success: {
                int curCount = ShotRecordManager.Instant.GetShotRecordCurrentCount();
                if(bMatchEnd)
                    PopupManager.Instant.AddToastMsg(null,string.Format(Localization.Get("22010127"),curCount,maxSlotCount));
                else
                    PopupManager.Instant.AddToastMsg(null,string.Format(Localization.Get("22010128"),curCount,maxSlotCount));
                
            } break;
        }
    }

    public void ShowVideoShotEffect(int charIndex, string nickName) {
        objVideoShotEffect.SetActive(true);

        Transform transChar = objVideoShotEffect.transform.FindChild("Char");
        
        // If the Char child is missing, the effect stays active but neither the mascot nor the
        // nickname is set.
        if(transChar == null) {
            LogFile.Write("transChar is null.");
            return;
        }
        BS_CHAR_EVOLUTION bceData = TableUtil.CharEvolutionTable(charIndex);

        if(bceData != null) {
            string charAnim = "GUI/UI_MascotAnim/" + bceData.Char_Anim + ".prefab";
            GameObject newCharObj = AssetObject.CreateGameObject(charAnim);
            if(newCharObj != null) {
                // The mascot is wrapped in a new root under Char, placed at Char's origin with
                // unit scale, and the mascot's own local transform is left as created. A null
                // table row or a failed instantiation skips the mascot but still sets the
                // nickname.
                GameObject objRoot = new GameObject();
                objRoot.transform.parent = transChar.gameObject.transform;

                newCharObj.transform.parent = objRoot.transform;
                objRoot.transform.localPosition = Vector3.zero;
                objRoot.transform.localScale = Vector3.one;
            }
        }
        
        Transform transNickname = objVideoShotEffect.transform.FindChild("EffLabel2");
        // The nickname label is optional; if EffLabel2 is absent, the name is skipped without
        // logging.
        if(transNickname != null) {
            transNickname.GetComponent<UILabel>().text = nickName;
        }

    }

    public void ShowExerModeFreeball() {        
        objExerModeFreeball.SetActive(true);
    }

    public void HideExerModeFreeball() {
        objExerModeFreeball.SetActive(false);
    }
}
