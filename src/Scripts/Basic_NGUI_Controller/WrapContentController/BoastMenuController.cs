/*
 * Fills the boast menu with the friend list and handles its send, share and close buttons. Two
 * gates must both be open before the list is filled: InFocus, called once the popup has moved in,
 * and DataReady, raised by the model when friend data arrives. Either order works because each
 * calls LoadReceivedData. IsWinnerPopup selects between the friend list and the winner share
 * panel, and SwitchMode flips it and rebuilds the view; menuVP and boastMenuModel are static and
 * shared by all instances.
 */
using UnityEngine;
using System;

public class BoastMenuController : WrapContentController
{
    // Reference
    private static BoastMenuVP menuVP;
    private static BoastMenuModel boastMenuModel;

    // 공통
    private UIButtonX currSendButton;
    private UIButtonX currBoastButton;
    private bool inFocus;
    private bool dataReady;
    private bool uploadedComplete;

    /// <summary>
    /// Each wrap child must have GO/graphics/avatarPicture with a UIButton as its first child;
    /// Unsubscribe later removes the Clicked handlers and the model subscription added here.
    /// </summary>
    public BoastMenuController(WrapContentVP wrapContentVP) : base (wrapContentVP)
    {
        menuVP = (BoastMenuVP)wrapContentVP;
        menuVP.MainBottomButton.Clicked += OnClickClose;
        EventDelegate.Add(menuVP.BackButton.onClick, SwitchMode);                

        for (int i = 0; i < menuVP.WrapContentTransform.childCount; i++) {
            Transform avatar = menuVP.WrapContentTransform.GetChild(i).FindChild ("GO/graphics/avatarPicture");
            Transform fakeButton = avatar.GetChild(0);
            UIButton closeButton = fakeButton.GetComponent<UIButton>();
            EventDelegate.Add(closeButton.onClick, ReferenceManager.ShowProfilePopup);
            menuVP.SendButtons()[i].Clicked += OnClickSendMessage;                                   
        }

        for (int i = 0; i < menuVP.SendBoastButtons().Length; i++) {
            menuVP.SendBoastButtons()[i].Clicked += OnClickBoastButtons;
        }
        
        boastMenuModel = UIModelManager.BoastMenu;
        boastMenuModel.KFriendDataReady += DataReady;        
    }
    
    public override void Unsubscribe()
    {
        base.Unsubscribe();
        
        boastMenuModel.KFriendDataReady -= DataReady;
        if(menuVP != null)
        {
            menuVP.MainBottomButton.Clicked -= OnClickClose;
            for (int i = 0; i < menuVP.SendButtons().Length; i++) {
                menuVP.SendButtons()[i].Clicked -= OnClickSendMessage;
            }
            for (int i = 0; i < menuVP.SendBoastButtons().Length; i++) {
                menuVP.SendBoastButtons()[i].Clicked -= OnClickBoastButtons;
            }    
            
        }        
    }
        
    public override void InitData()
    {
        base.InitData();
        // Clears both gates so a reopened or switched menu waits again for focus and data; the
        // loading animation shows only in friend-list mode.
        inFocus = false;
        dataReady = false; 
        menuVP.LoadingAnimation.SetActive(!boastMenuModel.IsWinnerPopup);
        menuVP.NoSendFriendLabel.SetActive(false);        
    }

    public void InFocus()
    {
        inFocus = true;
        LoadReceivedData();
    }

    public void ChangeMode() {
        GameObject sendToAllButton = menuVP.transform.Find("Menu/SendToAllButton").gameObject;
        GameObject sendPost = menuVP.transform.Find("Menu/SendPost").gameObject;
        GameObject insideBG = menuVP.transform.Find("Menu/BGObjects/insideBG").gameObject;
        UILabel postLabel = menuVP.transform.Find("Menu/BGObjects/L_SendPostLabel").GetComponent<UILabel>();

        // Winner mode hides the send-to-all controls and the inner background and shows the share
        // panel; friend-list mode does the reverse.
        if (boastMenuModel.IsWinnerPopup) {
            postLabel.text = Localization.Get("12500031");
            sendToAllButton.SetActive(false);
            sendPost.SetActive(false);
            insideBG.SetActive(false);
            menuVP.BoastWinnerPopup.SetActive(true);
        } else {
            postLabel.text = Localization.Get("12500009");
            sendToAllButton.SetActive(true);
            sendPost.SetActive(true);
            insideBG.SetActive(true);
            menuVP.BoastWinnerPopup.SetActive(false);
        }
    }

    public void RequestData() 
    {
        ChangeMode();

        // Friend data is requested only in friend-list mode.
        if (!boastMenuModel.IsWinnerPopup) {
            FriendMenuModel.RequestKakaoFriendData();
        }
    }

    private void DataReady()
    {
        dataReady = true;
        LoadReceivedData();
    }

    private void LoadReceivedData()
    {
        // Fills only once both gates are set, so whichever of InFocus and DataReady comes later
        // triggers it.
        if(inFocus == false || dataReady == false)
        {
            return;
        }
        
        PopulateData();
    }

    protected override void PopulateData()
    {
        // The KAppFriends lists run in parallel by position, and the row count is taken from
        // nickName.
        dataCount = boastMenuModel.KAppFriends.nickName.Count;

        base.PopulateData();
        if (dataCount == 0) {
            menuVP.NoSendFriendLabel.SetActive(true);
        }
    }

    /// <summary>
    /// Fills one recycled row for the friend at realIndex, reading that position in each parallel
    /// KAppFriends list.
    /// </summary>
    protected override void SetData (Transform scrollItemTransform, int wrapIndex, int realIndex)
    {
        base.SetData (scrollItemTransform, wrapIndex, realIndex);

        scrollItemTransform.FindChild("GO/labels/friendName").GetComponent<UILabel>().text = boastMenuModel.KAppFriends.nickName[realIndex];
        if(boastMenuModel.KAppFriends.lvl[realIndex] > 100)
        {
            boastMenuModel.KAppFriends.lvl[realIndex] = 100;
        }
        scrollItemTransform.FindChild("GO/labels/friendRank").GetComponent<UILabel>().text = LordeTec.TableUtil.lvlTable(boastMenuModel.KAppFriends.lvl[realIndex]).lvl_Title;
        scrollItemTransform.FindChild("GO/labels/friendLvL").GetComponent<UILabel>().text = boastMenuModel.KAppFriends.lvl[realIndex].ToString();

        scrollItemTransform.FindChild("GO/graphics/playerLvl").GetComponent<UISprite>().spriteName = GeneralUtils.GradeSprite(boastMenuModel.KAppFriends.grade[realIndex]);
        scrollItemTransform.FindChild("GO/labels/sendMoney").GetComponent<UILabel>().enabled = false;
        scrollItemTransform.FindChild("GO/labels/L_SendMoneyText").GetComponent<UILabel>().enabled = false;
        scrollItemTransform.FindChild("GO/graphics/money").GetComponent<UISprite>().enabled = false;
        MonoSingleton<LordeTec.NetData>.Instant.DownloadPicture(boastMenuModel.KAppFriends.profileImageUrl[realIndex], scrollItemTransform.FindChild("GO/graphics/avatarPicture").GetComponent<UITexture>());
        Transform fakeButton = scrollItemTransform.FindChild ("GO/graphics/avatarPicture").GetChild(0);
        // The user serial becomes the name of the avatar's first child, the button wired to
        // ReferenceManager.ShowProfilePopup in the constructor.
        fakeButton.name = boastMenuModel.KAppFriends.userSerial[realIndex].ToString();

        UIButtonX sendButton = scrollItemTransform.FindChild("GO/SendButton").GetComponent<UIButtonX>();
        long kakaoID = boastMenuModel.KAppFriends.kakaoID[realIndex];
        // messageBlocked may be shorter than the other lists, and a missing entry counts as not
        // blocked.
        if (boastMenuModel.KAppFriends.messageBlocked.Count > realIndex && boastMenuModel.KAppFriends.messageBlocked[realIndex]) {
            sendButton.Disable();
            sendButton.transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("12500008");
        } else {
            if (boastMenuModel.blockedTime.ContainsKey(kakaoID)) {
                // blockedTime holds a DateTime tick value per ID; while it is still ahead of
                // DateTime.Now.Ticks the button is disabled, and once that time is reached it is
                // enabled again. The label key is the same in all three non-blocked cases.
                if (boastMenuModel.blockedTime[kakaoID] - System.DateTime.Now.Ticks > 0) {
                    sendButton.Disable();
                    sendButton.transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("12500009");
                } else {
                    sendButton.Enable();
                    sendButton.transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("12500009");
                }
            } else {
                sendButton.Enable();
                sendButton.transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("12500009");
            }
        }
        // Rows are recycled, so the ID travels in the label object's name; OnClickSendMessage
        // parses it back to find the friend.
        sendButton.transform.GetChild(0).name = kakaoID.ToString();
    }

    private void OnClickSendMessage() {
        currSendButton = (UIButtonX)UIButton.current;
        boastMenuModel.receiveID = long.Parse (currSendButton.transform.GetChild(0).name);
        // Finds the friend by ID rather than by row index, so the nickname matches the ID stored
        // in the clicked row.
        int idx = boastMenuModel.KAppFriends.kakaoID.IndexOf(boastMenuModel.receiveID);

        string text = string.Format (Localization.Get ("12500016"), boastMenuModel.KAppFriends.nickName[idx]);

        MonoSingleton<PopupManager>.Instant.AddMsgBoxOkCancel(SendKakaoMessage, null, text, Localization.Get ("12500009"), Localization.Get ("12500010"));
    }

    private void OnClickBoastButtons() {
        currBoastButton = (UIButtonX)UIButton.current;
        // Buttons are told apart by GameObject name: ButtonKakaoStory posts a story, and any other
        // opens EveryplayManager's share.
        if (currBoastButton.name.Equals("ButtonKakaoStory")) {
            postKakaoStory();
        } else {
            EveryplayManager.OpenShare();
        }
    }

    private void postKakaoStory() {
        MonoSingleton<FacebookPlatform>.Instant.SetMediateCallback(FBPostCallback);
        ReferenceManager.ShowKakaoStorySharePopup (FacebookPlatform.PostType.Winner);
    }

    private void SendKakaoMessage() {}

    private void EveryplayUploadedComplete(int videoID) {
        uploadedComplete = true;
    }

    private void EveryplayWasClosed() {
        // The message box appears only if an upload was marked complete, and its OK closes the
        // menu.
        if (uploadedComplete) {
            MonoSingleton<PopupManager>.Instant.AddMsgBoxOk(OnClickClose, Localization.Get ("12500023"), Localization.Get ("12500011"));
        }
    }

    private void OnClickClose()
    {
        // Clears the upload flag for the next session, then hides through the popup controller,
        // which may switch the mode back instead of closing.
        uploadedComplete = false;
        UIControllerManager.Instant.BoastAniController.HideView();
    }

    public void SwitchMode() {
        boastMenuModel.IsWinnerPopup = !boastMenuModel.IsWinnerPopup;
        InitData();
        RequestData();
        // InitData cleared inFocus, but the popup is already in view, so focus is restored here
        // and DataReady can fill the list when friend data arrives.
        inFocus = true;
        // Back button visibility marks that a switch has happened, and
        // BoastMenuAniController.HideView reads it to choose between switching back and closing.
        menuVP.BackButton.gameObject.SetActive(!menuVP.BackButton.gameObject.activeSelf);
    }

    public void FBPostCallback(Facebook.Unity.IResult result) {
        // Only a non-null result with no error closes the menu; otherwise it stays open.
        if (result != null && string.IsNullOrEmpty(result.Error)) {
            OnClickClose();
        }
    }
}
