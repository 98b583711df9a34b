/*
 * Drives the club chat window in four forms: a full view, a compact mini panel, a one-line ticker
 * and a speech balloon. The full view and mini panel each use a pooled grid of 50 line objects;
 * the ticker and balloon appear only while the full view is not active. Network events feed
 * received club messages into AddChatMessage, which fills pooled lines in ring order, appends to
 * the mini text list and hands each message to GlobalChattingManager. A chat-list-end event
 * restores or clears that stored history. Unsubscribe detaches the network handlers, and
 * AfterMoveIn and MoveOutAnimation pass control between the full view and the mini panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LordeTec;

public class GlobalChattingController : PopupController
{
    /// <summary>
    /// Index constants for the paired grid and chatTransform arrays: slot 0 is the full view and
    /// slot 1 is the mini panel.
    /// </summary>
    struct ChatType
    {
        public const int Main = 0;
        public const int Mini = 1;
    }
    public Transform anchorPoint { get; private set; }
    public Transform anchorPoint2 { get; private set; }
    private GlobalChattingVP VP;
    /// <summary>
    /// Set only when the network handlers were attached, so Unsubscribe detaches them only in that
    /// case.
    /// </summary>
    private bool needDestroy = false;
    private UITextList miniTextList = null;
    private bool switchToggleOneLineUI;
    /// <summary>
    /// Running count of added messages. Taken modulo the pool size, it picks the line to reuse, so
    /// it keeps growing past 50.
    /// </summary>
    private int chatCount;
    private GameObject copyBigBalloon;
    private readonly int poolCount = 50;
    private UIGrid[] grid = new UIGrid[2];
    private List<Transform>[] chatTransform = new List<Transform>[] {
        new List<Transform>(),
        new List<Transform>(),
    };
    private Transform selectedAnchorPoint;
    /// <summary>
    /// Starts true, so the first OpenSmallUI request is swallowed. OpenSmallUI clears it each time
    /// it refuses an open.
    /// </summary>
    private bool smallUIOpenBlock = true;
    /// <summary>
    /// Throttles OnReceiveSubmit so that sends closer together than 0.2 seconds are dropped.
    /// </summary>
    private SimpleTimer submitTimer = new SimpleTimer();

    public GlobalChattingController(GlobalChattingVP popupVP) : base(popupVP)
	{
        VP = popupVP;

        if (VP != null)
        {
            miniTextList = VP.mini.transform.Find("BG").GetComponent<UITextList>();
            grid[0] = VP.transform.Find("Main/ChattingLineGroup/Grid").GetComponent<UIGrid>();
            grid[1] = VP.transform.Find("Mini/ChattingLineGroup/Grid").GetComponent<UIGrid>();
            anchorPoint = VP.transform.Find("AnchorPoint");
            anchorPoint2 = VP.transform.Find("AnchorPoint2");
            selectedAnchorPoint = anchorPoint;
            VP.SetController(this);
            VP.SetScrollBar();

            VP.mini.transform.Find("BG").GetComponent<UIButtonX>().Clicked += OpenBigUI;

            EventDelegate.Add(VP.ChatInput.onSubmit, OnReceiveSubmit);

            GameObject[] templete = new GameObject[]
            {
                VP.transform.Find("Main/LineTemplete").gameObject,
                VP.transform.Find("Mini/LineTemplete").gameObject,
            };

            // Pre-builds 50 lines per view from the scene templates. AddChatMessage never
            // instantiates lines; it only reuses these.
            for (int i = 0; i < poolCount; ++i)
            {
                chatTransform[ChatType.Main].Add(CreateItem(i, templete[ChatType.Main], grid[ChatType.Main].transform));
                chatTransform[ChatType.Mini].Add(CreateItem(i, templete[ChatType.Mini], grid[ChatType.Mini].transform));
            }

            submitTimer.Start();
        }

        if (MonoSingleton<NetworkSession>.Verify() == true)
        {
            MonoSingleton<NetworkSession>.Instant.Event.rs_guild_chat_list_end_event += On_rs_receive_chat_list_end;
            MonoSingleton<NetworkSession>.Instant.Event.rs_send_chat_event += On_rs_receive_chat;

            needDestroy = true;
        }
	}

    public override void Unsubscribe()
    {
        EventDelegate.Remove(VP.ChatInput.onSubmit, OnReceiveSubmit);

        if (ScriptSingleton<GlobalChattingManager>.Verify() == true)
        {
            ScriptSingleton<GlobalChattingManager>.Instant.SaveMessageListAll();
        }

        if (MonoSingleton<NetworkSession>.Verify() == true && needDestroy == true)
        {
            MonoSingleton<NetworkSession>.Instant.Event.rs_guild_chat_list_end_event -= On_rs_receive_chat_list_end;
            MonoSingleton<NetworkSession>.Instant.Event.rs_send_chat_event -= On_rs_receive_chat;
        }

        base.Unsubscribe();
    }

    #region // View

    public override void ShowView()
    {
        if (VP == null) return;

        // A second ShowView while the view already has focus does nothing.
        if (inFocus == true) return;

        VP.SetPanelAlphaRestore();

        MonoSingleton<DepthManager>.Instant.MoveToFront(VP.gameObject, DepthManager.ListCategory.UI);
        BackButtonManager.Instant.ActivePopups.Add(this);

        VP.Show();

        IsActive = true;

        InitData();

        MoveInAnimation();
    }

    public override void HideView()
    {
        if (ScriptSingleton<GlobalChattingManager>.Verify() == true)
        {
            ScriptSingleton<GlobalChattingManager>.Instant.SaveMessageListAll();
        }

        VP.SetPanelAlphaZero();

        inFocus = false;

        base.HideView();
    }

    protected override void InitData()
    {
        base.InitData();
    }

    protected override void AfterMoveIn()
    {
        base.AfterMoveIn();

        // Once the full view has moved in, the mini panel is hidden so that the two are not shown
        // together.
        CloseSmallUI();
    }
    
    protected override void MoveOutAnimation()
    {
        base.MoveOutAnimation();

        // Leaving the full view reopens the mini panel at the last chosen anchor, subject to the
        // block check in OpenSmallUI.
        if (selectedAnchorPoint != null)
        {
            OpenSmallUI(selectedAnchorPoint);
        }
    }

    #endregion

    public void OnReceiveSubmit()
    {
        string value = UIInput.current.label.text;

        // Empty input, and any submit within 0.2 seconds of the last accepted one, is dropped
        // without clearing the field.
        if (string.IsNullOrEmpty(value) == false && submitTimer.IsExpired(0.2f))
        {
            value = ScriptSingleton<GlobalChattingManager>.Instant.FilteringMessage(value);

            // Both the displayed label and the stored value are cleared so the sent text does not
            // reappear.
            UIInput.current.label.text = string.Empty;
            UIInput.current.value = string.Empty;

            // The throttle restarts only on an accepted send.
            submitTimer.Start();

            if (MonoSingleton<NetworkSession>.Verify() == true)
            {
                MonoSingleton<NetworkSession>.Instant.On_rq_Guild_Chat(value);
            }
        }
    }

    public void AddChatMessage(GuildChatMessageStruct message, bool isRestore = false)
    {
        // Restored history still updates the one-line ticker. Only live messages (isRestore false)
        // raise the balloon.
        MakeOneLineMessage(message.nickName, message.msg);

        if (isRestore == false)
        {
            MakeBigBalloonMessage(message.nickName, message.msg);
        }

        // NGUI colour markup: the nickname and the message each get their own colour, and each
        // colour is closed by [-].
        miniTextList.Add(string.Format("[09E18AFF]{0}[-][F4B183FF] : {1}[-]", message.nickName, message.msg));

        for (int i = 0; i <= ChatType.Main; ++i)
        {
            // Ring reuse: with 50 pooled lines, message number 53 lands in slot 53 % 50 = 3. It
            // overwrites that line and renames it ChatMsgNo_0053.
            Transform chat = chatTransform[i][chatCount % chatTransform[i].Count];
            chat.name = string.Format("ChatMsgNo_{0:0000}", chatCount);
            chat.gameObject.SetActive(true);

            if (i == ChatType.Main)
            {
                chat.Find("Label_NickAndLevel").GetComponent<UILabel>().text = string.Format("{0}\nLv.{1} {2}", message.nickName, message.level, message.GetTimeString());
                chat.Find("Label_Message").GetComponent<UILabel>().text = message.msg;

                UITexture profile = chat.GetComponentInChildren<UITexture>();
                MonoSingleton<NetData>.Instant.DownloadPicture(message.profileURL, profile);
            }
            else
            {
                chat.Find("Label_NickAndLevel").GetComponent<UILabel>().text = string.Format("[09E18AFF]{0}[-]", message.nickName);
                chat.Find("Label_Message").GetComponent<UILabel>().text = string.Format("[F4B183FF] : {0}[-]", message.msg);                
            }

            grid[i].Reposition();
        }

        if (ScriptSingleton<GlobalChattingManager>.Verify() == true)
        {
            ScriptSingleton<GlobalChattingManager>.Instant.RecentChatSerial = message.chatSerial;
            // The pool size is passed to the manager along with each stored message.
            ScriptSingleton<GlobalChattingManager>.Instant.AddMessageList(chatTransform[ChatType.Main].Count, message);
        }

        chatCount += 1;

        // From the seventh message on, the view is scrolled to the bottom 0.1 seconds later.
        if (chatCount >= 7)
        {
            VP.MonoInvoke("OnScrollBottom", 0.1f);
        }
    }

    public void MakeOneLineMessage(string nickName, string msg)
    {
        // The ticker runs only while its object is shown and the full view is not active.
        if (VP.oneLine != null && VP.oneLine.activeSelf == true && IsActive == false)
        {
            Transform line = VP.oneLine.transform.Find("OneLineTemplete");
            // An x scale of 0 collapses the line so the TweenScale can grow it in from nothing.
            line.localScale = new Vector3(0f, 1f);
            line.Find("Label_Message").GetComponent<UILabel>().text = string.Format("[000000]{0} : {1}[-]", nickName, msg);

            line.GetComponent<TweenScale>().enabled = true;
            line.GetComponent<TweenScale>().PlayForward();

            // Cancelling first restarts the 3 second hide timer. A burst of messages therefore
            // keeps the ticker up until 3 seconds after the last one.
            VP.CancelInvoke("OnHideOneLineMessage");
            VP.MonoInvoke("OnHideOneLineMessage", 3f);
        }
    }

    public void MakeBigBalloonMessage(string nickName, string msg)
    {
        if (VP.bigballoon != null && VP.bigballoon.activeSelf == true && IsActive == false)
        {
            // The balloon is parented under a fixed lobby path. If that object is not in the
            // scene, no balloon is shown.
            GameObject parent = GameObject.Find("UI Root Lobby/Camera/MainLobbyUI/MainMenu/CenterAnchor/Center/LeftCenter/Rankings/ClubInfo");

            if (parent != null)
            {
                // Only one balloon copy exists at a time: the previous copy is destroyed
                // immediately before the new one is made.
                if (copyBigBalloon != null)
                {
                    GameObject.DestroyImmediate(copyBigBalloon);
                }

                copyBigBalloon = GameObject.Instantiate(VP.bigballoon);
                Transform big = copyBigBalloon.transform;
                big.parent = parent.transform;
                big.localPosition = new Vector3(-60f, -98f);
                big.localScale = new Vector3(0f, 0f);
                big.Find("Label_Message").GetComponent<UILabel>().text = string.Format("[19347C]{0}[-][5A676F] : {1}[-]", nickName, msg);

                big.GetComponent<TweenScale>().enabled = true;
                big.GetComponent<TweenScale>().PlayForward();
                
                // Same restart pattern as the ticker, with a 5 second lifetime.
                VP.CancelInvoke("OnDestroyBigBalloon");
                VP.MonoInvoke("OnDestroyBigBalloon", 5f);
            }
        }
    }

    public void CloseAllUI()
    {
        // Raised first so that the next OpenSmallUI request is swallowed instead of reopening the
        // mini panel.
        smallUIOpenBlock = true;

        DestroyCopyBalloon();
        CloseOneLineUI();
        CloseSmallUI();
        HideView();
    }

    public void CloseSmallUI()
    {
        VP.mini.SetActive(false);
    }

    public void SetSmallUIBlock(bool sw)
    {
        smallUIOpenBlock = sw;  
    }

    public void OpenSmallUI(Transform anchorTransform)
    {
        // Remembered so MoveOutAnimation can later reopen the mini panel at this anchor.
        selectedAnchorPoint = anchorTransform;
        OpenSmallUI(selectedAnchorPoint.localPosition, selectedAnchorPoint.localScale);
    }

    private void OpenSmallUI(Vector3 position, Vector2 size)
    {
        // && binds tighter than ||, so the open is refused when the block is set or the ticker is
        // showing. Refusing clears the block, so one block swallows one request.
        if (smallUIOpenBlock == true || VP.oneLine != null && VP.oneLine.activeSelf == true) 
        {
            smallUIOpenBlock = false;
        }
        else
        {
            MonoSingleton<DepthManager>.Instant.MoveToFront(VP.gameObject, DepthManager.ListCategory.UI);
            VP.gameObject.SetActive(true);
            VP.mini.SetActive(true);
            VP.mini.transform.localPosition = position;
            // The anchor's localScale doubles as the panel size, truncated to int. For example, a
            // scale of (300.7, 120) gives a 300 by 120 background.
            VP.mini.transform.Find("BG").GetComponent<UISprite>().width = (int)size.x;
            VP.mini.transform.Find("BG").GetComponent<UISprite>().height = (int)size.y;
            VP.transform.Find("Mini/ReceiveListScrollBar").GetComponent<UIScrollBar>().value = 1f;
        }
    }

    public void OpenBigUI()
    {
        ShowView();
    }

    public void OpenOneLineUI()
    {
        if (VP.oneLine != null)
        {
            MonoSingleton<DepthManager>.Instant.MoveToFront(VP.gameObject, DepthManager.ListCategory.UI);
            Transform line = VP.oneLine.transform.Find("OneLineTemplete");
            // The ticker line starts collapsed with its tween off, so it stays invisible until
            // MakeOneLineMessage plays it.
            line.localScale = new Vector3(0f, 1f);
            line.GetComponent<TweenScale>().enabled = false;
            VP.oneLine.SetActive(true);
        }
    }

    public void CloseOneLineUI()
    {
        if (VP.oneLine != null)
        {
            VP.oneLine.SetActive(false);
        }
    }

    public void SwitchOneLineUIToogle(bool sw)
    {
        switchToggleOneLineUI = sw;
    }

    public void ToggleOneLineUI()
    {
        // Toggling does nothing until SwitchOneLineUIToogle(true) has enabled it.
        if (switchToggleOneLineUI == true && VP.oneLine != null)
        {
            if (VP.oneLine.activeSelf == true)
            {
                CloseOneLineUI();
            }
            else
            {
                OpenOneLineUI();
            }
        }
    }

    public void DestroyCopyBalloon()
    {
        if (copyBigBalloon != null)
        {
            GameObject.Destroy(copyBigBalloon);
        }
    }

    private void On_rs_receive_chat_list_end(rs_guild_chat_list_end Protocol)
    {
        // OK sorts and then restores the stored history. fail and no_Guild wipe that history and
        // the mini text. Any other result value is ignored.
        switch (Protocol.result)
        {
            case (int)rs_guild_chat_list_end.result_flag.OK:
                if (ScriptSingleton<GlobalChattingManager>.Verify() == true)
                {
                    ScriptSingleton<GlobalChattingManager>.Instant.SortMessageList();
                    ScriptSingleton<GlobalChattingManager>.Instant.RestoreMessageList();
                }
                break;

            case (int)rs_guild_chat_list_end.result_flag.fail:
            case (int)rs_guild_chat_list_end.result_flag.no_Guild:
                if (ScriptSingleton<GlobalChattingManager>.Verify() == true)
                {
                    ScriptSingleton<GlobalChattingManager>.Instant.DeleteMessageList();
                }

                if (miniTextList != null)
                {
                    miniTextList.Clear();
                }
                break;
        }
    }

    private void On_rs_receive_chat(rs_send_chat Protocol)
    {
        // Only club chat with chatIndex 6 is shown here. The strArgs and intArgs positions below
        // are the layout this handler reads from the packet.
        if (Protocol.chatType == (int)rq_send_chat.chat_type.club && Protocol.chatIndex == 6)
        {
            GuildChatMessageStruct message = new GuildChatMessageStruct();
            message.chatSerial = Protocol.chatSerial;
            message.profileURL = Protocol.strArgs[0];
            message.nickName = Protocol.strArgs[1];
            message.level = Protocol.intArgs[0];
            message.msg = Protocol.strArgs[2];
            // Stamped with the local receive time, which GetTimeString later measures against.
            message.time = DateTime.Now;
            message.profileBorder = Protocol.intArgs[1];
            message.avatar = Protocol.intArgs[2];

            AddChatMessage(message);
        }
    }

    private Transform CreateItem(int no, GameObject templete, Transform parent)
    {
        GameObject go = GameObject.Instantiate(templete);
        // Four-digit names such as ChatMsgNo_0007 match the names AddChatMessage gives to reused
        // lines.
        go.name = string.Format("ChatMsgNo_{0:0000}", no);
        go.transform.parent = parent;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        return go.transform;
    }
}

public struct GuildChatMessageStruct
{
    public long chatSerial;
    public string profileURL;
    public string nickName;
    public int level;
    public string msg;
    public DateTime time;
    public int profileBorder;
    public int avatar;

    public GuildChatMessageStruct(long chatSerial, string profileURL, string nickName, int level, string msg, DateTime time, int profileBorder, int avatar)
    {
        this.chatSerial = chatSerial;
        this.profileURL = profileURL;
        this.nickName = nickName;
        this.level = level;
        this.msg = msg;
        this.time = time;
        this.profileBorder = profileBorder;
        this.avatar = avatar;
    }

    /// <summary>
    /// Returns only the largest whole unit of elapsed time. Example: 90061 seconds gives iday 1,
    /// ihour 25 - 24 = 1 and imin 1501 - 1500 = 1, so only the day text is produced.
    /// </summary>
    public string GetTimeString()
    {
        TimeSpan ts = DateTime.Now - time;

        double sec = ts.TotalSeconds;

        // A timestamp equal to or later than now shows as zero, using the minute-format text.
        if (sec <= 0)
        {
            return string.Format(Localization.Get("22010090"), 0);
        }

        System.Text.StringBuilder timeText = new System.Text.StringBuilder();

        int isec = (int)sec;
        int iday = isec / (60 * 60 * 24);
        int ihour = (isec / (60 * 60)) - (iday * 24);
        int imin = (isec / 60) - ((ihour * 60) + ((iday * 24) * 60));

        if (iday > 0)
        {
            timeText.AppendFormat(Localization.Get("22010088"), iday);
        }
        else if (ihour > 0)
        {
            timeText.AppendFormat(Localization.Get("22010089"), ihour);
        }
        else if (imin > 0)
        {
            timeText.AppendFormat(Localization.Get("22010090"), imin);
        }
        else
        {
            // Anything under a minute also reads as zero in the minute format.
            timeText.AppendFormat(Localization.Get("22010090"), 0);
        }

        return timeText.ToString();
    }
}
